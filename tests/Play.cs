/*
 * Gives each test a fresh scene and a way to drive it: Load registers the scenes, reseeds the
 * random and plays one frame, Do sends console commands and checks the error log, and the other
 * helpers read texts, panels, tiles and crops from the loaded scene. Tests share static scene
 * state and one log, so they run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene that the example builds and plays it through the console's commands; a refused
/// command or a logged exception fails the test.
/// </summary>
public abstract class Play
{
    static readonly StringWriter log = new StringWriter();

    protected static void Load(int scene)
    {
        Console.SetError(log);
        // Clearing the shared log keeps an exception from an earlier test from failing this one.
        log.GetStringBuilder().Clear();
        Scenes.Register();
        UnityEngine.Random.InitState(7);
        PlayerLoop.quit = false;
        SceneManager.LoadScene(scene);
        PlayerLoop.Frame();
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Assert.Equal("", Program.Command(line));
        Assert.DoesNotContain("Exception", log.ToString());
    }

    protected static void Night() => Do("click Night", "wait 1.1");

    /// <summary>
    /// Single fails unless exactly one active text has the name.
    /// </summary>
    protected static string Text(string name) => PlayerLoop.Active<TMP_Text>().Single(t => t.name == name).text;

    protected static bool Shown(string name) => SceneManager.objects.Any(go => go.name == name && go.activeInHierarchy);

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindFirstObjectByType<T>();

    protected static TileState Tile(int x, int y) => Find<GridSystem>().GetCurrentTileState(new Vector2Int(x, y));

    protected static CropInstance CropAt(int x, int y) => Find<GridSystem>().GetItemAt(new Vector2Int(x, y)).GetComponent<CropInstance>();

    protected static Crops Wheat => Find<CropsManager>().crops[0];
}
