using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine and its own saved progress, and reads the game's log.</summary>
public abstract class GameTest : IDisposable
{
    static readonly TextWriter Standard = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.GetTempFileName();
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(Standard);
        File.Delete(PlayerPrefs.FilePath);
    }

    protected string Log => log.ToString();

    protected static GameObject[] Enemies => GameObject.FindGameObjectsWithTag("Enemy");

    protected static GameObject[] Pirates => GameObject.FindGameObjectsWithTag("Pirates");

    /// <summary>Saves this progress, then starts the game at the main menu.</summary>
    protected static void Start(params (string key, int value)[] saved)
    {
        foreach ((string key, int value) in saved)
        {
            PlayerPrefs.SetInt(key, value);
        }
        Scenes.Start();
    }

    /// <summary>Starts with the tutorial done and this progress saved, and opens a level from the map.</summary>
    protected static void PlayLevel(int level, params (string key, int value)[] saved)
    {
        Start(saved.Append(("FirtsPlay", 1)).ToArray());
        Run("click ButtonPlay", "wait 1.5", $"click ButtonLevel{level}");
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Run(command);
        }
    }

    protected static GameObject Find(string name) => Engine.Objects.FirstOrDefault(live => live.name == name && live.activeInHierarchy);

    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>Drags the icon onto the lane of that enemy, at x, and drops it.</summary>
    protected static void PlaceInLaneOf(GameObject enemy, string icon, float x)
    {
        Run(FormattableString.Invariant($"drag {icon} {x} {enemy.transform.position.y}"), "drop");
    }
}
