using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day cell of the sign-in dialog.
/// </summary>
[RequireComponent(typeof(Image))]
public class qiandao1 : MonoBehaviour
{
    //1.未签到 2.已签到 3.今日待签到
    public Sprite[] signSprites;

    public void setSignInView(int type)
    {
        GetComponent<Image>().sprite = signSprites[type - 1];
    }
}
