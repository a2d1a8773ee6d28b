/*
 * Base class for the game's xUnit tests. The constructor sets the UI culture to invariant, points
 * Application.persistentDataPath at a new temporary folder and calls Restart, which sets shared
 * static state back before Commands.Start launches the game. Tests then drive it through Do, which
 * hands text commands to Commands.Run one at a time, and read state through the lookup helpers.
 * Dispose asserts that no script exception was reported, resets the engine and deletes the folder.
 * The assembly attribute stops tests from running in parallel because the engine, settings and
 * controller are static and shared.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the start program does, from a fresh data folder and fresh
/// settings, drives it with the same commands, and ends with no script exception reported.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A new GUID for each test keeps its save file and prefs.txt apart from other tests.
    /// PlayerPrefs reloads whenever the file path changes, so no setting carries over from an
    /// earlier test.
    /// </summary>
    protected readonly string data = Path.Combine(Path.GetTempPath(), "ball-maze-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        // Under the invariant culture, Application.systemLanguage climbs no parents and fails to
        // parse its English name, so it reads as Unknown on every machine.
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        Application.persistentDataPath = data;
        Restart();
    }

    /// <summary>Quits and starts the program again on the same data folder.</summary>
    protected static void Restart()
    {
        // These statics are set by hand so that a restart starts as a fresh launch would, with no
        // drag or scroll momentum left from before.
        Engine.Reset();
        GameController.gameController = null;
        GameController.isFirstPlay = true;
        InterstitialAd.testFill = false;
        LevelScroll.velocity = BallScroll.velocity = 0;
        LevelScroll.dragging = BallScroll.dragging = false;
        Commands.Start();
    }

    public void Dispose()
    {
        // Any reported script exception fails the test here, before the engine is reset and the
        // folder is deleted.
        Assert.Empty(Engine.exceptions);
        Engine.Reset();
        Directory.Delete(data, true);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    protected static GameController Game { get { return GameController.gameController; } }
    protected static LevelSaveData Saved(int level) { return Game.gamedata.levelSvs[level]; }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static bool Shown(string name) { return Find(name) != null; }
    protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
    protected static LevelController Lc { get { return Find("LevelController").GetComponent<LevelController>(); } }
    protected static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
    protected bool SaveFileExists { get { return File.Exists(Path.Combine(data, "GameData.dat")); } }

    /// <summary>
    /// Reads a public or private instance field by reflection, for ad objects that the game keeps
    /// only in fields. A wrong name makes GetField return null, and the call then throws.
    /// </summary>
    protected static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    protected static void OpenLevelList() { Do("click Play", "wait 2"); }

    protected static void PlayTimed()
    {
        OpenLevelList();
        Do("click PlayLevel", "click PlayTimed", "wait 0.5");
    }

    /// <summary>
    /// Simulates the spawned ball touching the finish line, which ends the level.
    /// </summary>
    protected static void Finish() { Do("touch \"Ball(Clone)\" \"Finish Line\""); }
}
