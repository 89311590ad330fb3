/*
 * Tests the game scene around the board: saving on escape and on quit, the pause page answers, the
 * piggy and challenge red packs, balances, app pages and events, camera and canvas fitting, the
 * flying score digits and the moving star. Each test starts the lobby and loads scene 1. It then
 * drives the scene with Run commands, direct taps or SendMessage, and checks labels, PlayerPrefs
 * and the printed host calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game scene's saving, pause page, red packs, balances, app pages, screen
/// adaptation, flying score and star.</summary>
public class SceneTests : GameTest
{
    [Fact]
    public void EscapeSavesTheGameAndContinueBringsItBack()
    {
        SaveBoard(Stripes);
        Start();
        Run("load 1");
        Run("tap 0 0");
        // Keeps the board as it is after the first tap, to compare with the restored board later.
        string[] board = Board();
        Run("key escape");
        Assert.NotNull(Find<StartUnityToAndroid>("untiyToAndroid"));
        // The saved score of 80 makes load 1 open the stop page with that score.
        Assert.Contains("host: gotoStopPage(80)", Run("load 1"));
        Run("click untiyToAndroid ContinueGame");
        Assert.Equal(board, Board());
        Assert.Equal("80", Text("currentScoreTv"));
        Run("tap 5 5");
        // Blanks code_view, so the check after Quit passes only if quitting writes it again.
        PlayerPrefs.SetString("code_view", "");
        // Quitting saves the same way.
        Engine.Quit();
        Assert.NotEqual("", PlayerPrefs.GetString("code_view"));
    }

    [Fact]
    public void PausePageAnswersEachWork()
    {
        SaveBoard(Stripes);
        Start();
        Run("load 1");
        Run("tap 0 0");
        Assert.Contains("host: gotoPausePage()", Run("click untiyToAndroid openAndroidPauseActivity"));
        // closeBgMusic stops the camera's AudioSource and clears the GlobalUIMusic flag;
        // openBgMusic restores both.
        Run("click untiyToAndroid closeBgMusic");
        Assert.False(Find<AudioSource>("Main Camera").isPlaying);
        Assert.False(Find<GlobalUIMusic>("Main Camera").IsPlaySound);
        Run("click untiyToAndroid openBgMusic");
        Assert.True(Find<AudioSource>("Main Camera").isPlaying && Find<GlobalUIMusic>("Main Camera").IsPlaySound);
        Run("click untiyToAndroid ContinueGame");
        Assert.Equal("80", Text("currentScoreTv"));
        Assert.Equal("1关", Text("currentLevelTv"));
        // backToStart leaves 80 in CurrentScore, so the next load goes through the stop page again
        // and RestartGame can be clicked.
        Run("click untiyToAndroid backToStart");
        Assert.NotNull(Find<StartUnityToAndroid>("untiyToAndroid"));
        Assert.Equal(80, PlayerPrefs.GetInt("CurrentScore"));
        Run("load 1");
        Assert.Contains("host: uploadDatePoint()", Run("click untiyToAndroid RestartGame"));
        Assert.Equal("0", Text("currentScoreTv"));
        // Rows 0 and 1 are skipped because the earlier tap already changed them; a restart must
        // change the rest of the board.
        Assert.NotEqual(Stripes.Skip(2), Board().Skip(2));
    }

    [Fact]
    public void ClearingAPackShowsThePiggyRedPackThatTheAppFills()
    {
        // The uppercase R is a red pack tile. Tapping the R and r pair clears it and opens the
        // unopened piggy dialog.
        SaveBoard(Stripes.Take(9).Append("Rr........").ToArray());
        Start();
        Run("load 1");
        Run("tap 0 9");
        Assert.True(Shown("clearUpRedPackUi") && !Shown("clearUpRedPackOpenUi"));
        // getCleanupRedPack asks the app for the coin red pack with 1 and credits coins, which
        // fills the reward and piggy balance labels.
        string printed = Run("click untiyToAndroid getCleanupRedPack");
        Assert.Contains("host: getCoinRedPack(1)", printed);
        Assert.Contains("host: addCoin(pig-key)", printed);
        Assert.Equal("0.05元", Text("clearUpRewardTv"));
        Assert.Equal("当前存钱罐：1.5元", Text("clearUpCurrentCoinTv"));
        // An empty showCleanUpRedPack message hides the dialog.
        GameObject.Find("untiyToAndroid").SendMessage("showCleanUpRedPack", "");
        Assert.False(Shown("clearUpRedPackUi"));
    }

    [Fact]
    public void ChallengeRedPackShowsAtAnUntakenTargetLevelAndFromItsButton()
    {
        // A targetNum of 1 puts the first challenge target at level 1, so the dialog with the get
        // button opens on load.
        settings["getCompleteRedList"]["target"][0]["targetNum"] = 1;
        SaveBoard(Stripes);
        Start();
        Run("load 1");
        Assert.True(Shown("passLevelUi") && Shown("passLevelGetUi"));
        Assert.Contains("host: getCompleteRedPack()", Run("click untiyToAndroid lingquChuangguan"));
        Assert.False(Shown("passLevelUi"));

        // A status of 1 marks the target as taken. Nothing opens on load, and showChuanguan 2
        // opens the dialog without the get button.
        settings["getCompleteRedList"]["target"][0]["status"] = 1;
        Start();
        Run("load 1");
        Assert.False(Shown("passLevelUi"));
        Run("click Grid showChuanguan 2");
        Assert.True(Shown("passLevelUi") && !Shown("passLevelGetUi"));
        Assert.Equal(new[] { "1关", "5关", "1关" }, new[] { "passLevelCurrentTv", "passLevelNextTv", "passLevelLevelTv" }.Select(Text));
    }

    [Fact]
    public void BalancesComeFromTheAppAndRefresh()
    {
        Start();
        Run("load 1");
        Assert.Equal("1200<color=#EEC12C>≈0.12元</color>", Text("coinNumTv"));
        Assert.Equal("1.5元", Text("redPackNumTv"));
        Assert.Equal("0.35元", Text("apartCashTv2"));
        // A redPack of 250 is shown as 2.5, so the value is divided by 100.
        Run("click untiyToAndroid refreshUserInfo {\"coinNum\":\"80\",\"redPack\":\"250\",\"apartCash\":\"a\",\"distanceCash\":\"d\"}");
        Assert.Equal("80<color=#EEC12C>a</color>", Text("coinNumTv"));
        Assert.Equal("2.5元", Text("redPackNumTv"));
        Assert.Equal("d", Text("apartCashTv"));
    }

    [Fact]
    public void AppPagesAndEventsReachTheApp()
    {
        Start();
        Run("load 1");
        Assert.True(Shown("ydGetCashUi"));
        // ydGetCashUi is open after load and is closed once all these clicks are done.
        string printed = string.Concat(new[] { "getRedPackage", "gotoCrashPage 0", "gotoCrashPage 1", "gotoRewardVideo",
            "openUserAgreement", "openSecretAgreement", "getGivePhoneAd", "getScratchCardAd" }.Select(c => Run("click untiyToAndroid " + c)));
        foreach (string call in new[] { "gotoTaskPage()", "eventAction(Game_TaskPage_Click)", "eventAction(Game_CoinCash_Click)", "gotoCrashPage(0)",
            "eventAction(Game_RedPackCash_Click)", "gotoCrashPage(1)", "gotoRewardVideo()", "openUserAgreement()", "openSecretAgreement()",
            "getGivePhoneAd()", "eventAction(Game_SendPhone_Click)", "getScratchCardAd()", "eventAction(Game_ScratchCash_Click)" })
        {
            Assert.Contains("host: " + call, printed);
        }
        Assert.False(Shown("ydGetCashUi"));
    }

    [Fact]
    public void CameraAndCanvasFollowTheScreenRatio()
    {
        Start();
        Run("load 1");
        Run("screen 1080 2340");
        // For 1080x2340 the width-to-height ratio is about 0.4615, below 0.5625. The size is
        // therefore 10 / 0.4615 / 2, about 10.83, and the canvas matches width.
        Assert.Equal(10f / (1080f / 2340f) / 2f, Camera.main.orthographicSize, 3);
        Assert.Equal(0f, Find<UnityEngine.UI.CanvasScaler>("Canvas").matchWidthOrHeight);
        // For 1536x2048 the ratio is 0.75, above 0.5625, yet the size uses 0.5625, giving about
        // 8.89, and the canvas matches height.
        Run("screen 1536 2048");
        Assert.Equal(10f / 0.5625f / 2f, Camera.main.orthographicSize, 3);
        Assert.Equal(1f, Find<UnityEngine.UI.CanvasScaler>("Canvas").matchWidthOrHeight);
    }

    [Fact]
    public void EachClearedTilesPointsFlyUpInItsColoursDigits()
    {
        SaveBoard(Enumerable.Repeat("..........", 9).Append("bbgr......").ToArray());
        Start();
        Run("load 1");
        Engine.Tap(Program.Tile(0, 9).gameObject);
        // Each scoreFlyColor object in the scene holds one cleared tile's points; the two blue
        // tiles give 5 and 15.
        var scores = Engine.SceneObjects.Select(o => o.GetComponent<scoreFlyColor>()).Where(s => s != null).ToList();
        // Lists the sprite names of the visible hundreds, tens and ones digits, so 5 shows one
        // digit and 15 shows two.
        string Digits(scoreFlyColor s) => string.Join(" ", new[] { "hunScore", "tenScore", "oneScore" }
            .Select(d => s.transform.Find(d).gameObject).Where(d => d.activeSelf).Select(d => d.GetComponent<SpriteRenderer>().sprite.name));
        Assert.Equal(new[] { "BLUE_SCORE_5", "BLUE_SCORE_1 BLUE_SCORE_5" }, scores.Select(Digits));
        float y = scores[0].transform.position.y;
        // After 0.1 s the first score has moved up.
        Engine.Run(0.1f);
        Assert.True(scores[0].transform.position.y > y);
    }

    [Fact]
    public void StarMovesWithItsVelocityAndGoesOnceOutOfView()
    {
        Start();
        // Loading scene 1 directly, without the lobby's load command, still places a star.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        Engine.Frame();
        GameObject star = GameObject.Find("star");
        Assert.NotNull(star);
        Vector3 before = star.transform.position;
        Engine.Run(0.5f);
        // Moving 2.5 left and 0.5 down in half a second means a velocity of (-5, -1) per second.
        Assert.Equal(before.x - 2.5f, star.transform.position.x, 2);
        Assert.Equal(before.y - 0.5f, star.transform.position.y, 2);
        // Checked once a second: at 3 s it is 11 from the camera, past half the view height (8.9).
        Engine.Run(2.5f);
        Assert.Null(GameObject.Find("star"));
    }
}
