using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the start does: fresh PlayerPrefs file, the real scene, one frame.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Console = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        Engine.Log = Console;
        UnityEngine.Random.InitState(1);
    }

    protected void Launch(params string[] flags)
    {
        Program.Start(flags);
    }

    /// <summary>Same PlayerPrefs file; unloading clears Engine.Errors, so they are checked first.</summary>
    protected void Restart(params string[] flags)
    {
        Assert.Empty(Engine.Errors);
        Engine.Unload();
        Launch(flags);
    }

    protected string Run(string command) { return Program.Execute(command); }

    protected static T Get<T>(string name) { return Program.Find(name).GetComponent<T>(); }

    protected static string Text(string name) { return Get<UILabel>(name).text; }

    protected static bool Shown(string name) { return Program.Find(name).activeInHierarchy; }

    protected int Logged(string text) { return Regex.Matches(Console.ToString(), Regex.Escape(text)).Count; }

    /// <summary>Closes the launch dialog and starts a game from the menu.</summary>
    protected void Play()
    {
        Run(Shown("OkButton") ? "click OkButton" : "click NoButton");
        Run("click ContinueButton");
    }

    protected static string Music { get { return AudioManager._this.music.clip.name; } }
    protected static Transform Ship { get { return Player._this.ThisTransform; } }
    protected static Destructible Life { get { return Player._this.GetComponent<Destructible>(); } }
    protected static GameManager Game { get { return Singleton<GameManager>.Instance; } }
    protected static ScoreManager.OneGameScore Score { get { return Singleton<ScoreManager>.Instance.GetCurrentGameScore(); } }
    protected static bool Shaking { get { return (bool)typeof(CameraManager).GetField("isShaking", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Singleton<CameraManager>.Instance); } }
    protected static PoolManagerBase Pool { get { return Get<PoolManagerBase>("AsteroidPool"); } }

    /// <summary>Runs frames until the condition holds (at most that long).</summary>
    protected static bool Until(Func<bool> done, float seconds = 1)
    {
        for (int i = 0; i < seconds / Engine.Step && !done(); i++) Engine.Frame();
        return done();
    }

    /// <summary>A still asteroid from the pool, that far ahead of the guns.</summary>
    protected static GameObject Rock(float ahead)
    {
        GameObject rock = Pool.pop(0);
        Transform guns = Player._this.transform;
        rock.transform.position = guns.position + guns.forward * ahead;
        rock.GetComponent<Rigidbody>().velocity = Vector3.zero;
        rock.GetComponent<AsteroidsMoveStreight>().mVelocity = Vector3.zero;
        return rock;
    }

    /// <summary>After the start's camera transition, gazes at the target and checks the ship turns to it.</summary>
    protected void GazeTurnsTheShipToTheTarget()
    {
        Run("wait 3");
        Transform target = Game.planeteToReach.transform;
        Run("gaze " + target.name);
        Run("wait 4");
        Assert.True(Vector3.Angle(Ship.forward, target.position - Ship.position) < 5);
    }

    /// <summary>Puts the ship into the target planet and lets the physics see it.</summary>
    protected static void Land()
    {
        Ship.position = Game.planeteToReach.transform.position;
        Engine.RunFrames(2);
    }

    /// <summary>Adds n landed phases to the current game.</summary>
    protected static void Landed(int n)
    {
        for (int i = 0; i < n; i++) Score.mHistorique.Add(new ScoreManager.OnePhaseScore { landed = true });
    }

    public void Dispose()
    {
        Engine.Unload();
        File.Delete(PlayerPrefs.path);
    }
}
