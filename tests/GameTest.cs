using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh save folder, a clean engine and the host's scene builders, so each test
/// runs the game's classes as the program joins them.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    private readonly TextWriter output = Console.Out;

    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Directory.CreateDirectory(dataDir);
        Environment.SetEnvironmentVariable("GAME_DATA", dataDir);
        Environment.SetEnvironmentVariable("GAME_SERVERS", "news-server.example=news,scores.example=scores");
        Environment.SetEnvironmentVariable("GAME_NEWS", null);
        Engine.Reset();
        Program.Register();
        Core.myData = null;
        Core.playCountAds = 0;
        Localization.setLanguageCode("en");
        UnityEngine.Random.InitState(1);
    }

    /// <summary>Loads the save (a new player's when none) and the garage, and waits out its intro.</summary>
    protected void Garage()
    {
        Core.LoadData();
        Load("Hungar", 8);
    }

    /// <summary>Loads a scene and runs it for _seconds.</summary>
    protected static void Load(string _scene, float _seconds = 1)
    {
        SceneManager.LoadScene(_scene);
        Engine.Run(_seconds);
    }

    /// <summary>Runs host commands, one a line, with a frame after each as the host does.</summary>
    protected static void Run(params string[] _lines)
    {
        foreach (string line in _lines)
        {
            Program.Run(line);
            Engine.Frame();
        }
    }

    /// <summary>The text of the active object of that name that holds a Text.</summary>
    protected static string TextOf(string _name)
    {
        foreach (UnityEngine.UI.Text t in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
        {
            if (t.gameObject.name == _name)
            {
                return t.text;
            }
        }
        return null;
    }

    public void Dispose()
    {
        Console.SetOut(output);
        Engine.Reset();
        Directory.Delete(dataDir, true);
    }
}
