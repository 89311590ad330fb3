/*
 * Tracks level, score and target score for a grid game, saves them in PlayerPrefs, and builds the
 * starting grid as an int array of cell type codes. initCurrentLevelScore reads the saved
 * progress, works out the level's target score and runs the level intro, which then starts the
 * grid through gameStarInit. The grid is either rebuilt from the saved layout in jsonTest or
 * filled at random by setDifficultyGrid from the count and per-colour limit properties, so those
 * properties must be set before the grid is built. addScore and lastCodeScore update the running
 * score and end-of-level bonus during play. nextLevel then either saves the level as passed or
 * shows the fail dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameLevel : MonoBehaviour
{
    //当前关卡
    private int currentLevel = 1;
    //最后的目标分数
    private int finalTargetScore = 800;
    //每关的增加的奖励积分
    private int rewardScore=2000;
    //存储的关键
    private static string LEVEL_NUM = "Level";//关卡
    private static string TARGET_SCORE = "TargetScore";//目标分数
    private static string CURRENT_SCORE = "CurrentScore";//当前分数
    private  static string MAX_HISTORY_SCORE = "MaxHistoryScore";//最高历史分数



    private Grid girdComp;
    private int[,] initGrid;
    private int targetScore;//初始目标分数
    private int score;

    private int maxHistoryScore;//历史最大分数
    /// <summary>
    /// The counters from here through cleanCodeNum are reset at the first addScore call of a clear.
    /// </summary>
    private int cleanCoinNum;//擦除的硬币数
    private int cleanStarNum;//擦除的星星数
    private int cleanCodeNum;//擦除的红包数

    /// <summary>
    /// Count of leftover pieces scored by lastCodeScore since its last isBegin call.
    /// </summary>
    private int cleanLastCodeNum;//最后擦除的数

    private float currentProgress;

    public Text currentScoreTv;
    public Text currentLevelTv;
    public Text targetScoreTv;

    public Image progressIndexImg;

    public Image dialog_nextLevelBg;
    public Text dialog_nextLevel;
    public Text dialog_nextTargetScore;

    public AnimationClip dialogNextLevelFly;
    public AnimationClip dialogNextLevelFlyDefault;

    public AnimationClip currentScoreAnima;
    public AnimationClip currentScoreStopAnima;

    public GameObject clearTrips;
    public GameObject good;
    public GameObject better;
    public GameObject best;

    public GameObject passleveltrip;

    public GameObject progss;


    /// <summary>
    /// Keeps the pass banner and sound to one showing per level; initCurrentLevelScore clears it
    /// again.
    /// </summary>
    private bool isShowPass = false;

    private void Awake()
    {
        // Gets the Grid on this same GameObject, which gives the board size and the save and start
        // calls.
        if (girdComp == null)
        {
            girdComp = GetComponent<Grid>();
        }
    }

    // Use this for initialization
    void Start () {

    }
    //设置初始化红包红包红包
    private int redPackCodeNum;

    //设置初始金币红包
    private int coinCodeNum;
    //青色区域红包最大的数量
    private int blueCodeMaxNum;
    //红色区域红包最大的数量
    private int redCodeMaxNum;
    //黄色区域红包最大的数量
    private int yellowCodeMaxNum;
    //绿色区域红包最大的数量
    private int greenCodeMaxNum;
    //紫色区域红包最大的数量
    private int purpleCodeMaxNum;

    //前几关简单的 硬币加进去
    private int easyNum;

    public int EasyLevelNum
    {
        get
        {
            return easyNum;
        }
        set
        {
            easyNum = value;
        }
    }

    public int RedPackCodeNum
    {
        get
        {
            return redPackCodeNum;
        }
        set
        {
            redPackCodeNum = value;
        }
    }

    public int CoinCodeNum
    {
        get
        {
            return coinCodeNum;
        }
        set
        {
            coinCodeNum = value;
        }
    }


    public int BlueCodeMaxNum
    {
        get
        {
            return blueCodeMaxNum;
        }
        set
        {
            blueCodeMaxNum = value;
        }
    }

    public int RedCodeMaxNum
    {
        get
        {
            return redCodeMaxNum;
        }
        set
        {
            redCodeMaxNum = value;
        }
    }

    public int YellowCodeMaxNum
    {
        get
        {
            return yellowCodeMaxNum;
        }
        set
        {
            yellowCodeMaxNum = value;
        }
    }

    public int PurpleCodeMaxNum
    {
        get
        {
            return purpleCodeMaxNum;
        }
        set
        {
            purpleCodeMaxNum = value;
        }
    }

    public int GreenCodeMaxNum
    {
        get
        {
            return greenCodeMaxNum;
        }
        set
        {
            greenCodeMaxNum = value;
        }
    }
    public int levelNum
    {
        get
        {
            return currentLevel;
        }
        set
        {
            currentLevel = value;
        }
    }

    //初始化当前级分数
    public void initCurrentLevelScore()
    {

        // Hides a pass banner left over from the previous level.
        if (isShowPass)
        {
            isShowPass = false; 
            passleveltrip.SetActive(false);
        }

        // Loads the saved level and score first. When a saved target exists, it is the target of
        // the level that was just passed.
        readLeveDate();

        // Each level's target adds 800 and 50 per extra level to the saved target. Level 2 gets
        // 800+800+50=1650, and level 3 gets 800+1650+100=2550. The score is not reset, so the
        // saved score carries over.
        if (currentLevel > 1)
        {
            targetScore = finalTargetScore + targetScore + (currentLevel - 1) * 50;
        }
        else
        {
            targetScore = finalTargetScore;
        }
        currentScoreTv.text = score + "";
        targetScoreTv.text = targetScore + "";
        currentLevelTv.text = currentLevel + "关";

        dialog_nextLevel.text = currentLevel + "";
        dialog_nextTargetScore.text = targetScore + "";

        // fillAmount takes a 0..1 fraction. Here 400/1650 is about 0.24.
        currentProgress= (float)score / targetScore;

        progressIndexImg.fillAmount = currentProgress;

        // The intro coroutine calls gameStarInit, so the board starts only after the intro.
        StartCoroutine(nextLevelDialog());
    }

    public int[,] initLieve()
    {
        // Every cell starts as 0, meaning empty.
        initGrid = new int[girdComp.Grid_X, girdComp.Grid_Y];
        //先判断是否是来区刷新的本地数据
        List<CodeBean> mCodeBeanList = GetComponent<jsonTest>().getLastCodeView();
        // A null list means there is no saved layout, so a random board is built. Cells not in the
        // saved list stay 0.
        if (mCodeBeanList == null)
        {
            initGrid = setDifficultyGrid();
        }
        else
        {
            for (int i = 0; i < mCodeBeanList.Count; i++) 
            {
                int x = mCodeBeanList[i].code_x;
                int y = mCodeBeanList[i].code_y;
                int type = mCodeBeanList[i].codeColor;
                initGrid[x, y] =type;
            }
        }
        return initGrid;

    }

    /// <summary>
    /// Writes into the initGrid field, so initLieve must have created it first. Odd codes 1..15 are
    /// the placed pieces, 2/5/8/11/14 are filler pieces, and 16 fills what is left.
    /// </summary>
    public int[,] setDifficultyGrid()
    {
        //创建一个数组列表用来存储需要创建的不同种类的类型，
        //包括金币类型，红包类型，然后再从这个数组列表中随机取值，
        //每次随机取出的结果不一样
        int[] initCoin = { 1, 4,7, 10, 13 };
        int[] initpackCoin = { 3, 6, 9, 12,15 };
       
        // Holds every cell already used, so each placement below lands on a new cell. The total of
        // all placements must stay under the 100 cells that 0..9 by 0..9 can reach, or the retry
        // loops never end.
        HashSet<Vector2> tempSet = new HashSet<Vector2>();
        Vector2 tempPos = new Vector2();


        for (int i = 0; i < redPackCodeNum; i++)
        {

            do
            {
                // Random.Range with ints leaves out the max, so each axis is 0..9.
                tempPos.Set(Random.Range(0, 10), Random.Range(0, 10));
            } while (tempSet.Contains(tempPos));
            tempSet.Add(tempPos);

            int index = initCoin[Random.Range(0, initpackCoin.Length)];
            initGrid[(int)tempPos.x, (int)tempPos.y] = index;

            // Each placed piece counts against its colour's limit, so the filler loops below place
            // fewer of that colour.
            switch (index)
            {
                case 1:
                    blueCodeMaxNum -= 1;
                    break;
                case 4:
                    greenCodeMaxNum -= 1;
                    break;
                case 7:
                    purpleCodeMaxNum -= 1;
                    break;
                case 10:
                    redCodeMaxNum -= 1;
                    break;
                case 13:
                    yellowCodeMaxNum -= 1;
                    break;
            }
        }
        for (int i = 0; i < coinCodeNum; i++)
        {

            do
            {
                tempPos.Set(Random.Range(0, 10), Random.Range(0, 10));
            } while (tempSet.Contains(tempPos));
            tempSet.Add(tempPos);

            int index = initpackCoin[Random.Range(0, initpackCoin.Length)];
            initGrid[(int)tempPos.x, (int)tempPos.y] = index;
            switch (index)
            {
                case 3:
                    greenCodeMaxNum -= 1;
                    break;
                case 6:
                    purpleCodeMaxNum -= 1;
                    break;
                case 9:
                    redCodeMaxNum -= 1;
                    break;
                case 12:
                    yellowCodeMaxNum -= 1;
                    break;
                case 15:
                    blueCodeMaxNum -= 1;
                    break;
            }
        }
        // Filler pieces go only on levels up to easyNum. On later levels those cells get 16
        // instead.
        if (easyNum >= currentLevel)
        {
            for (int i = 0; i < blueCodeMaxNum; i++)
            {
                do
                {
                    tempPos.Set(Random.Range(0, 10), Random.Range(0, 10));
                } while (tempSet.Contains(tempPos));
                tempSet.Add(tempPos);

                initGrid[(int)tempPos.x, (int)tempPos.y] = 2;
            }
            for (int i = 0; i < greenCodeMaxNum; i++)
            {
                do
                {
                    tempPos.Set(Random.Range(0, 10), Random.Range(0, 10));
                } while (tempSet.Contains(tempPos));
                tempSet.Add(tempPos);
                if (initGrid[(int)tempPos.x, (int)tempPos.y] == 0)
                {
                    initGrid[(int)tempPos.x, (int)tempPos.y] = 5;
                }
            }
            for (int i = 0; i < purpleCodeMaxNum; i++)
            {
                do
                {
                    tempPos.Set(Random.Range(0, 10), Random.Range(0, 10));
                } while (tempSet.Contains(tempPos));
                tempSet.Add(tempPos);
                if (initGrid[(int)tempPos.x, (int)tempPos.y] == 0)
                {
                    initGrid[(int)tempPos.x, (int)tempPos.y] = 8;
                }
            }
            for (int i = 0; i < redCodeMaxNum; i++)
            {
                do
                {
                    tempPos.Set(Random.Range(0, 10), Random.Range(0, 10));
                } while (tempSet.Contains(tempPos));
                tempSet.Add(tempPos);
                if (initGrid[(int)tempPos.x, (int)tempPos.y] == 0)
                {
                    initGrid[(int)tempPos.x, (int)tempPos.y] = 11;
                }
            }
            for (int i = 0; i < yellowCodeMaxNum; i++)
            {
                do
                {
                    tempPos.Set(Random.Range(0, 10), Random.Range(0, 10));
                } while (tempSet.Contains(tempPos));
                tempSet.Add(tempPos);
                if (initGrid[(int)tempPos.x, (int)tempPos.y] == 0)
                {
                    initGrid[(int)tempPos.x, (int)tempPos.y] = 14;
                }
            }
        }

        // Any cell still 0 becomes 16, so no cell in the returned grid is empty.
        for (int i = 0; i < girdComp.Grid_X; i++)
        {
            for (int j = girdComp.Grid_Y - 1; j >= 0; j--)
            {
                if (initGrid[i, j] == 0)
                    initGrid[i, j] = 16;
            }
        }
       
        return initGrid;
    }

    /// <summary>
    /// For leftover pieces, rewardScore starts from 2000 and drops 20, then 60, then 100, and so
    /// on. After three pieces it is 2000-20-60-100=1820. It can go below zero, and nextLevel then
    /// adds nothing.
    /// </summary>
    public void lastCodeScore(CodePrefab cleanCode,bool isBegin,bool isPerfect)
    {
        //判断是否是第一次执行清除棋盘剩余的组件
        //第一次调用白色组件的addScore方法 isClearLast为true
        if(isPerfect)
        {
            Debug.Log("完美消除");
            rewardScore =2000;
            score += rewardScore;//当完美消除时，奖励积分2000
            // The bonus is paid here, so nextLevel does not add it a second time.
            rewardScore = 0;
            currentScoreTv.text = score + "";
            currentProgress = (float)score / targetScore;//计算预值
            progressIndexImg.fillAmount = currentProgress;//修改血条

            if (score > maxHistoryScore)
            {
                maxHistoryScore = score;
                PlayerPrefs.SetInt(MAX_HISTORY_SCORE, maxHistoryScore);
            }
        }else
        {
           
            Debug.Log("有剩余" + isBegin);
            //判断是否是第一次调用
            if (isBegin)
            {
                // The first leftover call starts a new count and a fresh 2000 bonus.
                cleanLastCodeNum = 0;
                rewardScore = 2000;
            }
          
            cleanLastCodeNum++;
            if (cleanLastCodeNum == 1)
            {
                rewardScore -= 20;

                return;
            }
            // Drop for piece n is (n-1)*40+20, so piece 2 takes 60 and piece 3 takes 100.
            rewardScore = rewardScore - ((cleanLastCodeNum - 1) * 40 + 20);

            
        }

      

    }

    //增加分数
    public void addScore(CodePrefab cleanCode,bool isBegin) 
    {
        //判断是否是第一次调用      
        if (isBegin)//首次调用 分数 +5 +10v* N
        {
            cleanCoinNum = 0;
            cleanStarNum = 0;
            cleanCodeNum = 0;
        }
        // The colour group picks the effect to show. Every group still counts toward the chain
        // score.
        switch (cleanCode.getColorComponent.getColorTypeGroup)
        {
            case CodeColor.ColorTypeGroup.COIN:
                cleanCoinNum++;
                showCleanCoin();
                
                break;
            case CodeColor.ColorTypeGroup.STAR:
                cleanStarNum++;
                showCleanStar();

                break;
            case CodeColor.ColorTypeGroup.PACK:
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playRedPackCodeCleanAudio();
                
                ShowGameRedPack();
                break;
        }
        cleanCodeNum++;
        //第一次调用分值= 基础分+ 不同颜色的增加分值。第i次调用（分值=X+Y*N）
        if(cleanCodeNum==1)//如果是第一次调用 5
        {
            score+=5;
            cleanCode.CodeScore = 5;
        }else
        {
            score = score+ 5 + ((cleanCodeNum - 1) *10);
            cleanCode.CodeScore = 5 + ((cleanCodeNum - 1) * 10);
        }
        StartCoroutine(playAddScoreAnimation());
        currentScoreTv.text = score + "";
        currentProgress = (float)score / targetScore;
        progressIndexImg.fillAmount = currentProgress;

        // Records a new best score right away, so it is kept even if the level is lost.
        if (score > maxHistoryScore)
        {
            maxHistoryScore = score;
            PlayerPrefs.SetInt(MAX_HISTORY_SCORE, maxHistoryScore);
        }


        // Fires once when the score first reaches the target. The level ends only in nextLevel.
        if (!isShowPass&&score>= targetScore)
        {
            isShowPass = true;
            passleveltrip.SetActive(true);

            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playScoreOkAudio();
        }
 

    }

    /// <summary>
    /// All markers are hidden first. Then 5..9 pieces show good, 10..14 show better and 15 or more
    /// show best, and fewer than 5 show nothing.
    /// </summary>
    public void showCleanEndView(int num)
    {

        clearTrips.SetActive(false);
        good.SetActive(false);
        better.SetActive(false);
        best.SetActive(false);
        if (num >= 5 && num < 10)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playFivecleanAudio();
            clearTrips.SetActive(true);
            good.SetActive(true);
        }
        else if (num >= 10 && num < 15)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playTencleanAudio();
            clearTrips.SetActive(true);
            better.SetActive(true);
        }
        else if (num >= 15)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playFivecleanAudio();
            clearTrips.SetActive(true);
            best.SetActive(true);
        }
    }

    //显示星星
    private void showCleanStar()
    { 
        Debug.Log("加星星");
    }
    //显示硬币
    private void showCleanCoin()
    {
        Debug.Log("加硬币");
    }
    //显示红包
    private void ShowGameRedPack()
    {
        // The red-pack popup comes from the DialogControler on this same GameObject.
        GetComponent<DialogControler>().showClearUpRedPack();
        Debug.Log("显示红包弹窗");
    }
    //进入下一关
    public void nextLevel()
    {
        // The board layout is saved before the pass/fail check, so both results keep it.
        girdComp.saveCodeView();
        
        // A perfect clear has already paid the bonus and set rewardScore to 0, so it is not added
        // twice here.
        if (score >= targetScore && rewardScore > 0)
        {
            score += rewardScore;
            currentScoreTv.text = score + "";
            currentProgress = (float)score / targetScore;
            progressIndexImg.fillAmount = currentProgress;
        }
        //如果当前分数大于目标分数进入下一关 并保存数据
        if (score>=targetScore)
        {
            // Raises the level before saving, so the next initCurrentLevelScore loads the new
            // level. That call also works out the new target from the old one.
            currentLevel++;
            saveLevelDate();
            GameObject.Find("untiyToAndroid").GetComponent<UnitytoAndroid>().isShowPassLevelDialog();
        }else //显示失败
        {
            GetComponent<DialogControler>().showfail();
        }
        //调用安卓端的进入下一关统计
        GameObject.Find("untiyToAndroid").GetComponent<UnitytoAndroid>().eventLevelAction(currentLevel + "");
    }

    //分数增加的文字动画
    IEnumerator playAddScoreAnimation()
    {
        // With no Animator on the score text, nothing plays.
        Animator anima = currentScoreTv.transform.GetComponent<Animator>();
        if (anima)
        {
            // Waits half a second before the score pop animation, then waits the clip's length
            // before switching to the stop clip.
            yield return new WaitForSeconds(0.5f);
            anima.Play(currentScoreAnima.name);
            yield return new WaitForSeconds(currentScoreAnima.length);
            anima.Play(currentScoreStopAnima.name);
        }

    }

    IEnumerator nextLevelDialog()
    {
        Animator anima = dialog_nextLevelBg.transform.GetComponent<Animator>();
        // With no Animator, gameStarInit is called at once without the intro.
        if (anima)
        {
            Debug.Log("过关动画");
            anima.Play(dialogNextLevelFly.name);
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalUIMusic>().playGameStartAudio();
            yield return new WaitForSeconds(dialogNextLevelFly.length);
            anima.Play(dialogNextLevelFlyDefault.name);
        }
        girdComp.gameStarInit();
    }

    /// <summary>
    /// 进入下一关保存的数据
    /// </summary>
    public void saveLevelDate()
    {
        PlayerPrefs.SetInt(LEVEL_NUM, currentLevel);
        // Saves the target of the level just passed. The next level's target is built from it.
        PlayerPrefs.SetInt(TARGET_SCORE, targetScore);
        PlayerPrefs.SetInt(CURRENT_SCORE, score);
        if (score > maxHistoryScore)
        {
            maxHistoryScore = score;
            PlayerPrefs.SetInt(MAX_HISTORY_SCORE, maxHistoryScore);
        }
    }


    /// <summary>
    /// 读取当前关卡数据
    /// </summary>
    private void readLeveDate()
    {

        currentLevel = PlayerPrefs.GetInt(LEVEL_NUM, 1);
        targetScore = PlayerPrefs.GetInt(TARGET_SCORE, finalTargetScore);
        // With no saved score, the score already held in memory is kept.
        score = PlayerPrefs.GetInt(CURRENT_SCORE, score);
        // With no saved best, the best starts at 0, so the first point scored becomes the best.
        maxHistoryScore = PlayerPrefs.GetInt(MAX_HISTORY_SCORE, 0);
    }

    private void resetGameDebug(GameObject dialog)
    {
        // Hides the given dialog, unpauses the grid, writes level 1 progress and restarts the
        // board. The best score is left as it is.
        dialog.SetActive(false);

        girdComp.IsGameStop = false;
        PlayerPrefs.SetInt(LEVEL_NUM, 1);
        PlayerPrefs.SetInt(TARGET_SCORE, finalTargetScore);
        PlayerPrefs.SetInt(CURRENT_SCORE, 0);

        girdComp.GameStart();
    }

    public void gameReset() 
    {

        // Writes the same level 1 progress as resetGameDebug, then passes a null layout and true
        // to jsonTest.EntryToJson.
        PlayerPrefs.SetInt(LEVEL_NUM, 1);
        PlayerPrefs.SetInt(TARGET_SCORE, finalTargetScore);
        PlayerPrefs.SetInt(CURRENT_SCORE, 0);
        GetComponent<jsonTest>().EntryToJson(null, true);
    }
}
