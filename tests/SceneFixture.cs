using System;
using System.IO;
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

    protected string Run(string command) { return Program.Execute(command); }

    protected static T Get<T>(string name) { return Program.Find(name).GetComponent<T>(); }

    protected static string Text(string name) { return Get<UILabel>(name).text; }

    public void Dispose()
    {
        Engine.Unload();
        File.Delete(PlayerPrefs.path);
    }
}
