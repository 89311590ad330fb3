/*
 * Connects the Unity game to the Android activity that hosts it. Awake gets the current activity
 * through UnityPlayer, and button handlers then call named Java methods on it and report analytics
 * through eventAction. The public methods that take a string parse JSON with JsonUtility and drive
 * the DialogControler, GameLevel and Grid components on the "Grid" object. Several flows span two
 * calls and share fields: showPassLevelSuccess stores resultJson for getPassGameRedPack, and
 * showPassGameRedPack stores the key that addCoin sends. Likewise, getCompleteRedList stores the
 * level that showChuangguanHongbao reads, and ContinueGame or RestartGame set isResetGame before
 * setCodeNum reads it. With no activity, many paths call those handlers with an empty string or
 * close dialogs directly.
 */
using UnityEngine; using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class UnitytoAndroid : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key read by openHistoryStopAndroid; a missing key reads as -1, which is treated
    /// as having no saved score.
    /// </summary>
    private const string CURRENT_SCORE = "CurrentScore";
    public Text redPackNumTv;
    public Text coinNumTv;
    public Text apartCashTv;
    public Text apartCashTv2;

    /// <summary>
    /// Holds the last string passed to showPassLevelSuccess, so getPassGameRedPack can hand the
    /// same text back to the activity; it stays empty until then.
    /// </summary>
    private string resultJson = "";
    /// <summary>
    /// Red-pack balance in yuan, set by getUserInfo and refreshUserInfo and shown in the clean-up
    /// dialog text.
    /// </summary>
    private float currentMoney;

    /// <summary>
    /// Set by getCompleteRedList and compared against each targetNum in showChuangguanHongbao.
    /// </summary>
    private int currentLevelNum = 1;

    /// <summary>
    /// Java activity that every host call goes through; many methods check it for null and fall
    /// back to local dialog or grid actions.
    /// </summary>
    private AndroidJavaObject mainActivity;

    /// <summary>
    /// Set from receiveKey in showPassGameRedPack and sent by addCoin, so addCoin relies on an
    /// earlier non-empty showPassGameRedPack.
    /// </summary>
    private string passGameReceiverKey;

    void Awake()
    {
        // Fetched in Awake so the activity is available before Start calls getUserInfo.
        AndroidJavaClass jcu = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jcu.GetStatic<AndroidJavaObject>("currentActivity");
    }

    // Start is called before the first frame update
    void Start()
    {
        // Labels are filled first; openHistoryStopAndroid then chooses between resuming the game
        // and opening the stop page.
        getUserInfo();
        openHistoryStopAndroid();
    }


    //获取红包任务
    public void getRedPackage()
    {
        Debug.Log("打开任务页");
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playBtnClickAudio();
        if (mainActivity != null)
        {
            mainActivity.Call("gotoTaskPage");
            eventAction("Game_TaskPage_Click");
        }
    }

    //打开提现页
    public void gotoCrashPage(string type)
    {
        Debug.Log("打开提现页" + type);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playBtnClickAudio();
        if (mainActivity != null)
        {
            // Type "0" is the coin cash-out and also dismisses the cash dialog; any other type is
            // logged as a red-pack cash-out, and both send the type to the activity.
            if (type.Equals("0"))
            {
                GameObject.Find("Grid").GetComponent<DialogControler>().dismissYdGetCash();
                eventAction("Game_CoinCash_Click");
            }
            else
            {
               eventAction("Game_RedPackCash_Click");
            }
            mainActivity.Call("gotoCrashPage", type);
        }
        else
        {
            GameObject.Find("Grid").GetComponent<DialogControler>().dismissYdGetCash();
        }
    }

    //获取激励视频
    public void gotoRewardVideo()
    {
        Debug.Log("打开激励视频");
        mainActivity.Call("gotoRewardVideo");
    }

    //获取用户协议
    public void openUserAgreement()
    {
        Debug.Log("打开用户协议");
        mainActivity.Call("openUserAgreement");
    }

    //获取隐私政策
    public void openSecretAgreement()
    {
        Debug.Log("打开隐私协议");
        mainActivity.Call("openSecretAgreement");
    }

    //送手机活动
    public void getGivePhoneAd()
    {
        Debug.Log("送手机活动");
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playBtnClickAudio();
        if (mainActivity != null)
        {
            mainActivity.Call("getGivePhoneAd");
            eventAction("Game_SendPhone_Click");
        }
    }

    //挂现金
    public void getScratchCardAd()
    {
        Debug.Log("挂现金活动");
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playBtnClickAudio();
        if (mainActivity != null)
        {
            mainActivity.Call("getScratchCardAd");
            eventAction("Game_ScratchCash_Click");
        }
    }

    //获取用户信息
    public void getUserInfo()
    {
        Debug.Log("获取用户信息");
        if (mainActivity != null)
        {
            // Same label updates as refreshUserInfo, except that the JSON is requested here rather
            // than passed in.
            string json = mainActivity.Call<string>("getUserInfo");

            UserInfo userInfo = JsonUtility.FromJson<UserInfo>(json);

            if (coinNumTv != null)
            {
                // Coin count followed directly by apartCash in a highlight colour, using Unity
                // rich-text tags.
                coinNumTv.text = userInfo.coinNum+"<color=#EEC12C>"+userInfo.apartCash+"</color>";
            }
            if (redPackNumTv != null)
            {
                // redPack is in hundredths: "1234" becomes 12.34 in currentMoney and the label
                // "12.34元"; float.Parse throws on non-numeric text.
                float e = float.Parse(userInfo.redPack);
                currentMoney = e / 100;
                redPackNumTv.text = (e / 100)+"元";
            }
            if (apartCashTv != null)
            {
                apartCashTv.text = userInfo.distanceCash;
            }
            if(apartCashTv2!=null)
            {
                apartCashTv2.text = userInfo.distanceCash;
            }

        }
    }

    //判断是否显示过关红包
    public void isShowPassLevelDialog()
    {
        if (mainActivity != null)
        {
            // With no activity, the empty string makes showPassLevelSuccess start the grid instead
            // of showing the success dialog.
            mainActivity.Call("showPassGameRedPack");
        }
        else
        {
            showPassLevelSuccess("");
        }
    }
    //显示过关弹窗
    public void showPassLevelSuccess(string result)
    {
        resultJson = result;
        // An empty result means there is no pass-level red pack, so the next game starts at once
        // and the dialog is skipped.
        if (result.Equals(""))
        {
            GameObject.Find("Grid").GetComponent<Grid>().GameStart();

            return;
        }
        //显示过关弹窗
        GameObject.Find("Grid").GetComponent<DialogControler>().showsuccess();
    }

    //获取过关 领取过关红包
    public void getPassGameRedPack()
    {
        Debug.Log("点击领取通关红包");
        if (mainActivity != null)
        {
            mainActivity.Call("getPassGameRedPack", resultJson);
            eventAction("Game_ClearanceRedPack_Click");

        }
        else
        {
            GameObject.Find("Grid").GetComponent<DialogControler>().closeguguan();
        }
    }


    //通关 领取之后的弹窗
    public void showPassGameRedPack(string resule)
    {
        // A null or empty result closes the dialog; otherwise receiveKey is kept for addCoin, and
        // a null rewardNum is shown as empty text.
        if (resule != null && !resule.Equals(""))
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playRedPackOpenAudio();
            AndroidAndUnityBean bean = JsonUtility.FromJson<AndroidAndUnityBean>(resule);
            passGameReceiverKey = bean.receiveKey;
            Debug.Log("passGameReceiverKey:"+ passGameReceiverKey);
            Debug.Log(" bean.rewardNum:" + bean.rewardNum);
            GameObject.Find("Grid").GetComponent<DialogControler>().openguguan(bean.rewardNum ?? "");
            Debug.Log("显示领取之后的通关红包弹窗");
        }
        else
        {
            GameObject.Find("Grid").GetComponent<DialogControler>().closeguguan();
        }
    }

    //领取完过关红包后 增加其它金额
    public void addCoin()
    {
        Debug.Log("领取成功 关闭过关弹窗 "+ passGameReceiverKey);

        // Sends the key saved by showPassGameRedPack, then closes the dialog.
        mainActivity.Call("addCoin", passGameReceiverKey);
        GameObject.Find("Grid").GetComponent<DialogControler>().closeguguan();
    }

    //领取清除的小猪红包
    public void getCleanupRedPack()
    {
        Debug.Log("点击领取清楚的红包");
        if (mainActivity != null)
        {
            // Passes "1", whereas cleanCoinCodeAddCoin calls the same host method with no
            // argument.
            mainActivity.Call("getCoinRedPack","1");
            eventAction("Game_PigRedPackDialog_Click");
        }
    }

    /// <summary>
    /// Holds bean.rewardNum, the reward text shown in the clean-up dialog.
    /// </summary>
    string redpackNumKey;

    //显示清楚多余小猪弹窗
    public void showCleanUpRedPack(string resule)
    {
        if (resule != null && !resule.Equals(""))
        {
            // The dialog shows the reward and the balance, for example "当前存钱罐：12.34元" when
            // currentMoney is 12.34. Then receiveKey goes to addCoin right away, unlike the
            // pass-level flow, which waits for addCoin().
            AndroidAndUnityBean bean = JsonUtility.FromJson<AndroidAndUnityBean>(resule);
            redpackNumKey = bean.rewardNum;
            //当前存钱罐：xx； 
            string currentCoin = "当前存钱罐：" + currentMoney + "元";
            GameObject.Find("Grid").GetComponent<DialogControler>().getRedPacket(redpackNumKey, currentCoin);
            Debug.Log("显示领取之后的消除红包弹窗");
            Debug.Log(currentCoin + "redpackNumKey:" + bean.rewardNum);
            if (mainActivity != null)
            {
                mainActivity.Call("addCoin", bean.receiveKey);
            }

        }else
        {
            GameObject.Find("Grid").GetComponent<DialogControler>().closeClearUpRedPack();
        }
    }

    /// <summary>
    /// Stored by getCompleteRedList; true means the request came from the grid, and then the dialog
    /// shows only at an unclaimed exact target level.
    /// </summary>
    bool isGrid;
    //请求闯关红包
    public void getCompleteRedList(bool isGridDialog,int level)
    {
        currentLevelNum = level;
        isGrid = isGridDialog;
        Debug.Log("请求闯关红包");
        // Only non-grid requests play the click sound and log the click event.
        if (!isGridDialog)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playBtnClickAudio();
            eventAction("Game_TakeCash_Click");
        }
            if (mainActivity != null)
        {
            mainActivity.Call("getCompleteRedList");
        }
    }

    //显示闯关红包弹窗
    public void showChuangguanHongbao(string result)
    {
        if (!result.Equals(""))
        {
            List<Chuanguan> list = GetComponent<jsonTest>().jsonToEntry(result);

            Debug.Log("显示闯关红包" + list.Count);
            int dialogCurrentNum = 0;
            int dialogNextNum = 0;
            bool isGet = false;
            // Takes the first entry in list order whose targetNum is at least the current level,
            // plus the entry after it as the next target. For targets 5, 10, 15 at level 10,
            // current is 10, next is 15 and isGet follows status (0 means false). If no target
            // reaches the level, the values stay 0, 0 and false.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].targetNum >= currentLevelNum)
                {
                    dialogCurrentNum = list[i].targetNum;
                    if (i + 1 < list.Count)
                    {
                        dialogNextNum = list[i + 1].targetNum;
                    }
                    if (list[i].status == 0)
                    {
                        isGet = false;
                        break;
                    }
                    else
                    {
                        isGet = true;
                        break;
                    }

                }

            }
            Debug.Log("dialogCurrentNum" + dialogCurrentNum + "currentLevelNum" + currentLevelNum + "isGet" + isGet.ToString() + "isGrid" + isGrid.ToString());
            if (isGrid)
            {
                // From the grid, a dialog appears only when the level equals the found target; at
                // level 8 with targets 5 and 10, current is 10 and nothing shows.
                if (dialogCurrentNum == currentLevelNum && !isGet)
                {
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playRedPackOpenAudio();
                    GameObject.Find("Grid").GetComponent<DialogControler>().showPassLevel(isGet, dialogCurrentNum, dialogNextNum, currentLevelNum);
                    eventAction("Game_PassLevel_Show");
                }
            }
            else
            {
                // From the button, the dialog shows whatever matched, including zeros when nothing
                // did.
                GameObject.Find("Grid").GetComponent<DialogControler>().showPassLevel(isGet, dialogCurrentNum, dialogNextNum, currentLevelNum);
                eventAction("Game_PassLevel_Show");
            }
        }
    }

    //领取闯关红包
    public void lingquChuangguan()
    {
        Debug.Log("领取闯关红包");
        if (mainActivity != null)
        {
            mainActivity.Call("getCompleteRedPack");
            eventAction("Game_PassLevel_Click");
        }
        // Runs even without an activity, so the dialog always closes.
        GameObject.Find("Grid").GetComponent<DialogControler>().closePassLevel();
    }




    //刷新用户信息
    public void refreshUserInfo(string result)
    {
        UserInfo userInfo = JsonUtility.FromJson<UserInfo>(result);

        if (coinNumTv != null)
        {
            coinNumTv.text = userInfo.coinNum + "<color=#EEC12C>" + userInfo.apartCash + "</color>";
        }
        if (redPackNumTv != null)
        {
            float e = float.Parse(userInfo.redPack);
            currentMoney = e / 100;
            redPackNumTv.text = (e / 100) + "元";
        }
        if (apartCashTv != null)
        {
            apartCashTv.text = userInfo.distanceCash;
        }
        if(apartCashTv2 != null)
        {
            apartCashTv2.text = userInfo.distanceCash;
        }
    }

    //打开暂停页面
    public void openHistoryStopAndroid()
    {
        eventAction("tab_imp");
        bool isCanCount = true;
        // IsGameReturn on the "sound" object is cleared, and the game continues without checking
        // for a saved score.
        if (GameObject.FindGameObjectWithTag("sound").GetComponent<musicManger>().IsGameReturn)
        {
            GameObject.FindGameObjectWithTag("sound").GetComponent<musicManger>().IsGameReturn = false;

            isCanCount = false;
            ContinueGame();
        }
        if (isCanCount)
        {
            // Any saved score other than -1 opens the host stop page with the score as a string;
            // with no activity or no score, the game continues.
            int currentScore = PlayerPrefs.GetInt(CURRENT_SCORE, -1);
            if (currentScore != -1)
            {
                if (mainActivity != null)
                {
                    eventAction("GamePause_Show");
                    mainActivity.Call("gotoStopPage", ""+currentScore);
                }
                else
                {
                    ContinueGame();
                }
            }
            else
            {
                ContinueGame();
            }
        }
    }


    //从原生页返回之后做的处理   继续游戏、重新开始游戏、返回大厅停止音乐
    //继续游戏

    public void ContinueGame() {
        Debug.Log("Unity游戏继续");
        eventAction("GamePause_ContinueGame_Click");
        // isResetGame must be set before getCubeNumber, because setCodeNum reads it, synchronously
        // when there is no activity.
        isResetGame = false;
        getCubeNumber();
    }

    public void RestartGame()
    {
        Debug.Log("Unity游戏重新开始");
        eventAction("GamePause_RestartGame_Click");
        isResetGame = true;
        getCubeNumber();

        // Runs after getCubeNumber; with no activity the grid has already been reset and this call
        // does nothing.
        uploadDatePoint();
    }


    //打开暂停页面
    public void openAndroidPauseActivity()
    {
        Debug.Log("打开暂停页面");
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playBtnClickAudio();
        if (mainActivity != null)
        {
            eventAction("Game_Pause_Click");
            mainActivity.Call("gotoPausePage");
        }
    }

    //返回到首页
    public void backToStart()
    {
        Debug.Log("返回大厅");
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playBtnClickAudio();
        eventAction("GamePause_Home_Click");
        GameObject.Find("Grid").GetComponent<DialogControler>().BackToStartClicked();
    }

    //关闭背景音乐
    public void closeBgMusic()
    {
        Debug.Log("关闭背景音乐");
        eventAction("GamePause_Sound_Close_Click");
        // IsPlaySound is cleared as well as stopping the music, so the off state is kept in
        // GlobalUIMusic.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().stopPlayBgMusic();
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().IsPlaySound = false;
    }
    //开启背景音乐
    public void openBgMusic()
    {
        Debug.Log("打开背景音乐");
        eventAction("GamePause_Sound_Open_Click");
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playBgMusic();
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().IsPlaySound = true;
    }



    //开始方块游戏之前 判断返回方块数量
    public void getCubeNumber()
    {
        if (mainActivity != null)
        {
            mainActivity.Call("getCubeNumber");
        }
        else
        {
            // Without a host there are no block counts, so the empty-result path starts the grid.
            setCodeNum("");
        }
    }

    private bool isResetGame;

    //安卓返回方块红包数量
    public void setCodeNum(string resule)
    {
        Debug.Log("匹配数量  配置红包方块数量 和 硬币数量");
        // An empty result zeroes the red-pack, coin and easy-level counts, and the colour maximums
        // keep their earlier values.
        if (resule.Equals(""))
        {
            GameObject.Find("Grid").GetComponent<GameLevel>().RedPackCodeNum = 0;
            GameObject.Find("Grid").GetComponent<GameLevel>().CoinCodeNum = 0;
            GameObject.Find("Grid").GetComponent<GameLevel>().EasyLevelNum = 0;
        }else
        {
            AndroidAndUnityBean bean= JsonUtility.FromJson<AndroidAndUnityBean>(resule);
            GameObject.Find("Grid").GetComponent<GameLevel>().RedPackCodeNum = bean.centCount;
            GameObject.Find("Grid").GetComponent<GameLevel>().CoinCodeNum = bean.coinCount;
            GameObject.Find("Grid").GetComponent<GameLevel>().EasyLevelNum = bean.easyNum;

            List<int> l =bean.target;
            Debug.Log("listNum" + l.Count);
            // Only a list of exactly five is applied, in the order blue, red, green, purple,
            // yellow; any other length leaves the maximums unchanged.
            if (l.Count == 5)
            {
                Debug.Log("listNum[1]" + l[1] + "listNum[2]" + l[2] + "listNum[3]" + l[3] + "listNum[4]" + l[4] + "listNum[0]" + l[0]);
                GameObject.Find("Grid").GetComponent<GameLevel>().BlueCodeMaxNum = l[0];
                GameObject.Find("Grid").GetComponent<GameLevel>().RedCodeMaxNum = l[1];
                GameObject.Find("Grid").GetComponent<GameLevel>().GreenCodeMaxNum = l[2];
                GameObject.Find("Grid").GetComponent<GameLevel>().PurpleCodeMaxNum = l[3];
                GameObject.Find("Grid").GetComponent<GameLevel>().YellowCodeMaxNum = l[4];
                
            }

            
        }
        // isResetGame is set by ContinueGame or RestartGame before they ask the host, so this
        // callback knows whether to reset or start the grid. Without a host, getCubeNumber calls
        // it with an empty result.
        if (isResetGame) {
            GameObject.Find("Grid").GetComponent<Grid>().GameReset();
        }else
        {
            GameObject.Find("Grid").GetComponent<Grid>().GameStart();
        }
    }

  

    public void uploadDatePoint()
    {
        if (mainActivity != null)
        {
            mainActivity.Call("uploadDatePoint");
        }
    }

    //消除清除小猪时 调用安卓方法  获取小猪红包需要的方块数量

    public void cleanCoinCodeAddCoin()
    {
        if (mainActivity != null)
        {
            mainActivity.Call("getCoinRedPack");
        }
    }

    /// <summary>
    /// Reward kind read by LookAdSuccess: 5 is set by fuhuo and other values by addDaojuAd, only
    /// when an activity exists; it is 0 until first set.
    /// </summary>
    int  type;
    public void addDaojuAd(int t)
    {
        Debug.Log("打开激励视频");
        if (mainActivity != null)
        {
            type = t;
            mainActivity.Call("gotoRewardVideo","use_props_video");
        }
    }

    //观看广告成功回调
    public void LookAdSuccess()
    {
        Debug.Log("观看广告成功");
        // Revive calls setDaojuNum twice with random values from 1 to 4, because integer
        // Random.Range excludes its upper bound. It then closes the fail dialog and starts the
        // grid.
        if (type == 5)
        {
            GameObject.Find("Grid").GetComponent<Grid>().setDaojuNum(UnityEngine.Random.Range(1, 5), true);
            GameObject.Find("Grid").GetComponent<Grid>().setDaojuNum(UnityEngine.Random.Range(1, 5), true);
            GameObject.Find("Grid").GetComponent<DialogControler>().closeguguanfail();
            GameObject.Find("Grid").GetComponent<Grid>().GameStart();
        }
        else
        {
            // Any other type is passed straight to setDaojuNum.
            GameObject.Find("Grid").GetComponent<Grid>().setDaojuNum(type, true);
        }

        
    }

    //观看复活广告
    public void fuhuo()
    {
        if (mainActivity != null)
        {
            type = 5;
            mainActivity.Call("gotoRewardVideo","resurrection_video");
        }else
        {
            // Without an activity, the fail dialog just closes and no revive happens.
            GameObject.Find("Grid").GetComponent<DialogControler>().closeguguanfail();
        }
    }
    public void gotoResetGame()
    {
        GameObject.Find("Grid").GetComponent<DialogControler>().closeguguanfail();
        GameObject.Find("Grid").GetComponent<DialogControler>().BackToStart();
    }


    /// <summary>
    /// Events are logged and forwarded only when an activity exists; otherwise they are dropped.
    /// </summary>
    public void eventAction(string action)
    {
        if (mainActivity != null)
        {
            Debug.Log(action);
            mainActivity.Call("eventAction",action);
        }
    }

    public void eventLevelAction(string level)
    {
        if (mainActivity != null)
        {
            Debug.Log(level);
            // Sends the level as a second argument under the fixed event name
            // "Game_Current_Level".
            mainActivity.Call("eventAction", "Game_Current_Level",level);
        }
    }
}
