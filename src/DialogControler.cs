/*
 * Shows, fills and hides the game scene's dialog panels by toggling GameObjects and writing Text
 * fields. The red packs work in two steps: a show call hides the opened panel and shows the closed
 * one, then a later call writes the reward and shows the opened panel on top. Closing the
 * pass-level pack starts the next game through the Grid on the same object, and BackToStart resets
 * progress through GameLevel before loading scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The game scene's dialogs, on the Grid object: shown, filled and hidden by Grid, GameLevel and
/// UnitytoAndroid.
/// </summary>
public class DialogControler : MonoBehaviour
{
    //提现引导
    public GameObject ydGetCashUi;
    //消除小猪红包 未拆开 / 拆开后
    public GameObject clearUpRedPackUi;
    public GameObject clearUpRedPackOpenUi;
    public Text clearUpRewardTv;
    public Text clearUpCurrentCoinTv;
    //失败
    public GameObject failUi;
    //过关红包 未拆开 / 拆开后
    public GameObject guguanUi;
    public GameObject guguanOpenUi;
    public Text guguanRewardTv;
    //闯关红包
    public GameObject passLevelUi;
    public GameObject passLevelGetUi;
    public Text passLevelCurrentTv;
    public Text passLevelNextTv;
    public Text passLevelLevelTv;
    //道具提示 t=1 换色 t=2 锤子 t=3 换位 t=4 炸弹
    public GameObject daojuTishiUi;
    public GameObject[] daojuTishiTypes;

    public void showYDGetCash()
    {
        ydGetCashUi.SetActive(true);
    }

    public void dismissYdGetCash()
    {
        ydGetCashUi.SetActive(false);
    }

    public void showClearUpRedPack()
    {
        // Hiding the opened panel first means each new pack appears unopened until getRedPacket
        // runs.
        clearUpRedPackOpenUi.SetActive(false);
        clearUpRedPackUi.SetActive(true);
    }

    public void getRedPacket(string reward, string currentCoin)
    {
        // The reward gets the 元 suffix, while the current coin text is shown exactly as passed.
        clearUpRewardTv.text = reward + "元";
        clearUpCurrentCoinTv.text = currentCoin;
        clearUpRedPackOpenUi.SetActive(true);
    }

    public void closeClearUpRedPack()
    {
        clearUpRedPackUi.SetActive(false);
    }

    public void showfail()
    {
        failUi.SetActive(true);
    }

    public void closeguguanfail()
    {
        failUi.SetActive(false);
    }

    public void showsuccess()
    {
        guguanOpenUi.SetActive(false);
        guguanUi.SetActive(true);
    }

    public void openguguan(string reward)
    {
        guguanRewardTv.text = reward + "元";
        guguanOpenUi.SetActive(true);
    }

    //关闭过关红包 开始下一关
    public void closeguguan()
    {
        guguanUi.SetActive(false);
        // This needs a Grid component on the same GameObject as this dialog script.
        GetComponent<Grid>().GameStart();
    }

    public void showPassLevel(bool isGet, int current, int next, int level)
    {
        passLevelCurrentTv.text = current + "关";
        passLevelNextTv.text = next + "关";
        passLevelLevelTv.text = level + "关";
        // The claim button shows only while this target's reward is untaken.
        passLevelGetUi.SetActive(!isGet);
        passLevelUi.SetActive(true);
    }

    public void closePassLevel()
    {
        passLevelUi.SetActive(false);
    }

    public void showDaojutishi(int type)
    {
        // Type is 1-based: type 2 shows only daojuTishiTypes[1]. A type outside 1..Length hides
        // every hint, yet the panel still opens.
        for (int i = 0; i < daojuTishiTypes.Length; i++)
        {
            daojuTishiTypes[i].SetActive(i == type - 1);
        }
        daojuTishiUi.SetActive(true);
    }

    //返回大厅 进度保留
    public void BackToStartClicked()
    {
        // This loads build index 0 without calling gameReset, so saved progress is kept, unlike
        // BackToStart.
        SceneManager.LoadScene(0);
    }

    //重置进度 返回大厅
    public void BackToStart()
    {
        GetComponent<GameLevel>().gameReset();
        SceneManager.LoadScene(0);
    }
}
