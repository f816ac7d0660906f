using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and the singletons are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the Player's scenes with saves in a new temporary folder, and reads the screen.
/// </summary>
public abstract class PlayerTest : IDisposable
{
    protected PlayerTest()
    {
        Engine.Quit();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "player-tests", Guid.NewGuid().ToString());
        MainSettings.Instance.favouriteIsOn = false;
    }

    public void Dispose()
    {
        Host.Quit();
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
    }

    /// <summary>Starts the Player anew, as after quitting it.</summary>
    protected static void Start(string scene, string lessonID = "L1", string bundlePath = "Lesson1/lesson1")
    {
        Host.Quit();
        Host.Start(scene, lessonID, bundlePath);
    }

    protected static string Run(params string[] commands) => string.Join("\n", commands.Select(Host.Run).Where(o => o != ""));

    protected static GameObject Find(string path) => Host.Find(path) ?? throw new ArgumentException("no object " + path);

    protected static string TextOf(string path) => Find(path).GetComponent<Text>().text;

    protected static bool Active(string path) => Find(path).activeInHierarchy;

    protected static bool On(string path) => Find(path).GetComponent<Selectable>().interactable;

    protected static string SpriteOf(string path) => Find(path).GetComponent<Image>().sprite?.name;

    protected static T The<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>The clip that the object's AudioSource plays, or null.</summary>
    protected static string Playing(string path)
    {
        AudioSource source = Find(path).GetComponent<AudioSource>();
        return source.isPlaying ? source.clip.name : null;
    }
}
