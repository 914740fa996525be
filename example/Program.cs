/*
 * Main registers the build list and requests scene 0, and the first Frame builds it and runs Start
 * before any input is read. Command then splits each line and lets Run act on the scene's active
 * components. It prints a CommandException's message but only logs other exceptions, and it
 * advances one frame in every case. Run reaches its targets by object name, by rounded grid cell
 * or through the first PlayerInput's actions, and only look returns text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The console that plays Unity's part: it loads scene 0, then turns each line of standard input into
/// the player's input, lets time pass, and prints the screen on `look`.
/// </summary>
public static class Program
{
    /// <summary>
    /// Keys are matched after ToUpperInvariant, so press w and press W both give Move with (0, 1).
    /// </summary>
    static readonly Dictionary<string, (string action, Vector2 value)> keys = new Dictionary<string, (string, Vector2)>
    {
        ["W"] = ("Move", new Vector2(0, 1)), ["A"] = ("Move", new Vector2(-1, 0)), ["S"] = ("Move", new Vector2(0, -1)),
        ["D"] = ("Move", new Vector2(1, 0)), ["E"] = ("SunTzu", Vector2.zero),
    };

    public static void Main()
    {
        // This must come before LoadScene, which only records index 0; the Frame below does the
        // load.
        Scenes.Register();
        SceneManager.LoadScene(0);
        PlayerLoop.Frame();
        string line;
        while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
            Console.Write(Command(line));
    }

    /// <summary>
    /// Runs one command, then lets at least one frame pass; returns what it prints.
    /// </summary>
    public static string Command(string line)
    {
        // The third piece keeps its spaces: type Name big farm gives words[2] = "big farm".
        string[] words = line.Trim().Split(' ', 3);
        string output;
        try { output = Run(words); }
        catch (Exception e) when (e is not CommandException)
        {
            // As Unity's event system does, an exception in a handler is logged and the game goes on.
            Debug.LogException(e);
            output = "";
        }
        catch (CommandException e) { output = e.Message + "\n"; }
        // This runs even after an error, so each command, look included, moves time on by at least
        // 0.02 s and builds any scene just requested.
        PlayerLoop.Frame();
        return output;
    }

    class CommandException : Exception
    {
        public CommandException(string message) : base(message) { }
    }

    static string Run(string[] words)
    {
        string Arg(int i) => words.Length > i ? words[i] : throw new CommandException("'" + words[0] + "' needs more words");
        // Uses the invariant culture. Callers that need an int truncate, so pick Dropdown 2.9
        // picks 2.
        float Number(int i) => float.TryParse(Arg(i), NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : throw new CommandException("not a number: " + Arg(i));
        // When names repeat, the first active match in creation order wins.
        T Find<T>(string name) where T : Component =>
            PlayerLoop.Active<T>().FirstOrDefault(c => c.name == name) ?? throw new CommandException("no active " + typeof(T).Name + " " + name + " on the screen");
        // With no PlayerInput this fails with a message. An action name missing from its
        // dictionary instead throws KeyNotFoundException, which Command only logs.
        InputAction Action(string name) =>
            PlayerLoop.Active<PlayerInput>().FirstOrDefault()?.actions[name] ?? throw new CommandException("nothing takes keys here");

        switch (words[0])
        {
            case "click": Find<Button>(Arg(1)).onClick.Invoke(); break;
            case "type": Find<TMP_InputField>(Arg(1)).text = words.Length > 2 ? words[2] : ""; break;
            case "pick": Find<TMP_Dropdown>(Arg(1)).value = (int)Number(2); break;
            case "tap":
                var cell = ((int)Number(1), (int)Number(2));
                // Among handlers whose position rounds to the cell, the lowest z wins, and equal z
                // keeps creation order. Handlers at (2.4, -0.6, 0) and (2, -1, -1) both fall in
                // (2, -1), and the second is clicked.
                var hit = PlayerLoop.Active<IPointerClickHandler>().Where(h => Cell(((Component)h).transform.position) == cell)
                    .OrderBy(h => ((Component)h).transform.position.z).FirstOrDefault() ?? throw new CommandException("nothing takes a click at " + cell);
                hit.OnPointerClick(new PointerEventData { position = new Vector2(cell.Item1, cell.Item2) });
                break;
            case "press":
            case "hold":
                // Key, action and seconds are all resolved before Press, so a bad command never
                // leaves an action held.
                var (name, value) = keys.TryGetValue(Arg(1).ToUpperInvariant(), out var key) ? key : throw new CommandException("no key " + Arg(1));
                InputAction action = Action(name);
                float seconds = words[0] == "hold" ? Number(2) : 0;
                action.Press(value);
                // hold D 0.5 runs 25 frames of 0.02 s, while press holds for one frame; either way
                // Command adds a frame after Release.
                if (words[0] == "press") PlayerLoop.Frame(); else PlayerLoop.Run(seconds);
                action.Release();
                break;
            case "scroll":
                InputAction scroll = Action("Scroll");
                scroll.Press(new Vector2(0, Number(1)));
                scroll.Release();
                break;
            case "wait": PlayerLoop.Run(Number(1)); break;
            case "load":
                // An unknown name gives -1 from FindIndex, which the check below rejects with a
                // message for the user.
                int index = int.TryParse(Arg(1), out int number) ? number : SceneManager.buildList.FindIndex(s => s.name == Arg(1));
                if (index < 0 || index >= SceneManager.buildList.Count) throw new CommandException("no scene " + Arg(1));
                SceneManager.LoadScene(index);
                break;
            case "look": return Look();
            default: throw new CommandException("unknown command: " + string.Join(" ", words));
        }
        return "";
    }

    /// <summary>
    /// MathF.Round sends halves to even: x = 2.5 lands in column 2 and 3.5 in column 4.
    /// </summary>
    static (int, int) Cell(Vector3 p) => ((int)MathF.Round(p.x), (int)MathF.Round(p.y));

    static string Number(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

    /// <summary>
    /// The screen: texts, input fields and dropdowns, a line of buttons and one of images, the looped
    /// sounds, the camera, and the map of sprites, each cell the one nearest the camera.
    /// </summary>
    public static string Look()
    {
        var screen = new StringBuilder();
        var buttons = new List<string>();
        var images = new List<string>();
        foreach (GameObject go in SceneManager.objects.Where(go => go.activeInHierarchy))
        {
            if (go.GetComponent<TMP_Text>() is TMP_Text text) screen.AppendLine(go.name + ": " + text.text);
            if (go.GetComponent<TMP_InputField>() is TMP_InputField field) screen.AppendLine(go.name + ": " + field.text);
            if (go.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown) screen.AppendLine(go.name + ": " + dropdown.value);
            if (go.GetComponent<Button>() is not null) buttons.Add("[" + go.name + "]");
            if (go.GetComponent<Image>() is not null) images.Add("(" + go.name + ")");
        }
        if (buttons.Count > 0) screen.AppendLine(string.Join(" ", buttons));
        if (images.Count > 0) screen.AppendLine(string.Join(" ", images));
        List<AudioSource> sources = PlayerLoop.Active<AudioSource>();
        // The line is printed whenever any AudioSource is active, so with none looping it reads
        // just "sound: ".
        if (sources.Count > 0)
            screen.AppendLine("sound: " + string.Join(" ", sources.Where(s => s.isPlaying && s.loop).Select(s => s.clip.name)));
        foreach (Camera cam in PlayerLoop.Active<Camera>())
            screen.AppendLine($"camera: {Number(cam.transform.position.x)} {Number(cam.transform.position.y)} size {Number(cam.orthographicSize)}");

        var cells = new Dictionary<(int, int), (float z, string sprite)>();
        foreach (SpriteRenderer r in PlayerLoop.Active<SpriteRenderer>().Where(r => r.sprite != null))
        {
            Vector3 p = r.transform.position;
            // Lower z wins the cell; because of <=, an equal z lets the later renderer replace the
            // earlier one.
            if (!cells.TryGetValue(Cell(p), out var drawn) || p.z <= drawn.z) cells[Cell(p)] = (p.z, r.sprite.name);
        }
        if (cells.Count > 0)
        {
            // Sprites grass at (0, 0) and wheat0 at (2, 1) print y=1: . . wheat0, then y=0: grass
            // . .
            int minX = cells.Keys.Min(c => c.Item1), maxX = cells.Keys.Max(c => c.Item1);
            for (int y = cells.Keys.Max(c => c.Item2); y >= cells.Keys.Min(c => c.Item2); y--)
                screen.AppendLine($"y={y}: " + string.Join(" ", Enumerable.Range(minX, maxX - minX + 1)
                    .Select(x => cells.TryGetValue((x, y), out var drawn) ? drawn.sprite : ".")));
        }
        return screen.ToString();
    }
}
