using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example as a user would (phone app stand-in, scenes, lobby), with the shipped
/// settings that a test may change first, fresh PlayerPrefs and a fixed random seed; Run types one
/// command and returns what it printed.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    protected readonly JObject settings = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "host.json")));

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.Combine(folder, "PlayerPrefs.json");
        UnityEngine.Random.InitState(7);
        Screen.SetResolution(720, 1280, true);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(console);
        Directory.Delete(folder, true);
    }

    protected string Start()
    {
        string file = Path.Combine(folder, "host.json");
        File.WriteAllText(file, settings.ToString());
        Program.Start(file);
        return Take();
    }

    protected string Run(string line)
    {
        Take();
        Program.Execute(line);
        return Take();
    }

    string Take()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>Each colour code's letter: lower case a star of that colour (b g p r y), upper case
    /// a pack, % &amp; @ # $ the coins (green, purple, red, yellow, blue), '.' empty.</summary>
    protected const string Codes = ".Bb%Gg&Pp@Rr#Yy$";

    /// <summary>Saves a board as the game does: one row a string, top row first.</summary>
    protected static void SaveBoard(params string[] rows)
    {
        var cells = new JArray();
        for (int y = 0; y < rows.Length; y++)
            for (int x = 0; x < rows[y].Length; x++)
                if (rows[y][x] != '.')
                    cells.Add(new JObject { ["code_x"] = x, ["code_y"] = y, ["codeColor"] = Codes.IndexOf(rows[y][x]) });
        PlayerPrefs.SetString("code_view", new JObject { ["target"] = cells }.ToString());
    }

    /// <summary>The board as SaveBoard writes it.</summary>
    protected static string[] Board()
    {
        return Enumerable.Range(0, 10).Select(y => new string(Enumerable.Range(0, 10).Select(x =>
        {
            CodePrefab tile = Program.Tile(x, y);
            return tile == null ? '.' : Codes[tile.getColorComponent.getColorInt(tile.getColorComponent.getColor)];
        }).ToArray())).ToArray();
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string Text(string name) => Find<Text>(name).text;

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>A full board of five-colour stripes with no two touching tiles alike but the
    /// top-left square of four red tiles.</summary>
    protected static readonly string[] Stripes =
    {
        "rrbgpybgpy", "rrgpybgpyb", "gpybgpybgp", "pybgpybgpy", "ybgpybgpyb",
        "bgpybgpybg", "gpybgpybgp", "pybgpybgpy", "ybgpybgpyb", "bgpybgpybg",
    };
}
