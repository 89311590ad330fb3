/*
 * Tests how levels end, using the shared GameTest harness. Each test saves a board and progress
 * values to PlayerPrefs, starts the lobby, loads scene 1, taps a tile and then checks labels,
 * PlayerPrefs and the text Run prints, where lines starting "host:" record calls made to the app.
 * Most tests go through StartLevel, which resumes a saved game; the others load the saved board
 * directly. Tiles cleared in one move score 5, 15, 25 and so on in turn, so a pair is worth 20.
 * When no group is left, 2000 minus 20 times the square of the leftover count is added.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level end (pass, fail, perfect clear), praise and pass notice, the hint.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Nine empty rows above a bottom row with a red pair, one green and one blue. Tapping (0, 9)
    /// clears the pair and leaves two tiles that can't match, which ends the level.
    /// </summary>
    static readonly string[] RedPairGreenBlue = Enumerable.Repeat("..........", 9).Append("rrgb......").ToArray();

    /// <summary>Starts a level from a saved board, level, target and score (through the stop page).</summary>
    string StartLevel(string[] board, int level, int savedTarget, int score)
    {
        SaveBoard(board);
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("TargetScore", savedTarget);
        PlayerPrefs.SetInt("CurrentScore", score);
        Start();
        Run("load 1");
        return Run("click untiyToAndroid ContinueGame");
    }

    [Fact]
    public void LeftoverTilesTakeTheirShareOffTheBonusAndThePassRedPackStartsTheNextLevel()
    {
        StartLevel(RedPairGreenBlue, 1, 800, 790);
        // Worked: the pair lifts 790 to 810, past the 800 target, and the two leftovers cost 20 *
        // 2 * 2 = 80, so 1920 is added.
        string printed = Run("tap 0 9");
        // 790 + 20 for the pair, then the bonus 2000 - 20 - 60 for the two leftover tiles.
        Assert.Equal("2730", Text("currentScoreTv"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Contains("host: showPassGameRedPack()", printed);
        Assert.Contains("host: eventAction(Game_Current_Level, 2)", printed);
        Assert.True(Shown("guguanUi"));
        // Claiming the pass red pack fills guguanRewardTv from the app's answer. addCoin then
        // hides the dialog and moves on to level 2, whose 1650 target and new 100-tile board are
        // checked.
        Run("click untiyToAndroid getPassGameRedPack");
        Assert.Equal("0.3元", Text("guguanRewardTv"));
        Assert.Contains("host: addCoin(pass-key)", Run("click untiyToAndroid addCoin"));
        Assert.False(Shown("guguanUi"));
        Assert.Equal("2关", Text("currentLevelTv"));
        Assert.Equal("1650", Text("targetScoreTv"));
        Assert.Equal(100, string.Concat(Board()).Count(c => c != '.'));
    }

    [Fact]
    public void ABombPressedWhileTheLeftoverTilesGoNeitherRunsNorRecountsThem()
    {
        StartLevel(Enumerable.Repeat("..........", 9).Append("rrgbgb....").ToArray(), 1, 800, 790);
        // Tapping directly and running only 0.3 s means the leftover tiles are still going when
        // the bomb is clicked. ZhadanTv staying at 1 shows the bomb was not spent.
        Engine.Tap(Program.Tile(0, 9).gameObject);
        Engine.Run(0.3f);
        Run("click Grid useCleanSameColor");
        // 790 + 20 for the pair, then the bonus 2000 - 20 * 4 * 4 for the four leftover tiles.
        Assert.Equal("2490", Text("currentScoreTv"));
        Assert.Equal("1", Text("ZhadanTv"));
    }

    [Fact]
    public void ANegativeBonusIsNotAdded()
    {
        // Fifteen leftover tiles take 20 * 15 * 15 = 4500 off the 2000.
        StartLevel(Enumerable.Repeat("..........", 8).Append("rgbgbgb...").Append("rbgbgbgbgb").ToArray(), 1, 800, 790);
        // 810 still passes 800, so the level advances even though no bonus is added.
        Run("tap 0 9");
        Assert.Equal("810", Text("currentScoreTv"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void EmptyPassAnswerStartsTheNextLevelAtOnce()
    {
        // An empty answer to showPassGameRedPack skips the guguanUi dialog.
        settings["showPassGameRedPack"] = "";
        StartLevel(RedPairGreenBlue, 2, 800, 1640);
        Run("tap 0 9");
        Assert.False(Shown("guguanUi"));
        Assert.Equal("3关", Text("currentLevelTv"));
        Assert.Equal("2550", Text("targetScoreTv"));
    }

    [Fact]
    public void ClearingTheWholeBoardAddsTheFull2000AtOnce()
    {
        // Level 3 aims at 800 + 1650 + 100 = 2550, out of reach of 20 + 2000.
        StartLevel(Enumerable.Repeat("..........", 9).Append("rr........").ToArray(), 3, 1650, 0);
        // The board is empty after the pair, so the 2000 comes with no leftover deduction. 2020 is
        // below the target, so failUi opens.
        Run("tap 0 9");
        Assert.Equal("2020", Text("currentScoreTv"));
        Assert.True(Shown("failUi"));
    }

    [Fact]
    public void APerfectClearThatPassesAddsThe2000Once()
    {
        StartLevel(Enumerable.Repeat("..........", 9).Append("rr........").ToArray(), 1, 800, 0);
        // 2020 must show both in the label and in the saved CurrentScore, which means the bonus
        // was counted only once.
        Run("tap 0 9");
        Assert.Equal("2020", Text("currentScoreTv"));
        Assert.Equal(2020, PlayerPrefs.GetInt("CurrentScore"));
    }

    [Fact]
    public void BelowTheTargetTheFailDialogsVideoGivesTwoPowerUpsAndReplays()
    {
        // With no saved score, load 1 shows the saved board without the stop page. The 20 points
        // stay below level 1's 800 target.
        SaveBoard(RedPairGreenBlue);
        Start();
        Run("load 1");
        Assert.Contains("host: eventAction(Game_Current_Level, 1)", Run("tap 0 9"));
        Assert.True(Shown("failUi"));
        // The resurrection video closes failUi and replays level 1 on a full board. Afterwards the
        // four power-up counters add up to 6.
        Assert.Contains("host: gotoRewardVideo(resurrection_video)", Run("click untiyToAndroid fuhuo"));
        Assert.False(Shown("failUi"));
        Assert.Equal(6, new[] { "ChuizhiTv", "HuanseTv", "HuanweiTv", "ZhadanTv" }.Sum(t => int.Parse(Text(t))));
        Assert.Equal("1关", Text("currentLevelTv"));
        Assert.Equal(100, string.Concat(Board()).Count(c => c != '.'));
    }

    [Fact]
    public void ResetFromTheFailDialogGoesBackToLevel1InTheLobby()
    {
        StartLevel(RedPairGreenBlue, 2, 800, 100);
        Run("tap 0 9");
        // gotoResetGame returns to the lobby object and sets Level back to 1 and CurrentScore back
        // to 0.
        Run("click untiyToAndroid gotoResetGame");
        Assert.NotNull(Find<StartUnityToAndroid>("untiyToAndroid"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentScore"));
    }

    [Fact]
    public void PraiseFollowsTheGroupSizeAndThePassNoticeShowsOnce()
    {
        // Ten blue, twenty green and six purple tiles.
        StartLevel(new[] { "bbbbbbbbbb", "gggggggggg", "gggggggggg", "pppppyrbry" }.Concat(Stripes.Skip(4)).ToArray(), 1, 800, 760);
        Run("tap 0 0");
        Assert.True(Shown("better") && !Shown("good") && !Shown("best"));
        Assert.True(Shown("passleveltrip"));
        Run("click passleveltrip SetActive false");
        Run("tap 0 1");
        Assert.True(Shown("best") && !Shown("better"));
        Run("tap 0 3");
        Assert.True(Shown("good") && !Shown("best"));
        Assert.False(Shown("passleveltrip"));
    }

    [Fact]
    public void HintFlashesTheLargestGroupTwoSecondsAfterTheBoardSettlesUntilATap()
    {
        SaveBoard(Stripes);
        Start();
        Run("load 1");
        Run("wait 1");
        // Flashing walks all 100 tiles row by row, at index x + 10 * y, and marks a tile x when
        // its Animator is in splshAnimation.
        string Flashing() => string.Concat(Enumerable.Range(0, 100).Select(i => Program.Tile(i % 10, i / 10))
            .Select(t => t.GetComponent<Animator>().state == "splshAnimation" ? 'x' : '.'));
        // An x at indices 0, 1, 10 and 11 marks the 2x2 block in the top-left corner as the group
        // being hinted.
        string reds = "xx........xx" + new string('.', 88);
        Assert.Equal(reds, Flashing());
        // A tap stops the flashing and restarts the delay: nothing flashes at 1.9 s, and the
        // flashing is back by 2.2 s.
        Engine.Tap(Program.Tile(5, 5).gameObject);
        Assert.DoesNotContain('x', Flashing());
        Engine.Run(1.9f);
        Assert.DoesNotContain('x', Flashing());
        Engine.Run(0.3f);
        Assert.Equal(reds, Flashing());
    }
}
