/*
 * Serializable record of three ints, each also tagged for Unity serialization, set together by the
 * three-argument constructor.
 */
using System;

[Serializable]
public class Chuanguan
{
    [UnityEngine.SerializeField]
    public int id;
    [UnityEngine.SerializeField]
    public int status;
    [UnityEngine.SerializeField]
    public int targetNum;

    public Chuanguan(int _id, int _status, int _targetNum)
    {
        id = _id;
        status = _status;
        targetNum = _targetNum;
    }
}
