/*
 * Tests the four power-ups in the game scene: hammer, single-tile recolour, shuffle and bomb. Each
 * has a count label, and the hammer also has a PlayerPrefs key. When a power-up is used up, a tip
 * dialog opens instead, and a reward video played through the untiyToAndroid object adds one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The four power-ups, and the tip and video when one is used up.</summary>
public class PowerUpTests : GameTest
{
    /// <summary>
    /// True only when the hammer object is visible and within 0.01 of the position chuiziPosition
    /// gives for that tile.
    /// </summary>
    static bool HammerAt(int x, int y)
    {
        Grid grid = Find<Grid>("Grid");
        return grid.chuiziPrefab.activeSelf && Vector2.Distance(grid.chuiziPrefab.transform.position, grid.chuiziPosition(x, y)) < 0.01f;
    }

    [Fact]
    public void HammerMovesToTheTappedTileAndClearsItOnTheSecondTap()
    {
        SaveBoard(Stripes);
        PlayerPrefs.SetInt("ChuiZhi", 2);
        Start();
        Run("load 1");
        // The first click puts the hammer on tile (0, 9), a second click hides it, and a third
        // shows it again, ready for a tap.
        Run("click Grid useHammerProps");
        Assert.True(HammerAt(0, 9));
        Run("click Grid useHammerProps");
        Assert.False(Find<Grid>("Grid").chuiziPrefab.activeSelf);
        Run("click Grid useHammerProps");
        Run("tap 3 4");
        Assert.True(HammerAt(3, 4));
        Assert.Equal("0", Text("currentScoreTv"));
        // A second tap on the same tile clears it for 5 points and spends one hammer, in both the
        // label and the ChuiZhi key.
        Run("tap 3 4");
        Assert.Equal("5", Text("currentScoreTv"));
        Assert.Equal("1", Text("ChuizhiTv"));
        Assert.Equal(1, PlayerPrefs.GetInt("ChuiZhi"));
        Assert.False(Find<Grid>("Grid").chuiziPrefab.activeSelf);
        // The tiles above the cleared one fall by one.
        Assert.Equal(".gpb", string.Concat(Board().Take(4).Select(row => row[3])));
    }

    [Fact]
    public void RecolourTurnsTheChosenTileRedOfTheSameKindAndTheSameColourIsFree()
    {
        SaveBoard(Stripes.Take(9).Append("B$%gyRp@#Y").ToArray());
        PlayerPrefs.SetInt("HuanSe", 2);
        Start();
        Run("load 1");
        // The recolour needs a chosen tile before updateCodeColor, and the chosen tile flashes
        // while it waits. Turning the blue coin '$' red gives the red coin '@' and uses one
        // recolour.
        Run("click Grid useChangeOneCodeColor");
        Run("tap 1 9");
        Assert.Equal("splshAnimation", Program.Tile(1, 9).GetComponent<Animator>().state);
        Run("click Grid updateCodeColor RED");
        Assert.Equal('@', Board()[9][1]);
        Assert.Equal("1", Text("HuanseTv"));
        Run("click Grid useChangeOneCodeColor");
        Run("tap 0 9");
        // Choosing BLUE for a tile that is already blue changes nothing and costs nothing, and the
        // colour picker closes.
        Run("click Grid updateCodeColor BLUE");
        Assert.Equal('B', Board()[9][0]);
        Assert.Equal("1", Text("HuanseTv"));
        Assert.False(Shown("changeColor"));
    }

    [Fact]
    public void ShuffleMovesTheColoursAmongTheTilesAndKeepsEachCount()
    {
        string[] board = Stripes.Take(9).Append("B$%gyRp@#Y").ToArray();
        SaveBoard(board);
        Start();
        Run("load 1");
        Run("click Grid useChangeAllCodeColor");
        string[] shuffled = Board();
        // Shuffling changes where characters sit, but the sorted characters stay equal, so every
        // kind and colour keeps its count.
        Assert.NotEqual(board, shuffled);
        Assert.Equal(string.Concat(board).OrderBy(c => c), string.Concat(shuffled).OrderBy(c => c));
        Assert.Equal("0", Text("HuanweiTv"));
    }

    [Fact]
    public void BombClearsTheMostCommonColourScoring5_15_25_35()
    {
        SaveBoard("..........", "..........", "..........", "..........", "..........", "..........", "..........",
            "b.........", "rr........", "rrgyy.....");
        Start();
        Run("load 1");
        // Red is the most common colour with four tiles, scoring 5 + 15 + 25 + 35 = 80. The bottom
        // row shows that tiles drop into gaps and the emptied column 1 closes up to the left, so
        // g, y and y shift one column left.
        Run("click Grid useCleanSameColor");
        Assert.Equal("80", Text("currentScoreTv"));
        Assert.Equal("bgyy......", Board()[9]);
        Assert.Equal("0", Text("ZhadanTv"));
    }

    [Fact]
    public void UsedUpPowerUpShowsItsTipAndAWatchedVideoGivesOne()
    {
        SaveBoard(Stripes);
        PlayerPrefs.SetInt("ChuiZhi", 0);
        Start();
        Run("load 1");
        Run("click Grid useHammerProps");
        Assert.True(Shown("daojuTishiUi") && Shown("tipChuizi") && !Shown("tipZhadan"));
        // The argument 2 picks the hammer, whose count goes from 0 to 1.
        Assert.Contains("host: gotoRewardVideo(use_props_video)", Run("click untiyToAndroid addDaojuAd 2"));
        Assert.Equal("1", Text("ChuizhiTv"));
    }
}
