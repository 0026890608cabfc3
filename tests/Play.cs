using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A start of the player with a save folder of its own; what it prints is kept, and a script that
/// threw during the test fails it.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();
    protected readonly string save = Directory.CreateTempSubdirectory("tehata").FullName;
    protected GameController gc;

    protected Play()
    {
        Console.SetOut(output);
        SceneRunner.Reset();
        Application.persistentDataPath = save;
        UnityEngine.Random.InitState(7);
    }

    protected void Start()
    {
        Program.Start();
        gc = GameObject.Find("GMC").GetComponent<GameController>();
    }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands) Program.Do(c);
    }

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        string s = output.ToString();
        output.GetStringBuilder().Clear();
        return s;
    }

    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static AudioSource Source(int kbn) => GameObject.Find("SndCtrl").GetComponent<procSound>().Ads[kbn];

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(save, true);
        Assert.Empty(SceneRunner.errors.Select(e => e.ToString()));
    }
}
