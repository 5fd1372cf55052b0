// The Unity player's part, on the engine stand-in: builds what the game's scenes hold (the scenes
// themselves are not written), boots the first scene and touches objects as NGUI would.
using System;
using System.Linq;
using System.Text;
using Assets.Scripts.Game;
using Assets.Scripts.Game.Cars;
using Assets.Scripts.Game.Garage;
using Assets.Scripts.Game.Garage.Items;
using EVP;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Player
{
    public static readonly string[] RaceScenes = { "RaceSceneParking", "RaceSceneAirport", "RaceSceneCityRoof", "RaceScenePlatform" };

    /// <summary>Resets the engine, registers the scenes and runs the first one until the main menu is up.</summary>
    public static GameManager Boot(string saveFolder)
    {
        Host.Reset(saveFolder);
        Host.RegisterScene("Init", 0, BuildFirstScene);
        Host.RegisterScene("MainMenuScene", 1, BuildMainMenuScene);
        for (var i = 0; i < RaceScenes.Length; i++)
            Host.RegisterScene(RaceScenes[i], i + 2, BuildRaceScene);
        Host.Start("Init");
        Host.Run(0.1f);
        return Object.FindObjectOfType<GameManager>();
    }

    private static void BuildFirstScene()
    {
        var loadingScreen = new GameObject("LoadingScreen");
        var uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIRoot>();
        new GameObject("Camera").AddComponent<UICamera>().transform.parent = uiRoot.transform;
        var managers = new GameObject("GameManager");
        managers.AddComponent<SoundManager>().MusicAudioSource = managers.AddComponent<AudioSource>();
        managers.AddComponent<GameManager>().LoadingScreen = loadingScreen;
        foreach (var go in new[] { loadingScreen, uiRoot, managers })
            Object.DontDestroyOnLoad(go);
    }

    private static void BuildMainMenuScene()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0.157f, 1.42f, -8.9f);
        var stand = new GameObject("GarageStand");
        stand.AddComponent<GarageStand>();
        var placer = new GameObject("CarPlacer");
        placer.transform.parent = stand.transform;
        new GameObject("GarageManager").AddComponent<GarageManager>().CarPlacer = placer;
    }

    /// <summary>A 100 x 100 arena: one player spawn point, four enemy spawn points, waypoints and a kill zone beyond its far edge.</summary>
    private static void BuildRaceScene()
    {
        var level = new GameObject("GameLevelManager").AddComponent<GameLevelManager>();
        level.PlayerSpawnPoints.Add(Point("PlayerSpawn", 0, -20, null));
        for (var i = 0; i < 4; i++)
            level.EnemySpawnPoints.Add(Point("EnemySpawn" + i, i % 2 == 0 ? -25 : 25, i < 2 ? 0 : 25, null));
        level.Waypoints = new GameObject("Waypoints");
        for (var i = 0; i < 6; i++)
            Point("Waypoint" + i, (float)Math.Sin(i * Math.PI / 3) * 35, (float)Math.Cos(i * Math.PI / 3) * 35, level.Waypoints);
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        level.CameraController = camera.AddComponent<VehicleCameraController>();
        var killZone = new GameObject("KillZone");
        killZone.transform.position = new Vector3(0, 0, 60);
        var trigger = killZone.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(200, 10, 10);
        killZone.AddComponent<CarRespawnOnCollide>();
    }

    private static GameObject Point(string name, float x, float z, GameObject parent)
    {
        var point = new GameObject(name);
        point.transform.position = new Vector3(x, 0, z);
        if (parent != null)
            point.transform.parent = parent.transform;
        return point;
    }

    /// <summary>The active object of that name, or of a path that ends in it; the newest where several match.</summary>
    public static GameObject Find(string path, bool includeInactive = false)
    {
        return Host.RootObjects.SelectMany(r => r.GetComponentsInChildren<Transform>(includeInactive))
            .LastOrDefault(t => (PathOf(t) + "/").EndsWith("/" + path.Trim('/') + "/"))?.gameObject;
    }

    private static string PathOf(Transform t)
    {
        return t.parent == null ? "/" + t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>What NGUI sends to a touched object: OnClick for a tap, OnPress(true/false) for a press and a release.</summary>
    public static bool Touch(string path, string message, object value = null)
    {
        var go = Find(path);
        if (go == null)
            return false;
        go.SendMessage(message, value);
        return true;
    }

    /// <summary>The screen: each open view under the UI camera and its active labels.</summary>
    public static string Show()
    {
        var screen = new StringBuilder();
        foreach (Transform view in UIRoot.list[0].GetComponentInChildren<UICamera>().transform)
        {
            if (!view.gameObject.activeInHierarchy)
                continue;
            screen.AppendLine("[" + view.name + "]");
            foreach (var label in view.GetComponentsInChildren<UILabel>().Where(l => !string.IsNullOrEmpty(l.text)))
                screen.AppendLine("  " + PathOf(label.transform).Substring(PathOf(view).Length + 1) + ": " + label.text);
        }
        return screen.ToString();
    }
}
