/*
 * Scene tests that each reset shared state with Play.Fresh, build a scene with Play.Load, advance
 * it in 0.02-second frames and check objects found by name. PlayerPrefs, Input and Time are
 * static, so what a test sets before a Load is what that build reads, and it carries into later
 * Loads in the same test. Zero-frame loads and direct Engine.Step calls control when per-frame
 * code first runs and how long a frame lasts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Looks up the object named Camera whose parent is that player's object, so the two players'
    /// cameras are told apart by parent.
    /// </summary>
    static GameObject Camera(int player) { return Play.Find("Camera", Play.Find("Player " + player)); }

    [Fact]
    public void LevelManagerSetsUpPlayersObjectivesAndCharacters()
    {
        Play.Fresh();
        Play.Load("Town");
        Assert.False(Play.Find("Player 2").activeSelf);
        Assert.False(Play.Find("Target2").activeSelf);
        Assert.Equal(3, Play.Find("ObjectivesManager").GetComponent<ObjectivesManager>().numberOfObjectivesToHit);
        Assert.Equal(180, Play.Find("GameTimer").GetComponent<GameTimer>().maxGameTime);
        Assert.True(Play.Find("UnluckyGuy").activeSelf);
        Assert.False(Play.Find("UnluckyGuyUmbrella").activeSelf);
        Assert.True(Play.Find("Umbrella").activeSelf);
        Assert.False(Play.Find("FireballManager").activeSelf);

        // Preferences survive a rebuild, so storing PlayerNum 2 before the second Load is what
        // switches the second player and its marker on.
        PlayerPrefs.SetInt("PlayerNum", 2);
        Play.Load("Town");
        Assert.True(Play.Find("Player 2").activeSelf);
        Assert.True(Play.Find("Target2").activeSelf);
    }

    [Fact]
    public void PlayerTurnsBanksAndFliesTowardItsMarker()
    {
        Play.Fresh();
        Input.joysticks = new[] { "Gamepad 1" };
        // Zero frames, so the marker is placed before the scene's first frame runs.
        Play.Load("Town", 0);
        var player = Play.Find("Player 1").transform;
        Play.Find("Target1").transform.position = new Vector3(15, 0, 30);
        // After 3 frames (0.06 s) the player must already be turning, with a yaw between 1 and 90
        // degrees, and banking, with a local roll between 270 and 359.
        Play.Frames(3);
        Assert.InRange(player.rotation.eulerAngles.y, 1, 90);
        Assert.InRange(player.localEulerAngles.z, 270, 359);
        Play.Frames(60);
        // Only horizontal distance counts: after 63 frames in all (1.26 s) the player must be
        // within 30 of the marker's x and z.
        Assert.True(Vector3.Distance(new Vector3(player.position.x, 0, player.position.z), new Vector3(15, 0, 30)) < 30);
        Assert.Equal(8.5f, player.GetComponent<MoveTo>().speed);
        Assert.False((bool)Camera(1).GetComponent<Animator>().parameters["FlyHigh"]);

        // Near the marker the player aims 1.2 times higher, but never above 23.
        player.position = new Vector3(15, 30, 20);
        Play.Frames(10);
        // From height 30 the player sinks over 10 frames but not below the cap of 23, and the
        // camera's FlyHigh flag turns on.
        Assert.InRange(player.position.y, 23, 29.9f);
        Assert.True((bool)Camera(1).GetComponent<Animator>().parameters["FlyHigh"]);

        Play.Load("Traffic");
        Assert.Equal(16f, Play.Find("Player 1").GetComponent<MoveTo>().speed);
    }

    [Fact]
    public void CrashHidesThePigeonAndRespawnsThreeSecondsLater()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("CurrentScore", 5);
        Play.Load("Town");
        var player = Play.Find("Player 1");
        var moveTo = player.GetComponent<MoveTo>();
        // Placing the player at (40, 10, 56) must cause a crash within one frame: pigeon hidden,
        // speed and turning at 0, body kinematic, crash effect and sound started.
        player.transform.position = new Vector3(40, 10, 56);
        Play.Frames(1);
        Assert.False(moveTo.pigeon.activeSelf);
        Assert.Equal(0, moveTo.speed);
        Assert.Equal(0, moveTo.rotationSpeed);
        Assert.True(player.GetComponent<Rigidbody>().isKinematic);
        Assert.NotNull(Play.Find("CrashEffect(Clone)"));
        Assert.True(player.GetComponent<AudioSource>().isPlaying);

        int frames = 0;
        // Counts frames while died stays set, up to 200; 149 to 151 frames of 0.02 s is about 3
        // seconds, e.g. 150 × 0.02 = 3.0.
        for (; moveTo.died && frames < 200; frames++) Play.Frames(1);
        Assert.InRange(frames, 149, 151);
        Assert.Equal(Play.Find("SpawnPoint1").transform.position.ToString(), player.transform.position.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentScore"));
        Assert.True(moveTo.pigeon.activeSelf);
        Play.Frames(5);
        Assert.NotEqual(Play.Find("SpawnPoint1").transform.position.ToString(), player.transform.position.ToString());

        player.transform.position = Play.Find("Powerpole").transform.position;
        Play.Frames(1);
        Assert.NotNull(Play.Find("ZapEffect(Clone)"));
    }

    [Fact]
    public void CrashInHighScoreModeEndsTheRunAndUploadsTheScore()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("HighScoreMoreEnabled", 1);
        PlayerPrefs.SetString("TimeOfDay", "Day");
        PlayerPrefs.SetInt("CurrentScore", 7);
        Play.Load("Town");
        Play.Find("Player 1").transform.position = new Vector3(40, 10, 56);
        // 200 frames (4 s) pass the 3-second respawn, yet the player stays dead with time scale 0,
        // so in this mode a crash ends the run.
        Play.Frames(200);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Find("Player 1").GetComponent<MoveTo>().died);
        // The score of 7 must have been filed under the stored TimeOfDay, Day.
        SteamStats.instance.FindHighestScore("Day");
        Assert.Equal(7, SteamStats.instance.highestScore);
    }

    [Fact]
    public void MouseMarkerSitsOnTheGroundUnderTheRay()
    {
        Play.Fresh();
        // With the cursor moved from the default y of 240 to 100, the marker must land at height
        // 0.3, x -5 and z between 1 and 30.
        Input.mousePosition = new Vector3(320, 100, 0);
        Play.Load("Town");
        var marker = Play.Find("Target1").transform.position;
        Assert.Equal(0.3f, marker.y, 3);
        Assert.Equal(-5f, marker.x, 3);
        Assert.InRange(marker.z, 1, 30);

        // Sensitivity does not move the marker off the cursor.
        PlayerPrefs.SetFloat("Sensitivity", 2);
        Play.Load("Town");
        Assert.Equal(-5f, Play.Find("Target1").transform.position.x, 3);
    }

    [Fact]
    public void StickStepsMoveOnlyTheirOwnMarkerWithinRange()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("PlayerNum", 2);
        Input.joysticks = new[] { "Gamepad 1", "Gamepad 2" };
        Play.Load("Town");
        Transform target1 = Play.Find("Target1").transform, target2 = Play.Find("Target2").transform;
        Assert.Equal(1.5f, target1.position.y, 3);
        var before1 = target1.position;
        var before2 = target2.position;
        // A LeftStickX of 1 moves Target1 one unit in x within a frame and leaves Target2 as it
        // was, so that axis drives the first marker only.
        Input.axes["LeftStickX"] = 1;
        Play.Frames(1);
        Assert.Equal(before1.x + 1, target1.position.x, 3);
        Assert.Equal(before2.ToString(), target2.position.ToString());

        // A step that lands over 40 from the player is dropped.
        before1 = target1.position;
        Input.axes["LeftStickX"] = 50;
        Play.Frames(1);
        Assert.Equal(before1.ToString(), target1.position.ToString());

        Input.axes.Clear();
        Play.Find("Player 1").transform.position = new Vector3(40, 25, 60);
        Play.Frames(1);
        Assert.Equal(21.5f, target1.position.y, 3);

        // The range is measured from the player, whatever the sensitivity.
        PlayerPrefs.SetFloat("Sensitivity", 2);
        Play.Load("Town");
        // Player (40, 12, 0) and stepped marker (41, 1.5, 20) are √(1 + 10.5² + 20²) ≈ 22.6 apart,
        // under 40, so the step is kept even at sensitivity 2.
        Play.Find("Player 1").transform.position = new Vector3(40, 12, 0);
        target1 = Play.Find("Target1").transform;
        target1.position = new Vector3(40, 1.5f, 20);
        Input.axes["LeftStickX"] = 1;
        Play.Frames(1);
        Assert.Equal(41, target1.position.x, 3);
    }

    [Fact]
    public void ShotDropsOnePooThatGivesTheCameraBack()
    {
        Play.Fresh();
        Play.Load("Town", 2);
        var mover = Camera(1).GetComponent<TargetMover>();
        var moveTo = Play.Find("Player 1").GetComponent<MoveTo>();
        mover.Shoot(2);
        Assert.False(mover.PooCamEnabled);
        mover.Shoot(1);
        mover.Shoot(1);
        Assert.False(Camera(1).GetComponent<Camera>().enabled);
        var poo = Play.Find("Poo(Clone)", Play.Find("PooAttachPoint1"));
        Assert.Single(Engine.objects, g => g.name == "Poo(Clone)");
        Assert.Equal(1, poo.GetComponent<Poo>().playerIndex);
        Assert.Same(Play.Find("Target1"), Poo.target);
        // While the poo is out the player is held still: its position after one frame equals that
        // 5 frames later.
        Play.Frames(1);
        var held = moveTo.transform.position.ToString();
        Play.Frames(5);
        Assert.Equal(held, moveTo.transform.position.ToString());

        // Waits up to 300 frames (6 s) for the poo to be removed; then the camera is back on, the
        // poo camera off, and a frame later speed returns to 8.5.
        for (int i = 0; i < 300 && Engine.objects.Contains(poo); i++) Play.Frames(1);
        Assert.DoesNotContain(poo, Engine.objects);
        Assert.True(Camera(1).GetComponent<Camera>().enabled);
        Assert.False(mover.PooCamEnabled);
        Play.Frames(1);
        Assert.Equal(8.5f, moveTo.speed);

        // The shot aims through the marker, here on the ground near the world's edge.
        moveTo.transform.position = new Vector3(-480, 12, 0);
        Play.Find("Target1").transform.position = new Vector3(-480, 0.3f, 30);
        Play.Frames(1);
        mover.Shoot(1);
        Assert.True(mover.PooCamEnabled);
    }

    [Fact]
    public void NightTurnsTheTownGreenAndSwapsTheLight()
    {
        Play.Fresh();
        PlayerPrefs.SetString("TimeOfDay", "Night");
        Play.Load("Town");
        Assert.Equal(0, RenderSettings.ambientIntensity);
        Assert.True(Camera(1).GetComponent<NoiseAndGrain>().enabled);
        Assert.True(Camera(1).GetComponent<ColorCorrectionCurves>().enabled);
        // Colours are compared as text built from 0–255 values, e.g. 48/255 ≈ 0.188 for the score
        // text's red.
        Assert.Equal(new Color(48 / 255f, 251 / 255f, 41 / 255f).ToString(), Play.Find("ScoreText").GetComponent<Text>().color.ToString());
        Assert.Equal(new Color(0, 100 / 255f, 0).ToString(), Play.Find("ScoreText").GetComponent<Shadow>().effectColor.ToString());
        Assert.Equal(new Color(65 / 255f, 199 / 255f, 65 / 255f).ToString(), Play.Find("PauseButton").GetComponent<Button>().colors.pressedColor.ToString());
        Assert.False(Play.Find("Directional light").activeSelf);
        Assert.Equal(Play.Find("Directional light").transform.position.ToString(), Play.Find("NightLight(Clone)").transform.position.ToString());

        // TimeOfDay is still Night, yet the Traffic build gives ambient 1, the light on and grain
        // off.
        Play.Load("Traffic");
        Assert.Equal(1, RenderSettings.ambientIntensity);
        Assert.True(Play.Find("Directional light").activeSelf);
        Assert.False(Camera(1).GetComponent<NoiseAndGrain>().enabled);
    }

    [Fact]
    public void DangerFlashFadesOutThenIn()
    {
        Play.Fresh();
        Play.Load("Town");
        var alarm = Camera(1).GetComponent<NearObjectAlarm>();
        // Setting dangerComing must, within one frame, start a fade-in with a 1.2 s delay in the
        // alarm's fade colour and clear the flag again.
        alarm.dangerComing = true;
        Play.Frames(1);
        Assert.True(CameraFade.isFadeIn);
        Assert.Equal(1.2f, CameraFade.delay);
        Assert.Equal(alarm.fadeColor.ToString(), CameraFade.color.ToString());
        Assert.False(alarm.dangerComing);
    }

    [Fact]
    public void CarMovesSpeedUnitsASecondWhateverTheFrameTime()
    {
        Play.Fresh();
        Play.Load("Traffic");
        var car = Play.Find("Car").transform;
        float start = car.position.z;
        // Ten steps of 0.1 s move the car 5, and 50 frames of 0.02 s, also 1 s, move it 5 more, so
        // it covers 5 units a second at either frame length.
        for (int i = 0; i < 10; i++) Engine.Step(0.1f);
        Assert.Equal(start + 5, car.position.z, 3);
        Play.Frames(50);
        Assert.Equal(start + 10, car.position.z, 3);
    }
}
