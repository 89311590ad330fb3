/*
 * Serializable record of three ints whose empty constructor leaves all fields at zero.
 */
using System;

[Serializable]
public class RedPackBean
{
    [UnityEngine.SerializeField]
    public int id;
    [UnityEngine.SerializeField]
    public int status;
    [UnityEngine.SerializeField]
    public int targetNum;
    public RedPackBean()
    {

    }
}
