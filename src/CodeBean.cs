/*
 * Serializable record of x and y values plus an integer colour code; jsonTest builds and saves
 * lists of these.
 */
using System;

[Serializable]
public class CodeBean
{
    [UnityEngine.SerializeField]
    public int code_x;
    [UnityEngine.SerializeField]
    public int code_y;
    [UnityEngine.SerializeField]
    public int codeColor;

    public CodeBean(int x ,int y ,int color)
    {
        code_x = x;
        code_y = y;
        codeColor = color;
    }
}
