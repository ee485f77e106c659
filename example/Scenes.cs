// The start's scenes: each is built in code as its scene file would hold it, with the names, tags,
// fields and prefabs that the scripts look up.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    /// <summary>
    /// A scene's index here becomes Application.loadedLevel, so Town is 2; slot 0 is unused, so an
    /// empty name is rejected too.
    /// </summary>
    static readonly string[] buildOrder = { "", "Menu", "Town", "Traffic" };

    public static string Current { get; private set; }

    /// <summary>
    /// An unknown name (index -1) or the empty slot (0) throws before Unload, so the open scene
    /// stays.
    /// </summary>
    public static void Build(string name)
    {
        int index = Array.IndexOf(buildOrder, name);
        if (index < 1) throw new ArgumentException("No scene named " + name);
        Engine.Unload();
        // Current matches loadedLevelName, so Program.Follow sees no pending load after a build.
        Application.loadedLevelName = Current = name;
        Application.loadedLevel = index;
        // Town and Traffic share Level; Traffic only adds a Car.
        if (name == "Menu") Menu(); else Level(name == "Traffic");
    }

    /// <summary>
    /// The new object is active and in Engine.objects at once, so each AddComponent on it runs
    /// Awake immediately. Position is set after the parent, so x, y, z are relative to it.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// A root object whose BoxCollider has the given size.
    /// </summary>
    static GameObject Box(string name, float x, float y, float z, float width, float height, float depth, string tag = "Untagged")
    {
        var g = Make(name, x, y, z, null, tag);
        g.AddComponent<BoxCollider>().size = new Vector3(width, height, depth);
        return g;
    }

    static void Menu()
    {
        Make("EventSystem").AddComponent<EventSystem>();
        var board = Make("LevelsBoard");
        // Attach points sit at x -3, 0 and 3 under the board, and exist before LevelsBoard is
        // added and woken.
        for (int i = 1; i <= 3; i++) Make("LevelAttachPoint" + i, (i - 2) * 3, 0, 0, board.transform);
        board.AddComponent<LevelsBoard>();
        var shields = Make("ShieldsBoard", 20, 0, 0);
        var camera = Make("Main Camera", 0, 1, -10, null, "MainCamera");
        camera.AddComponent<Camera>();
        // Fields are set after AddComponent, so ControlRoom's Awake sees them unset; its Start, on
        // the first Engine.Step, sees them filled.
        var room = camera.AddComponent<ControlRoom>();
        room.levelsBoard = board.transform;
        room.shieldsBoard = shields.transform;
        room.nextBtn = Make("NextButton").AddComponent<Button>();
        room.previousBtn = Make("PreviousButton").AddComponent<Button>();
        foreach (var button in new[] { "SinglePlayerButton", "LocalCoopButton", "Day", "Night", "Traffic", "Quit" })
            Make(button).AddComponent<LoadLevel>();
        var coop = Make("LocalCoopPanel").AddComponent<LocalCoopButtonEnable>();
        coop.waiting = Make("Waiting", 0, 0, 0, coop.transform);
        coop.normal = Make("Normal", 0, 0, 0, coop.transform);
    }

    static void Level(bool traffic)
    {
        RenderSettings.ambientIntensity = 1;
        Box("Ground", 0, -0.5f, 0, 1000, 1, 1000);
        Box("Building", 40, 10, 60, 10, 20, 10);
        Box("Powerpole", -40, 6, 60, 1, 12, 1, "Powerpole");
        var separator = Make("separator");
        var mouseGraphics = Make("MouseGraphics");
        var gamepadGraphics = Make("GamepadGraphics");
        // Index 0 stays empty so players[i] and targets[i] match the names Player i and Target i.
        var players = new GameObject[3];
        var targets = new GameObject[3];
        for (int i = 1; i <= 2; i++)
        {
            // Player 1 gets x -5 and player 2 x 5; each starts 12 up, with its target 30 ahead.
            float x = i * 10 - 15;
            Make("SpawnPoint" + i, x, 12, 0);
            Make("PooAttachPoint" + i);
            targets[i] = Make("Target" + i, x, 0.3f, 30);
            targets[i].AddComponent<ParticleSystem>();
            var player = players[i] = Make("Player " + i, x, 12, 0);
            // Players go on layer 8, outside the mask of 1 set below, which covers layer 0 only.
            player.layer = 8;
            player.AddComponent<Rigidbody>();
            player.AddComponent<BoxCollider>();
            var moveTo = player.AddComponent<MoveTo>();
            moveTo.target = targets[i].transform;
            moveTo.pigeon = Make("pigeon", 0, 0, 0, player.transform);
            moveTo.pigeonRocket = Make("pigeonRocket", 0, 0, 0, player.transform);
            moveTo.pigeonRocket.SetActive(false);
            moveTo.rotationSpeed = 0.5f;
            // A loaded asset of another type becomes null through as.
            moveTo.crashEffect = Resources.Load("Prefabs/CrashEffect") as GameObject;
            moveTo.zapEffect = Resources.Load("Prefabs/ZapEffect") as GameObject;
            moveTo.crashAudioClips = new[] { Resources.Load("Sounds/Crash") as AudioClip };
            // Each player has its own camera tagged MainCamera, 2 up and 6 behind, pitched down 20
            // degrees.
            var camera = Make("Camera", 0, 2, -6, player.transform, "MainCamera");
            camera.transform.localEulerAngles = new Vector3(20, 0, 0);
            camera.AddComponent<Camera>();
            camera.AddComponent<Animator>();
            camera.AddComponent<NoiseAndGrain>().enabled = false;
            camera.AddComponent<ColorCorrectionCurves>().enabled = false;
            camera.AddComponent<NearObjectAlarm>().fadeColor = new Color(1, 0, 0);
            var mover = camera.AddComponent<TargetMover>();
            mover.moveTo = moveTo;
            mover.target = targets[i];
            mover.separator = separator;
            mover.mouseGraphics = mouseGraphics;
            mover.gamepadGraphics = gamepadGraphics;
            mover.pooPrefab = Resources.Load("Prefabs/Poo") as GameObject;
            mover.mask.value = 1;
        }
        // Managers are tagged with their own names for the scripts' tag lookups.
        Make("ObjectivesManager", tag: "ObjectivesManager").AddComponent<ObjectivesManager>();
        Make("GameTimer", tag: "GameTimer").AddComponent<GameTimer>();
        foreach (var tag in new[] { "UnluckyGuy", "UnluckyGuyUmbrella" })
            Make(tag, tag: tag).AddComponent<Animator>();
        Make("Umbrella", tag: "Umbrella");
        Make("Rocket", tag: "Rocket");
        Make("RocketLauncherManager", tag: "RocketLauncherManager").AddComponent<RocketLauncherManager>();
        Make("FireballManager", tag: "FireballManager").AddComponent<FireballMananger>();
        Make("PeopleGenerator", tag: "PeopleGenerator").AddComponent<PeopleGenerator>();
        Make("Directional light", 0, 30, 0).transform.localEulerAngles = new Vector3(50, 330, 0);
        Make("NightVisionManager").AddComponent<NightVisionManager>().nightVisionLight = Resources.Load("Prefabs/NightLight") as GameObject;
        var score = Make("ScoreText");
        score.AddComponent<Text>();
        score.AddComponent<Shadow>();
        Make("PauseButton").AddComponent<Button>();
        // The Car exists only in Traffic, 50 ahead on z.
        if (traffic) Make("Car", 0, 0, 50).AddComponent<Car>();
        var levelManager = Make("LevelManager");
        // The object stays inactive while LevelManager is added, so Awake waits until the players
        // and targets are set; SetActive(true) then wakes it.
        levelManager.SetActive(false);
        var manager = levelManager.AddComponent<LevelManager>();
        manager.player1 = players[1];
        manager.player2 = players[2];
        manager.target1 = targets[1];
        manager.target2 = targets[2];
        levelManager.SetActive(true);
    }
}
