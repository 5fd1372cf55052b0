/*
 * xUnit makes a new instance for each test, so each test boots the game once in its constructor,
 * then resets the Host and deletes its save folder in Dispose. The helpers reach UI objects by
 * their hierarchy path. Tests in the assembly run one at a time because the Host, input and
 * PlayerPrefs are static state shared by all of them.
 */
using System;
using System.IO;
using Assets.Scripts.Game;
using Assets.Scripts.Game.Cars;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game as the start does, each test with its own PlayerPrefs folder.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A new GUID folder per instance keeps one test's saved progress out of the next.
    /// </summary>
    private readonly string _save = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());

    protected GameManager Game;

    protected GameTest()
    {
        Boot();
    }

    protected PlayerProgressManager Progress { get { return Game.PlayerProgressManager; } }

    protected GameLevelManager Level { get { return Game.GameLevelManager; } }

    protected void Boot()
    {
        // Seeding before every boot makes random choices repeat, including when a test boots again
        // to check what was saved.
        UnityEngine.Random.InitState(7);
        Game = Player.Boot(_save);
    }

    protected static void Click(string path)
    {
        // Fails the test when no active object at the path takes the click, then runs a frame so
        // the click's effects show.
        Assert.True(Player.Touch(path, "OnClick"), "no active " + path);
        Host.Frame();
    }

    protected static void Press(string path, bool pressed)
    {
        Assert.True(Player.Touch(path, "OnPress", pressed), "no active " + path);
    }

    protected static string Label(string path)
    {
        return Player.Find(path).GetComponent<UILabel>().text;
    }

    protected static bool IsActive(string path)
    {
        return Player.Find(path, true).activeInHierarchy;
    }

    protected bool IsOpen(string viewName)
    {
        return Game.DisplayManager.GetView(viewName) != null;
    }

    /// <summary>Garage, race select, Start race with the shown car on the selected race; the rivals are stopped.</summary>
    protected void StartRace(bool rivalsDrive = false)
    {
        Click("SingleGameButton");
        Click("SelectTrackButton");
        Click("StartRaceButton");
        Host.Frame();
        // Rivals are disabled unless asked for, so only the player's car moves.
        foreach (var car in Level.Cars)
            car.enabled = rivalsDrive || car == Level.PlayerCar;
    }

    protected EnemyAi Rival(int index)
    {
        return (EnemyAi)Level.Cars.FindAll(c => c != Level.PlayerCar)[index];
    }

    public void Dispose()
    {
        // The advertisement state is set back to initialized, ready and finished for the next
        // test.
        Advertisement.isInitialized = true;
        Advertisement.Ready = true;
        Advertisement.Result = ShowResult.Finished;
        Host.Reset(_save);
        Directory.Delete(_save, true);
    }
}
