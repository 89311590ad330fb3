/*
 * Checks the lobby scene that Start opens: the balance and best-score labels, the new-player red
 * pack and daily sign-in dialogs that open one after the other, and the app calls made by lobby
 * buttons. The app's answers come from the settings dictionary, and a test sets an entry to an
 * empty string to take the other path.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The lobby: balances and best score, new player red pack, daily sign-in, app pages.</summary>
public class LobbyTests : GameTest
{
    /// <summary>
    /// Returns the sprite name of the day-N image, which the tests expect to be signed, today or
    /// unsigned.
    /// </summary>
    static string Day(int day) => Find<Image>("day" + day).sprite.name;

    [Fact]
    public void LobbyShowsTheBalancesAndTheBestScore()
    {
        PlayerPrefs.SetInt("MaxHistoryScore", 320);
        Start();
        Assert.Equal("1200<color=#EEC12C>≈0.12元</color>", Text("coinNumTv"));
        Assert.Equal("1.5元", Text("redPackNumTv"));
        Assert.Equal("0.35元", Text("apartCashTv"));
        Assert.Equal("最高分: 320", Text("historyMaxScore"));
        // refreshUserInfo writes coinNum and apartCash together into coinNumTv, and distanceCash
        // into apartCashTv.
        Run("click untiyToAndroid refreshUserInfo {\"coinNum\":\"7\",\"redPack\":\"150\",\"apartCash\":\"a\",\"distanceCash\":\"d\"}");
        Assert.Equal("7<color=#EEC12C>a</color>", Text("coinNumTv"));
        Assert.Equal("d", Text("apartCashTv"));
    }

    [Fact]
    public void NewPlayerRedPackIsClaimedThroughTheVideoThenTheSignInFollows()
    {
        Start();
        Assert.True(Shown("redpackUi") && Shown("newPeopleredUi"));
        Assert.Equal("1.88元", Text("newPersonCashNum1"));
        Assert.Equal("余额：1.88元", Text("newPersonCashNum2"));
        // One click plays the video and credits the coins, then the opened dialog replaces the
        // unopened one.
        string printed = Run("click untiyToAndroid newPersonlookAd");
        Assert.Contains("host: gotoRewardVideo(new_user_red_packet_video)", printed);
        Assert.Contains("host: addCoin(new-key)", printed);
        Assert.True(Shown("openPeopredUi") && !Shown("newPeopleredUi"));
        // Closing the red pack asks the app for sign-in data, and after that the sign-in dialog is
        // open.
        Assert.Contains("host: getSignInfo()", Run("click untiyToAndroid closePeopleRedPack"));
        Assert.False(Shown("redpackUi"));
        Assert.True(Shown("qiandaoUi"));
    }

    [Fact]
    public void NoNewPlayerRedPackGoesStraightToTheSignIn()
    {
        settings["getNewRedPack"] = "";
        Start();
        Assert.False(Shown("redpackUi"));
        Assert.True(Shown("qiandaoUi"));
    }

    [Fact]
    public void SignInDialogShowsEachDaysStateAndTheVideoSignsToday()
    {
        settings["getNewRedPack"] = "";
        Start();
        Assert.Equal("已签到3天", Text("signInTv"));
        // Day 3 is today and has not been signed yet.
        Assert.Equal("signed signed today unsigned unsigned unsigned unsigned", string.Join(" ", Enumerable.Range(1, 7).Select(Day)));
        Assert.Equal("600", Text("tv_currencyNumSix"));
        Assert.Contains("host: lookAdToSign()", Run("click untiyToAndroid lookAdToSign"));
        Assert.Equal("signed", Day(3));
        Assert.Equal("unsigned", Day(4));
        Run("click untiyToAndroid dissmissSignInView");
        Assert.False(Shown("qiandaoUi"));

        // With isReadSignInAd set, today already shows as signed when the lobby starts again.
        settings["getSignInfo"]["isReadSignInAd"] = true;
        Start();
        Assert.Equal("signed", Day(3));
    }

    [Fact]
    public void EmptySignInAnswerToastsOnlyAfterTheButton()
    {
        settings["getNewRedPack"] = "";
        settings["getSignInfo"] = "";
        // An empty getSignInfo answer keeps the sign-in dialog closed at start and shows no toast.
        Assert.DoesNotContain("toast:", Start());
        Assert.False(Shown("qiandaoUi"));
        Assert.Contains("toast: 今日已签到,明天再来吧", Run("click untiyToAndroid getSignInfoClick"));
    }

    [Fact]
    public void LobbyPagesReachTheApp()
    {
        Start();
        // Each click's printed output is joined into one string, so every expected host call and
        // its event can be looked for there.
        string printed = string.Concat(new[] { "getRedPackage", "gotoCrashPage 0", "gotoCrashPage 1", "getGivePhoneAd" }
            .Select(c => Run("click untiyToAndroid " + c)));
        foreach (string call in new[] { "gotoTaskPage()", "eventAction(GameStart_TaskPage_Click)", "gotoCrashPage(0)", "eventAction(GameStart_CoinCash_Click)",
            "gotoCrashPage(1)", "eventAction(GameStart_RedPackCash_Click)", "getGivePhoneAd()", "eventAction(GameStart_SendPhone_Click)" })
        {
            Assert.Contains("host: " + call, printed);
        }
    }

    [Fact]
    public void GameOpensFromTheLobbyAndEscapeBringsBackTheBestScore()
    {
        SaveBoard(Stripes);
        Start();
        Run("load 1");
        Assert.NotNull(GameObject.Find("Grid"));
        // Tapping (0, 0) clears the 2x2 red block for 5 + 15 + 25 + 35 = 80, which pressing escape
        // saves as the best score.
        Run("tap 0 0");
        Run("key escape");
        Assert.Null(GameObject.Find("Grid"));
        Assert.Equal("最高分: 80", Text("historyMaxScore"));
    }
}
