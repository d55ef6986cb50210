using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the start's own scenes and commands on a data folder of the test's own.</summary>
static class Play
{
    public static string Data;

    public static string Boot(string data = null)
    {
        Data = data ?? Path.Combine(Path.GetTempPath(), "balltests", Guid.NewGuid().ToString());
        return Capture(() => Program.Boot(Data));
    }

    /// <summary>Runs the commands and returns what the game printed; a script that throws fails the test.</summary>
    public static string Run(params string[] commands)
    {
        string printed = Capture(() => Array.ForEach(commands, Program.Run));
        Assert.DoesNotContain("Exception", printed);
        return printed;
    }

    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>A new start with levels up to this one open, played from the cover to the level.</summary>
    public static string Level(int level)
    {
        Boot();
        PlayerPrefs.SetInt("levelid", level);
        return Run("wait 4.6", "click ChangeScene", "click Level" + level, "wait 0.5");
    }

    public static string Shoot()
    {
        return Run("press 360 640", "drag 360 900", "release");
    }

    /// <summary>Hits every marked block of an even level.</summary>
    public static string ClearB()
    {
        return Run("hit Block", "hit Ice", "hit Ice", "hit Mover", "hit Spinner", "hit Swinger", "enter WireWhite", "wait 2.5");
    }

    public static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static Transform Level()
    {
        return GameObject.Find("LevelManager").GetComponent<LevelManager>().CurrentLevel.transform;
    }
}
