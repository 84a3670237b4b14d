using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the host's scene into a fresh engine, with empty PlayerPrefs in a new temporary folder, and keeps the
/// game's log. A script exception fails the test.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly string m_data = Path.Combine(Path.GetTempPath(), "shake-test-" + Guid.NewGuid().ToString("N"));
    readonly TextWriter m_out = Console.Out;
    readonly TextWriter m_error = Console.Error;
    readonly StringWriter m_log = new StringWriter();
    readonly StringWriter m_errors = new StringWriter();

    protected Host host;

    protected SceneTest()
    {
        Console.SetOut(m_log);
        Console.SetError(m_errors);
        Load();
    }

    protected GameScene game { get { return host.Game; } }
    protected Shakeable can { get { return host.Game.shaker; } }
    protected string Log { get { return m_log.ToString(); } }

    /// <summary>Loads the scene again on the same saved game, as a restart does.</summary>
    protected void Load()
    {
        host = Host.Load(m_data);
    }

    protected void Press(string target, string method, params string[] args)
    {
        host.Press(target, method, args);
    }

    protected static T Get<T>(string name = null) where T : Component
    {
        return EngineLoop.Objects.Where(go => name == null || go.name == name).Select(go => go.GetComponent<T>()).First(c => c != null);
    }

    protected static GameObject Find(string name)
    {
        return EngineLoop.Objects.First(go => go.name == name);
    }

    /// <summary>Steps frames until the condition holds, for a minute of game time at most.</summary>
    protected void WaitUntil(Func<bool> condition)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < 1800, "still waiting after a minute");
            host.Wait(Host.Frame);
        }
    }

    protected int Count(string logged)
    {
        return Log.Split(logged).Length - 1;
    }

    /// <summary>Starts a round and waits out the countdown.</summary>
    protected void StartRound()
    {
        Press("GameScene", "StartGame");
        host.Wait(4);
    }

    public void Dispose()
    {
        Console.SetOut(m_out);
        Console.SetError(m_error);
        Directory.Delete(m_data, true);
        Assert.Equal("", m_errors.ToString());
    }
}
