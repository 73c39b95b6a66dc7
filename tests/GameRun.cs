using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using GoogleMobileAds.Api;
using GooglePlayGames;
using PlayFab;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game through the host, as the start command runs it: a fresh data folder and
/// fresh stand-ins, the host's scenes and frames, and its standard output captured.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly Host Host = new Host();
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;
    private int read;

    /// <param name="prepare">Runs before the start, with PlayerPrefs reading the new data folder.</param>
    public GameRun(Action prepare = null, string platform = "Android", string language = "English", string webBase = "http://127.0.0.1:9")
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Environment.SetEnvironmentVariable("GAME_PLATFORM", platform);
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", language);
        Environment.SetEnvironmentVariable("GAME_WEB_BASE", webBase);
        Environment.SetEnvironmentVariable("GAME_SEED", "7");
        FB.Reset();
        PlayFabClientAPI.Reset();
        PlayGamesPlatform.Reset();
        TestStore.Reset();
        MobileAds.NoFill = false;
        RewardBasedVideoAd.ClosesEarly = false;
        GameScene.NewGame = false;
        GameScene.FromResume = false;
        Engine.Reset();
        prepare?.Invoke();
        Console.SetOut(output);
        Host.Start();
    }

    /// <summary>Runs host commands; returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        foreach (var command in commands)
        {
            Host.Execute(command);
        }
        var all = output.ToString();
        var printed = all.Substring(read);
        read = all.Length;
        return printed;
    }

    /// <summary>The first active component of that type.</summary>
    public T Find<T>() where T : Component
    {
        return Engine.AllObjects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    /// <summary>The active object at that path (names from the root, joined by /), or null.</summary>
    public GameObject At(string path)
    {
        return Engine.AllObjects.FirstOrDefault(go => go.activeInHierarchy && Host.Path(go) == path);
    }

    public bool Shown(string path)
    {
        return At(path) != null;
    }

    public string Text(string path)
    {
        return At(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// Plays the running stage as a player would: every frame it taps the nearest running egg that
    /// is not of the kind to avoid, until the stage ends or the time runs out.
    /// </summary>
    public void Play(string avoid, float seconds)
    {
        for (int i = 0; i < seconds * 30; i++)
        {
            var egg = Engine.AllObjects
                .Select(go => go.GetComponent<EggController>())
                .Where(e => e != null && e.gameObject.activeInHierarchy && e.isRunning() && e.tag != avoid && e.transform.position.z < 40)
                .OrderBy(e => e.transform.position.z)
                .FirstOrDefault();
            if (egg != null)
            {
                Input.Tap(egg.transform.position.x, egg.transform.position.z);
            }
            Engine.Frame(Host.FrameTime);
        }
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(DataDir, true);
    }
}
