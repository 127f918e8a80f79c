using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A player's session through the example's scenes and host commands, from empty PlayerPrefs.</summary>
public abstract class Session
{
    protected Session()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadSceneAsync(scene);
        SceneManager.Run();
    }

    protected static void Play(params string[] commands)
    {
        foreach (string command in commands) Host.Execute(command);
    }

    protected static GameObject Find(string name) => Host.Find(name);

    protected static bool Shown(string name) => SceneManager.Objects.Any(go => go.name == name && go.activeInHierarchy);

    protected static string Label(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

    /// <summary>Runs frames until done, for at most a minute of game time.</summary>
    protected static void RunUntil(Func<bool> done)
    {
        for (int frame = 0; frame < 3000 && !done(); frame++) SceneManager.Run();
    }

    /// <summary>What the commands print.</summary>
    protected static string Printed(params string[] commands)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        Play(commands);
        Console.SetOut(console);
        return printed.ToString();
    }

    /// <summary>Enters GamePlay at a 1-based level, as level selection stores it.</summary>
    protected static void StartLevel(int level)
    {
        PlayerPrefs.SetInt("Level", level);
        Load("GamePlay");
    }
}
