using System;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Base of the tests that play through Play's Host as a player would: a fresh Host, PlayerPrefs in a
/// temp file and Application.dataPath in a temp folder, the engine reset afterwards.
/// </summary>
public abstract class PlayTest : IDisposable
{
    protected readonly Host host;
    protected readonly string dir;

    protected PlayTest()
    {
        dir = Path.Combine(Path.GetTempPath(), "play-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(dir, "prefs"));
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", dir);
        host = new Host();
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(dir, true);
    }

    /// <summary>Runs the commands; returns all they printed.</summary>
    protected string Do(params string[] commands) { return string.Concat(commands.Select(host.Run)); }

    /// <summary>What a direct call prints (for game calls no Stage00 tap reaches).</summary>
    protected static string Printed(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        try { action(); } finally { Console.SetOut(old); }
        return sw.ToString();
    }

    protected string Look() { return host.Run("look"); }

    protected GameManager Game { get { return host.Game; } }

    protected string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>Stage00 up to room 3 (the bars show after that first move).</summary>
    protected void Stage00Room3()
    {
        host.Load("Stage00");
        Do("wait 5", "tap Sc02_Move", "wait 2");
        Assert.Contains("room 3 Sc03", Look());
    }
}
