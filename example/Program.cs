/*
 * Runs the game from a console. Main starts the host app from a settings file, which is the first
 * argument or host.json beside the program. It then registers the scenes, loads the lobby and
 * feeds each typed line to Execute until input ends or quit. Execute turns a command into a tap, a
 * reflected method call, a key press, or a resolution or scene change. It then lets game time pass
 * and prints the screen through Show. Show and Cell read the board through Tile, which finds tiles
 * by their grid coordinates under the object named Grid.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using AndroidHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: registers the phone app stand-in and the two scenes, opens the lobby and turns typed
/// commands into taps, clicks and the phone app's answers, printing the screen after each.
/// </summary>
public static class Program
{
    /// <summary>Game time that passes after each command.</summary>
    public const float CommandSeconds = 3f;

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "host.json"));
        string line;
        // The loop ends when ReadLine returns null at end of input, or when Execute returns false
        // for quit; Engine.Quit runs once either way.
        while ((line = Console.ReadLine()) != null && Execute(line)) { }
        Engine.Quit();
    }

    public static void Start(string settingsFile)
    {
        new PhoneApp(settingsFile).Register();
        Scenes.Register();
        // LoadScene only records the index, and the lobby is built while Engine.Run advances
        // frames, so Show has to come after the run.
        SceneManager.LoadScene(0);
        Engine.Run(CommandSeconds);
        Show();
    }

    /// <summary>Runs one command line; false once the user quits.</summary>
    public static bool Execute(string line)
    {
        // Null separators split on whitespace. The limit of four keeps everything after the third
        // word as one piece, so a click argument can hold spaces: "click Obj Method a b" gives ARG
        // "a b".
        string[] words = line.Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
        // A blank line is neither echoed nor run, and no game time passes.
        if (words.Length == 0) return true;
        Console.WriteLine("> " + line.Trim());
        float seconds = CommandSeconds;
        try
        {
            switch (words[0].ToLowerInvariant())
            {
                case "quit":
                    return false;
                case "show":
                    // With zero seconds the game does not advance; the screen is only printed
                    // again.
                    seconds = 0;
                    break;
                case "tap":
                    CodePrefab tile = Tile(int.Parse(words[1]), int.Parse(words[2]));
                    if (tile == null) Console.WriteLine("no tile at " + words[1] + " " + words[2]);
                    else Engine.Tap(tile.gameObject);
                    break;
                case "click":
                    Click(words[1], words[2], words.Length > 3 ? words[3] : null);
                    break;
                // Only "key escape" matches. Other keys fall through to the usage text, and a bare
                // "key" throws IndexOutOfRangeException, which is caught below.
                case "key" when words[1] == "escape":
                    Engine.PressKey(KeyCode.Escape);
                    break;
                case "screen":
                    Screen.SetResolution(int.Parse(words[1]), int.Parse(words[2]), true);
                    break;
                case "load":
                    SceneManager.LoadScene(int.Parse(words[1]));
                    break;
                case "wait":
                    // Invariant culture makes "0.5" parse the same on every locale.
                    seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
                    break;
                default:
                    Console.WriteLine("unknown command; commands: show, tap X Y, click OBJECT METHOD [ARG], key escape, screen W H, load N, wait SECONDS, quit");
                    // Returning here skips the run, so an unknown command lets no game time pass.
                    return true;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException
                                   || e is OverflowException || e is InvalidCastException)
        {
            // Missing words, unparsable numbers and bad enum names end up here; the command is
            // dropped without advancing time or printing the screen.
            Console.WriteLine("cannot read the command: " + line.Trim() + " (" + e.Message + ")");
            return true;
        }
        Engine.Run(seconds);
        Show();
        return true;
    }

    /// <summary>The live tile at column x, row y (row 0 on top).</summary>
    public static CodePrefab Tile(int x, int y)
    {
        GameObject grid = GameObject.Find("Grid");
        // Tiles whose Animator is in the clear state count as gone, so a cleared cell reads as
        // empty before its object is removed.
        return grid == null ? null : grid.GetComponentsInChildren<CodePrefab>()
            .FirstOrDefault(c => c.getX == x && c.getY == y && c.GetComponent<Animator>().state != c.clearAnimation.name);
    }

    /// <summary>A button or the phone app's answer: METHOD on the object's scripts, ARG turned into
    /// the parameter's type. A method of the object itself (SetActive) works as well.</summary>
    static void Click(string objectName, string methodName, string arg)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null)
        {
            Console.WriteLine("no active object " + objectName);
            return;
        }
        // Takes the first component, in GetComponents order, that has an instance method of that
        // name, public or not.
        MethodInfo method = target.GetComponents<MonoBehaviour>()
            .Select(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == methodName))
            .FirstOrDefault(m => m != null);
        // The GameObject's own public method is used only when no script on the object has a
        // method of that name.
        MethodInfo own = typeof(GameObject).GetMethod(methodName);
        if (method == null && own == null)
        {
            Console.WriteLine(objectName + " has no method " + methodName);
            return;
        }
        ParameterInfo parameter = (method ?? own).GetParameters().FirstOrDefault();
        // Only the first parameter is filled, and with no ARG or no parameter the value is null.
        // Enums parse case-insensitively, so "blue_star" works for a ColorType, and "false"
        // becomes a bool for SetActive.
        object value = arg == null || parameter == null ? null
            : parameter.ParameterType.IsEnum ? Enum.Parse(parameter.ParameterType, arg, true)
            : Convert.ChangeType(arg, parameter.ParameterType, CultureInfo.InvariantCulture);
        // Script methods are reached through SendMessage with the converted value; GameObject
        // methods are invoked directly.
        if (method == null) own.Invoke(target, new[] { value });
        else target.SendMessage(methodName, value);
    }

    /// <summary>Prints the screen: active Texts, active dialogs, camera and canvas, the board.</summary>
    public static void Show()
    {
        // Only objects active in the hierarchy count, so a dialog child appears only when all its
        // parents are active too.
        var live = Engine.SceneObjects.Where(o => o.activeInHierarchy).ToList();
        foreach (GameObject o in live)
        {
            if (o.GetComponent<Text>() is Text text) Console.WriteLine(o.name + ": " + text.text);
            if (o.GetComponent<qiandao1>() is qiandao1 day) Console.WriteLine(o.name + ": " + day.GetComponent<Image>().sprite?.name);
        }
        // Dialogs are the objects that Scenes tags with DialogTag.
        Console.WriteLine("dialogs: " + string.Join(", ", live.Where(o => o.tag == Scenes.DialogTag).Select(o => o.name)));
        Camera camera = Camera.main;
        CanvasScaler canvas = live.Select(o => o.GetComponent<CanvasScaler>()).FirstOrDefault(c => c != null);
        Console.WriteLine("camera: " + camera?.orthographicSize.ToString("0.###", CultureInfo.InvariantCulture)
            + (canvas == null ? "" : "  match: " + canvas.matchWidthOrHeight));
        Grid grid = GameObject.Find("Grid")?.GetComponent<Grid>();
        if (grid == null) return;
        // Each header cell is " x ", three characters wide, which matches Cell's width for
        // single-digit columns.
        Console.WriteLine("    " + string.Join(" ", Enumerable.Range(0, grid.Grid_X).Select(x => " " + x + " ")));
        for (int y = 0; y < grid.Grid_Y; y++)
        {
            // The row number is padded to two characters, such as " 3", and followed by each cell
            // of the row.
            Console.WriteLine(y.ToString().PadLeft(2) + "  " + string.Join(" ", Enumerable.Range(0, grid.Grid_X).Select(x => Cell(grid, x, y))));
        }
    }

    /// <summary>Colour letter, kind (* star, $ coin, ! pack), and H under the hammer or ~ flashing.</summary>
    static string Cell(Grid grid, int x, int y)
    {
        CodePrefab tile = Tile(x, y);
        // An empty cell prints " . " so every column stays three characters wide.
        if (tile == null) return " . ";
        CodeColor color = tile.getColorComponent;
        string kind = color.getColorTypeGroup == CodeColor.ColorTypeGroup.STAR ? "*"
            : color.getColorTypeGroup == CodeColor.ColorTypeGroup.COIN ? "$" : "!";
        // The hammer counts as over this cell only while it is active and lies within 0.01 units
        // of grid.chuiziPosition(x, y).
        bool hammer = grid.chuiziPrefab.activeSelf && Vector2.Distance(grid.chuiziPrefab.transform.position, grid.chuiziPosition(x, y)) < 0.01f;
        string mark = hammer ? "H" : tile.GetComponent<Animator>().state == tile.splshAnimation.name ? "~" : " ";
        // The first letter of the colour group is B, R, G, P or Y; a red star under the hammer
        // prints "R*H".
        return color.getColorGroup.ToString().Substring(0, 1) + kind + mark;
    }
}
