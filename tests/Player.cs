using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the player as a user would, on preferences of its own, after what an earlier test left
/// behind is gone, as in a new process.
/// </summary>
public abstract class Player
{
    readonly StringWriter screen = new StringWriter();

    protected Player()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid());
        NewProcess();
        Console.SetOut(screen);
    }

    /// <summary>
    /// Leaves nothing of the run before, but what it saved.
    /// </summary>
    protected static void NewProcess()
    {
        PlayerPrefs.path = PlayerPrefs.path;
        foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Object.Destroy(go);
        }
        Time.timeScale = 1;
        ItemController.MoveVelocity = 1.8f;
        ItemSpawner.SpawnVelocity = 4f;
    }

    /// <summary>
    /// What the player printed for the start.
    /// </summary>
    protected string Start(params string[] args) => Printed(() => Program.Start(args));

    /// <summary>
    /// What the player printed for the command.
    /// </summary>
    protected string Run(string command) => Printed(() => Program.Command(command));

    protected string Printed(Action action)
    {
        screen.GetStringBuilder().Clear();
        action();
        return screen.ToString();
    }

    protected static GameObject Find(string name) => Program.Find(name);
}
