using System.Linq;
using Xunit;

/// <summary>The board: a level from a saved board, clearing a group, a lone tile, saving.</summary>
public class BoardTests : GameTest
{
    static readonly string[] Small =
    {
        "..........", "..........", "..........", "..........", "..........", "..........", "..........",
        "b.........",
        "rr........",
        "rrgyy.....",
    };

    // Every kind of tile: stars, packs and coins of each colour.
    static readonly string[] Mixed =
    {
        "B$%gyRp@#Y", "bgprybgpry", "..........", "..........", "..........",
        "..........", "..........", "..........", "..........", "GPrybgpryb",
    };

    [Fact]
    public void LevelStartsFromTheSavedBoardOnceTheAppAnswers()
    {
        SaveBoard(Mixed);
        Start();
        string printed = Run("load 1");
        Assert.Contains("host: getCubeNumber()", printed);
        Assert.Equal(Mixed, Board());
    }

    [Fact]
    public void TappingFourTouchingTilesScores80AndTheBoardCloses()
    {
        SaveBoard(Small);
        Start();
        Run("load 1");
        Run("tap 0 9");
        Assert.Equal("80", Text("currentScoreTv"));
        // The blue tile falls to the bottom and the emptied column 1 closes.
        Assert.Equal("bgyy......", Board()[9]);
        Assert.All(Board().Take(9), row => Assert.Equal("..........", row));
    }

    [Fact]
    public void TappingALoneTileChangesNothing()
    {
        SaveBoard(Small);
        Start();
        Run("load 1");
        Run("tap 2 9");
        Assert.Equal("0", Text("currentScoreTv"));
        Assert.Equal(Small, Board());
    }

    [Fact]
    public void SavedBoardRoundTripsThroughJsonTestWithTheSameCodes()
    {
        SaveBoard(Mixed);
        Start();
        Run("load 1");
        string[] board = Board();
        Find<Grid>("Grid").saveCodeView();
        var saved = Find<jsonTest>("Grid").getLastCodeView();
        Assert.Equal(board.Sum(row => row.Count(c => c != '.')), saved.Count);
        Assert.All(saved, bean => Assert.Equal(board[bean.code_y][bean.code_x], Codes[bean.codeColor]));
    }
}
