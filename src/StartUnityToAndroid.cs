/*
 * Links the Unity start-screen UI with the hosting Android activity. Awake fetches
 * UnityPlayer.currentActivity, and the methods then call named Java methods on it for user info,
 * the new-user red packet, sign-in, reward videos, the task and cash pages, and event reporting.
 * Public methods that take a string result handle the replies and fill the dialogs. Start loads
 * user info and checks for a new user. Both an empty new-user reply and closing the new-user flow
 * lead into sign-in. Most calls are skipped when mainActivity is null.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StartUnityToAndroid : MonoBehaviour
{
    //获取view对象
    //红包数量
    public Text redPackNumTv;
    //金币数量
    public Text coinNumTv;
    //距离金钱
    public Text apartCashTv;

    public Text historyMaxScore;

    public Text tv_currencyNumOne;
    public Text tv_currencyNumTwo;
    public Text tv_currencyNumThree;
    public Text tv_currencyNumFour;
    public Text tv_currencyNumFive;
    public Text tv_currencyNumSix;


    // 红包对话框
    public GameObject redpackUi;

    //新人红包弹出对话框
    public GameObject newPeopleredUi;

    //拆开新人红包后弹出对话框
    public GameObject openPeopredUi;

    //打开的对话框里面的红包数量
    public Text newPersonCashNum1;

    public Text newPersonCashNum2;

    /// <summary>
    /// Sign-in day cells, where index 0 is day 1. Each cell must carry a qiandao1 component, which
    /// setSignType fetches.
    /// </summary>
    public GameObject[] qiandaoGrid;


    /// <summary>
    /// Java activity handle set in Awake. Every call to Android goes through it.
    /// </summary>
    private AndroidJavaObject mainActivity;

    //接收奖励回调秘钥
    private string passGameReceiverKey;

    //签到弹窗
    public GameObject qiandaoUi;
    //已签天数
    public Text signInTv;

    // 是否是点击签到
    private Boolean isClickSignIn = false;
    //当前签到天数
    private int curryDay;

    void Awake()
    {
        // Reads the static currentActivity field of the Java UnityPlayer class.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    private void Start()
    {
        getUserInfo();
        getNewRedPack();
        // Shows 0 when the MaxHistoryScore key has never been stored.
        historyMaxScore.text = "最高分: " + PlayerPrefs.GetInt("MaxHistoryScore", 0);
    }


    public void showNewpeopleRedpack()
    {
        eventAction("NewPerson_RedPack_Show");
        redpackUi.SetActive(true);
    }

    public void openPeopleRedpack()
    {
        Debug.Log("dakaihong");
        newPeopleredUi.SetActive(false);
        // Reached from addCoin after the reward has been claimed. It swaps the unopened dialog for
        // the opened one.
        openPeopredUi.SetActive(true);
        eventAction("NewPerson_RedPack_Arrive_Show");
    }

    public void closePeopleRedPack()
    {
        openPeopredUi.SetActive(false);
        redpackUi.SetActive(false);
        eventAction("NewPerson_RedPack_KeepMoney_Click");
        // Closing the new-user flow chains into the sign-in request, so the sign-in dialog follows
        // it.
        getSignInfo();
    }

    /// <summary>
    /// 刷新用户信息
    /// </summary>
    public void getUserInfo()
    {
        Debug.Log("获取用户信息");
        if (mainActivity != null)
        {
            // The Java method returns a JSON string synchronously, which is parsed into UserInfo.
            // Each label is optional and is only written when it is assigned.
            String result = mainActivity.Call<String>("getUserInfo");
            UserInfo userInfo = JsonUtility.FromJson<UserInfo>(result);
            if (coinNumTv != null)
            {
                // The coin count is followed by apartCash, wrapped in a rich-text color tag.
                coinNumTv.text =
                    userInfo.coinNum + "<color=#EEC12C>" + userInfo.apartCash
                                     + "</color>";
            }

            if (redPackNumTv != null)
            {
                // redPack is a numeric string in hundredths, so "150" shows as 1.5元. float.Parse
                // throws if the text is not a number.
                var s = float.Parse(userInfo.redPack);
                redPackNumTv.text = (s / 100f) + "元";
            }

            if (apartCashTv != null)
            {
                apartCashTv.text = userInfo.distanceCash;
            }
        }
    }

    /// <summary>
    /// Renders the same labels as getUserInfo, but from JSON passed in instead of fetched from the
    /// activity.
    /// </summary>
    public void refreshUserInfo(string result)
    {
        UserInfo userInfo = JsonUtility.FromJson<UserInfo>(result);
        if (coinNumTv != null)
        {
            coinNumTv.text =
                userInfo.coinNum + "<color=#EEC12C>" + userInfo.apartCash
                                 + "</color>";
        }

        if (redPackNumTv != null)
        {
            var s = float.Parse(userInfo.redPack);
            redPackNumTv.text = (s / 100f) + "元";
        }
        

        if (apartCashTv != null)
        {
            apartCashTv.text = userInfo.distanceCash;
        }
    }

    // 打开任务页面
    public void getRedPackage()
    {
        Debug.Log("Start打开任务页");
        // Expects the MainCamera-tagged object to carry GlobalUIMusic. Otherwise GetComponent
        // yields null and this line throws.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playBtnClickAudio();
        if (mainActivity != null)
        {
            mainActivity.Call("gotoTaskPage");
            eventAction("GameStart_TaskPage_Click");
        }
    }

    // 打开提现页面
    public void gotoCrashPage(String type)
    {
        Debug.Log("Start打开提现页" + type);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playBtnClickAudio();
        if (mainActivity != null)
        {
            mainActivity.Call("gotoCrashPage", type);
            // A type of "0" is reported as a coin cash click, and any other value as a red-packet
            // cash click.
            if (type.Equals("0"))
            {
                eventAction("GameStart_CoinCash_Click");
            }
            else
            {
                eventAction("GameStart_RedPackCash_Click");
            }
        }
    }

    //判断是否是新人
    public void getNewRedPack()
    {
        Debug.Log("判断是否是新人");
        if (mainActivity != null)
        {
            mainActivity.Call("getNewRedPack");
        }
    }

    public void isNewPersonRedPack(String result)
    {
        // An empty reply skips the new-user red packet and goes straight to sign-in info.
        if (result.Equals(""))
        {
            getSignInfo();
            return;
        }

        Debug.Log("打开新人红包");
        showNewpeopleRedpack();
        AndroidAndUnityBean bean = JsonUtility.FromJson<AndroidAndUnityBean>(result);
        // Kept so that addCoin can send the key back to Android when the reward is claimed.
        passGameReceiverKey = bean.receiveKey;
        newPersonCashNum1.text = bean.rewardNum + "元";
        newPersonCashNum2.text = "余额：" + bean.rewardNum + "元";
    }
    
    public void LookAdSuccess(String result)
    {
        // Only the reward video tagged new_user_red_packet_video, the same tag newPersonlookAd
        // sends, leads to claiming the coins. Other tags are ignored.
        if (result.Equals("new_user_red_packet_video"))
        {
            addCoin();
        }
    }

    public void newPersonlookAd()
    {
        if (mainActivity != null)
        {
            eventAction("NewPerson_RedPack_Click");
            mainActivity.Call("gotoRewardVideo", "new_user_red_packet_video");
        }
    }

    public void addCoin()
    {
        // Sends the key stored by isNewPersonRedPack. It stays null if no new-user reply has
        // arrived.
        mainActivity.Call("addCoin", passGameReceiverKey);
        openPeopleRedpack();
        Debug.Log("领取成功 显示新人领取弹窗");
    }

    public void gotoRewardVideo()
    {
        Debug.Log("打开激励视频");
        mainActivity.Call("gotoRewardVideo");
    }

    #region 签到

    //设置签到界面状态
    // type: 1.未签到 2已签到
    private void setSignType(int day, bool isLookAd)
    {
        // Cells before day get state 2 and later cells get state 1. The cell for day then becomes
        // 2 if the ad was watched, or 3 if not. For example, day 3 without the ad over 7 cells
        // gives 2,2,3,1,1,1,1. A day of 0 or less leaves every cell at 1.
        Debug.Log(qiandaoGrid.Length + "day" + day);
        //从当前天日期到7天的循环
        for (int i = 1; i < qiandaoGrid.Length + 1; i++)
        {
            Debug.Log(i + "day" + day);
            //比当前天数小的都是已签到
            if (i < day)
            {
                qiandaoGrid[i - 1].GetComponent<qiandao1>().setSignInView(2);
            }
            else
            {
                qiandaoGrid[i - 1].GetComponent<qiandao1>().setSignInView(1);
            }

            //当次当前天签到
            if (day == i && isLookAd)
            {
                qiandaoGrid[i - 1].GetComponent<qiandao1>().setSignInView(2);
            }

            if (day == i && !isLookAd)
            {
                qiandaoGrid[i - 1].GetComponent<qiandao1>().setSignInView(3);
            }
        }

        signInTv.text = "已签到" + day + "天";
    }

    //获取签到列表 ps：只有当天点击签到时才会调用这个方法 所以传参如果是null话表示已签到过，如果不为null调用签到弹窗
    public void setSignInList(String result)
    {
        Debug.Log("设置签到列表");
        // An empty reply means today is already signed. The toast shows only for a button click,
        // and the flag is then cleared.
        if (result.Equals(""))
        {
            Debug.Log("已签到获取双倍");
            if (isClickSignIn)
            {
                MemoryCString.showAsToast("今日已签到,明天再来吧",null);
                isClickSignIn = false;
            }
        }
        else
        {
            Debug.Log("未获取双倍");
            AndroidAndUnityBean bean = JsonUtility.FromJson<AndroidAndUnityBean>(result);
            // Stored so that refreshQiandao can redraw the grid later without a new reply.
            curryDay = bean.signInNum;
            setSignType(curryDay, bean.isReadSignInAd);
            // The six reward strings fill the six labels in order.
            setText(bean.currencyNumOne, bean.currencyNumTwo, bean.currencyNumThree, bean.currencyNumFour,
                bean.currencyNumFive, bean.currencyNumSix);
            qiandaoUi.SetActive(true);
            eventAction("GameStart_SignInDialog_Show");
        }
    }

    private void setText(string currencyNumOne, string currencyNumTwo, string currencyNumThree, string currencyNumFour,
        string currencyNumFive, string currencyNumSix)
    {
        tv_currencyNumOne.text = currencyNumOne;
        tv_currencyNumTwo.text = currencyNumTwo;
        tv_currencyNumThree.text = currencyNumThree;
        tv_currencyNumFour.text = currencyNumFour;
        tv_currencyNumFive.text = currencyNumFive;
        tv_currencyNumSix.text = currencyNumSix;
    }


    //关闭签到
    public void dissmissSignInView()
    {
        qiandaoUi.SetActive(false);
    }

    public void getSignInfo()
    {
        // Automatic fetches clear the flag so that an empty reply shows no toast.
        isClickSignIn = false;
        if (mainActivity != null)
        {
            Debug.Log("获取签到列表");
            mainActivity.Call("getSignInfo");
        }
    }

    public void getSignInfoClick()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playBtnClickAudio();
        // Set before the call so that setSignInList treats an empty reply as a click and shows the
        // toast.
        isClickSignIn = true;
        if (mainActivity != null)
        {
            Debug.Log("获取签到列表");
            mainActivity.Call("getSignInfo");
            eventAction("GameStart_SignInBtn_Click");
        }
    }

    public void lookAdToSign()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playBtnClickAudio();
        if (mainActivity != null)
        {
            Debug.Log("观看广告双倍加金币");
            mainActivity.Call("lookAdToSign");
            eventAction("GameStart_SignInDialog_Click");
        }
    }

    public void refreshQiandao(string result)
    {
        Debug.Log("refreshQiandao + curryDay:" + curryDay);
        // Redraws with the ad marked as watched, so the current day turns to state 2. The result
        // string is not read.
        setSignType(curryDay, true);
    }

    #endregion

    #region 上报安卓事件

    /// <summary>
    /// Forwards the event name to Android. It does nothing when mainActivity is null.
    /// </summary>
    public void eventAction(string action)
    {
        if (mainActivity != null)
        {
            Debug.Log(action);
            mainActivity.Call("eventAction", action);
        }
    }

    #endregion

    #region 送手机广告

    public void getGivePhoneAd()
    {
        Debug.Log("送手机活动");
        if (mainActivity != null)
        {
            // Opens the activity on the Android side and reports the click.
            mainActivity.Call("getGivePhoneAd");
            eventAction("GameStart_SendPhone_Click");
        }
    }
    
    #endregion
}
