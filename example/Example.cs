// The start: does Unity's part and no more. Builds the scenes of blank placeholders as the editor
// would, runs frames, drives the cars as physics would and presses a player's buttons.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Seconds per simulated frame: Run moves the cars by it and passes it to Host.Frame.
    /// </summary>
    public const float FrameTime = 0.05f;

    // The racers' speeds, the player's first.
    public static float[] Speeds = { 12f, 10f, 9f };
    /// <summary>
    /// The current scene's screens, in the order Build adds them; each scene replaces the array,
    /// and ActiveScreens reads it.
    /// </summary>
    public static BaseScreen[] Screens;
    /// <summary>
    /// Rebuilt by each race scene with one entry per speed, so Racers[i] pairs with Speeds[i]; the
    /// player is index 0.
    /// </summary>
    public static PlayerData[] Racers;

    /// <summary>
    /// Its prefabs sit outside every scene, so Application.LoadLevel never drops them; Load
    /// registers the asset again before each scene.
    /// </summary>
    private static readonly VehicleSelectData _vehicles = new VehicleSelectData
    {
        Vehicles = new[] { "Buggy", "Truck", "Van" }.Select(name => new VehicleSelectData.Vehicle { Prefab = Host.Prefab(name) }).ToArray()
    };
    private static readonly List<GameObject> _built = new();

    /// <summary>
    /// Plays one race from the menu: each Step runs a frame and logs the shown screens, and the
    /// loop runs frames until the race flag clears.
    /// </summary>
    public static void Main()
    {
        Load("Menu");
        Step("Menu");
        Object.FindObjectOfType<MenuManager>().ShowLoadingScreen();
        Step("Race");
        InGameManager race = Object.FindObjectOfType<InGameManager>();
        race.StartRace();
        Step("Go");
        // lap is the player's lap as last logged, so a line is written only when it changes.
        for (int lap = 0; Globals.raceIsOn; )
        {
            Run(1);
            if (Racers[0].lap != lap)
            {
                lap = Racers[0].lap;
                // formatTime writes minutes, seconds and hundredths, so 83.456 s reads 01:23:45.
                Debug.Log((Racers[0].playerFinished ? "Finished" : "Lap " + lap) + " at " + MathExt.formatTime(Racers[0].raceTime)
                    + ", best lap " + MathExt.formatTime(Racers[0].bestLap));
            }
        }
        Step("Result");
        race.NextTrack();
        Step("Next track");
    }

    // Starts the game at the scene, with no race on.
    public static void Load(string scene)
    {
        Globals.raceIsOn = false;
        // Set before LoadLevel, which calls Host.LoadScene to build the scene; the asset is set
        // again each time because a test removes it.
        Host.LoadScene = Build;
        Host.Assets["Vehicles"] = _vehicles;
        Application.LoadLevel(scene);
    }

    public static void Run(int frames)
    {
        for (; frames > 0; frames--)
        {
            // No car moves while no race is on, and inactive cars, such as one RaceData has
            // eliminated, are skipped.
            for (int i = 0; Globals.raceIsOn && i < Racers.Length; i++)
            {
                Transform car = Racers[i].transform;
                if (car.gameObject.activeInHierarchy)
                {
                    Vector3 ahead = Racers[i].CurrentWaypoint.position - car.position;
                    // A frame covers Speeds[i] × FrameTime × timeScale: the player moves 12 × 0.05
                    // = 0.6 units, and cars do not move while paused at timeScale 0.
                    car.position += ahead.normalized * (Speeds[i] * FrameTime * Time.timeScale);
                    // Atan2Deg wraps its result into 0 to 360 degrees, so a heading with slightly
                    // negative x comes out near 359, as MathExtTests checks.
                    car.eulerAngles = new Vector3(0f, MathExt.Atan2Deg(ahead.x, ahead.z), 0f);
                }
            }
            // Cars move before the frame's Start, Update and LateUpdate, so those calls see this
            // frame's positions.
            Host.Frame(FrameTime);
        }
    }

    public static string ActiveScreens() => string.Join(", ", Screens.Where(screen => screen.IsActive).Select(screen => screen.name));

    private static void Step(string moment)
    {
        Run(1);
        Debug.Log(moment + ": " + ActiveScreens());
    }

    /// <summary>
    /// Writes a field by name, private ones included; an unknown name makes GetField return null,
    /// and the call throws.
    /// </summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    private static void Build(string scene)
    {
        _built.Clear();
        if (scene == "Menu")
        {
            GameObject song = Host.Prefab("Song");
            song.AddComponent<AudioSource>().volume = 0.5f;
            Screens = new BaseScreen[] { Add<StartScreen>(Make("Start")), Add<VehicleSelectScreen>(Make("VehicleSelect")),
                Add<LevelSelectScreen>(Make("LevelSelect")), Add<LoadingScreen>(Make("Loading")) };
            Add<MenuManager>(Make("MenuManager"), "_startScreen", Screens[0], "_vehicleSelectScreen", Screens[1],
                "_levelSelectScreen", Screens[2], "_loadingScreen", Screens[3], "_songPrefab", song);
            Add<AdmobAdListener>(Make("AdListener"));
        }
        else
        {
            BuildRace(int.Parse(scene.Substring("Level".Length)));
        }
        // Switched on only after every field is set; screens stay off until their manager shows
        // them.
        _built.Where(go => go.GetComponent<BaseScreen>() == null).ToList().ForEach(go => go.SetActive(true));
    }

    // A ring of waypoints, one more each level; the cars wait behind waypoint 0, the player last.
    private static void BuildRace(int level)
    {
        GameObject master = Make("WaypointMaster");
        master.tag = "WaypointMaster";
        // Five waypoints plus one per level, so level 1 gives 6, spaced evenly on a circle of
        // radius 40.
        Transform[] waypoints = new Transform[5 + level];
        for (int i = 0; i < waypoints.Length; i++)
        {
            float angle = 360f * i / waypoints.Length;
            waypoints[i] = Add<Waypoint>(Make("Waypoint" + i, master.transform), "nextDir", 1f).transform;
            waypoints[i].position = Quaternion.Euler(0f, angle, 0f) * new Vector3(0f, 0f, 40f);
            // Facing the waypoint before it, so that a car that passes it is behind its plane.
            waypoints[i].eulerAngles = new Vector3(0f, angle - 180f / waypoints.Length - 90f, 0f);
        }
        Debug.Log("Level " + level + ": " + waypoints.Length + " waypoints, " + Globals.numberOfLaps + " laps");
        Make("DummyHelper");

        Racers = new PlayerData[Speeds.Length];
        for (int i = 0; i < Racers.Length; i++)
        {
            GameObject car = Make(i == 0 ? "Player" : "Racer" + i);
            // The offset is 2 + 2 × (3 − i) along waypoint 0's facing: 8 units for the player, and
            // 6 and 4 for the others.
            car.transform.position = waypoints[0].position + waypoints[0].rotation * new Vector3(0f, 0f, 2f + 2f * (Racers.Length - i));
            Racers[i] = Add<PlayerData>(car);
            Add<MCar>(car, "is_player", i == 0);
        }
        GameObject visuals = Make("Visuals", Racers[0].transform);
        Make("Buggy", visuals.transform);
        Make("Truck", visuals.transform);
        Add<CarVisuals>(Racers[0].gameObject, "_visualsContainer", visuals.transform);
        Add<RaceData>(master, "waypoints", waypoints, "_racers", Racers);

        GameObject camera = Make("Camera");
        camera.transform.position = new Vector3(0f, 100f, 0f);
        // The camera waits at height 100 until SetSceneCamera picks view 0, which is 8 behind and
        // 3 above the car.
        Add<CameraFollowAlt>(camera, "_target", Racers[0].transform, "_views", new[] { new Vector3(0f, 3f, -8f), new Vector3(0f, 1f, 0.5f) });

        GameObject inGame = Make("InGame");
        Screens = new BaseScreen[] { Add<ReadyScreen>(Make("Ready")), Add<InGameScreen>(inGame, "_player", Racers[0], "_musicText", inGame.AddComponent<Text>()),
            Add<RaceWonScreen>(Make("RaceWon")), Add<RaceLostScreen>(Make("RaceLost")), Add<LoadingScreen>(Make("Loading")) };
        Add<InGameManager>(Make("InGameManager"), "_readyScreen", Screens[0], "_inGameScreen", Screens[1],
            "_raceWonScreen", Screens[2], "_raceLostScreen", Screens[3], "_loadingScreen", Screens[4]);
    }

    // Switched off until the fields are set, so that Awake comes after them as in Unity.
    private static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        // Parented while still inactive, so the Refresh that parenting triggers wakes nothing.
        go.transform.parent = parent;
        _built.Add(go);
        return go;
    }

    /// <summary>
    /// fields alternates names and values, so Add&lt;MCar&gt;(car, "is_player", true) sets
    /// is_player before the object is switched on.
    /// </summary>
    private static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            Set(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }
}
