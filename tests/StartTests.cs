/*
 * Tests how the game scene builds its board after load 1. It uses the app's getCubeNumber answer,
 * plain lowercase tiles when that answer is empty, or a saved board once the stop page is
 * answered. The board strings mark plain tiles in lowercase and packs in uppercase, and treat
 * %&@#$ as coins.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start through the phone app stand-in: the level's board from setCodeNum, the stop page.</summary>
public class StartTests : GameTest
{
    [Fact]
    public void LevelStartsFromTheAppsCubeNumbers()
    {
        Start();
        string printed = Run("load 1");
        Assert.Contains("host: getCubeNumber()", printed);
        Assert.Equal("1关", Text("currentLevelTv"));
        Assert.Equal("800", Text("targetScoreTv"));
        Assert.Equal("0", Text("currentScoreTv"));
        string cells = string.Concat(Board());
        // centCount 3 packs, coinCount 5 coins, and 20 tiles of each colour.
        Assert.Equal(3, cells.Count(char.IsUpper));
        Assert.Equal(5, cells.Count(c => "%&@#$".Contains(c)));
        Assert.Equal(20, cells.Count(c => "bB$".Contains(c)));
        Assert.Equal(20, cells.Count(c => "yY#".Contains(c)));
    }

    [Fact]
    public void EmptyCubeNumbersGiveABoardOfPlainStars()
    {
        settings["getCubeNumber"] = "";
        Start();
        Run("load 1");
        // An empty answer makes every one of the 100 cells a plain lowercase tile.
        Assert.Equal(100, string.Concat(Board()).Count(char.IsLower));
    }

    [Fact]
    public void SavedScoreShowsTheStopPageUntilContinueOrRestart()
    {
        SaveBoard(Stripes);
        PlayerPrefs.SetInt("CurrentScore", 120);
        Start();
        Assert.Contains("host: gotoStopPage(120)", Run("load 1"));
        // Until ContinueGame is clicked the top row stays empty, so the saved board has not been
        // placed yet.
        Assert.Equal("..........", Board()[0]);
        Run("click untiyToAndroid ContinueGame");
        Assert.Equal(Stripes, Board());
        Assert.Equal("120", Text("currentScoreTv"));

        Run("key escape");
        Assert.Contains("host: gotoStopPage(120)", Run("load 1"));
        // RestartGame after escape drops the saved board, giving score 0, level 1 and a new full
        // board.
        Run("click untiyToAndroid RestartGame");
        Assert.Equal("0", Text("currentScoreTv"));
        Assert.Equal("1关", Text("currentLevelTv"));
        Assert.NotEqual(Stripes, Board());
        Assert.Equal(100, string.Concat(Board()).Count(c => c != '.'));
    }
}
