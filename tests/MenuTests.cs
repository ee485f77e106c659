/*
 * Menu scene tests: each builds the Menu through the Play helper, then drives it with mouse
 * messages on the spawned level tiles, arrow keys, button calls and joystick lists. Results are
 * read back from PlayerPrefs, the level name and quit flag that Application records, the shared
 * SteamStats instance and named objects; loading a level only records its name, so a test can keep
 * using the Menu afterwards.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// A tile is the LevelObject copy whose parent is LevelAttachPoint plus its 1-based index.
    /// </summary>
    static GameObject Tile(int index)
    {
        return Play.Find("LevelObject(Clone)", Play.Find("LevelAttachPoint" + index));
    }

    [Fact]
    public void LevelBoardBuildsThreeUnlockedTiles()
    {
        Play.Fresh();
        Play.Load("Menu", 2);
        string[] names = { "Town Day", "Town Night", "Traffic" };
        for (int i = 1; i <= 3; i++)
        {
            var level = Tile(i).GetComponent<LevelObject>();
            Assert.Equal(names[i - 1], level.LevelName);
            Assert.True(level.Unlocked);
            Assert.Equal("level_" + names[i - 1], Tile(i).GetComponent<Renderer>().material.name);
            Assert.NotNull(Play.Find("Toon Poof 02 PS(Clone)", Tile(i)));
            Assert.NotNull(Tile(i).GetComponent<WobbleCSharp>());
        }
        Assert.Same(Tile(1), GameObject.Find("EventSystem").GetComponent<EventSystem>().firstSelectedGameObject);
    }

    [Fact]
    public void TilesGrowOnHoverAndLoadTheirLevelOnClick()
    {
        Play.Fresh();
        Play.Load("Menu", 2);
        Tile(1).SendMessage("OnMouseEnter");
        Assert.True(Tile(1).GetComponent<AudioSource>().isPlaying);
        Assert.Equal("PLOP03", Tile(1).GetComponent<AudioSource>().clip.name);
        // Hovering scales the tile by 1.2: 2.56 × 1.2 = 3.07, 5.12 × 1.2 = 6.14, 0.10 × 1.2 =
        // 0.12; leaving restores it.
        Assert.Equal("(3.07, 6.14, 0.12)", Tile(1).transform.localScale.ToString());
        Tile(1).SendMessage("OnMouseExit");
        Assert.Equal("(2.56, 5.12, 0.10)", Tile(1).transform.localScale.ToString());

        // Both Town tiles load Town and differ only in the TimeOfDay they store.
        Tile(2).SendMessage("OnMouseDown");
        Assert.Equal("Night", PlayerPrefs.GetString("TimeOfDay"));
        Assert.Equal("Town", Application.loadedLevelName);
        Tile(1).SendMessage("OnMouseDown");
        Assert.Equal("Day", PlayerPrefs.GetString("TimeOfDay"));
        Tile(3).SendMessage("OnMouseDown");
        Assert.Equal("Traffic", Application.loadedLevelName);
    }

    [Fact]
    public void ArrowsSlideTheCameraBetweenBoards()
    {
        Play.Fresh();
        Play.Load("Menu");
        var camera = GameObject.Find("Main Camera");
        var room = camera.GetComponent<ControlRoom>();

        // Both arrows in one frame end moving left, toward the board the camera already faces.
        Input.keysDown.Add(KeyCode.RightArrow);
        Input.keysDown.Add(KeyCode.LeftArrow);
        // After 5 frames the camera is still at its start, (0, 1, -10), with only the next button
        // usable.
        Play.Frames(5);
        Assert.False(room.previousBtn.interactable);
        Assert.True(room.nextBtn.interactable);
        Assert.Equal("(0.00, 1.00, -10.00)", camera.transform.position.ToString());

        Input.keysDown.Add(KeyCode.RightArrow);
        // One right press moves the camera to an x between 1 and 19.9 within 30 frames (0.6 s),
        // keeping y and z, and swaps which button is usable.
        Play.Frames(30);
        var right = camera.transform.position;
        Assert.InRange(right.x, 1, 19.9f);
        Assert.Equal("(1.00, -10.00)", $"({right.y:F2}, {right.z:F2})");
        Assert.True(room.previousBtn.interactable);
        Assert.False(room.nextBtn.interactable);

        Input.keysDown.Add(KeyCode.LeftArrow);
        Play.Frames(30);
        Assert.True(camera.transform.position.x < right.x);
        Assert.False(room.previousBtn.interactable);
        Assert.True(room.nextBtn.interactable);
    }

    [Fact]
    public void MenuButtonsStoreTheirChoiceAndLoadTheLevel()
    {
        Play.Fresh();
        Play.Load("Menu");
        void Press(string button, string level) { Play.Find(button).GetComponent<LoadLevel>().LevelLoad(level); }

        Press("SinglePlayerButton", "Town");
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerNum"));
        Assert.Equal("Town", Application.loadedLevelName);
        Press("LocalCoopButton", "Traffic");
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerNum"));
        Assert.Equal("Traffic", Application.loadedLevelName);

        // Uploads of 12 and 30 under Night leave 30 as Night's highest, which the Night button
        // loads; the Traffic button then gives 0.
        SteamStats.instance.UploadScore("Night", 12);
        SteamStats.instance.UploadScore("Night", 30);
        Press("Night", "Town");
        Assert.Equal("Night", PlayerPrefs.GetString("TimeOfDay"));
        Assert.Equal(30, SteamStats.instance.highestScore);
        Press("Traffic", "Traffic");
        Assert.Equal("Traffic", PlayerPrefs.GetString("TimeOfDay"));
        Assert.Equal(0, SteamStats.instance.highestScore);

        // Quit raises the quit flag but records no level, so the name stays Traffic.
        Press("Quit", "Menu");
        Assert.True(Application.quit);
        Assert.Equal("Traffic", Application.loadedLevelName);

        // On an object named Credits, LoadLevel records the level but leaves TimeOfDay as it was.
        new GameObject("Credits").AddComponent<LoadLevel>().LevelLoad("Credits");
        Assert.Equal("Credits", Application.loadedLevelName);
        Assert.Equal("Traffic", PlayerPrefs.GetString("TimeOfDay"));
    }

    [Fact]
    public void CoopPanelWaitsForTwoGamepads()
    {
        Play.Fresh();
        Cursor.visible = false;
        // Cursor and time scale are knocked off before the build so the test can show that loading
        // the Menu restores both.
        Time.timeScale = 0;
        Play.Load("Menu");
        Assert.True(Cursor.visible);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Find("Waiting").activeSelf);
        Assert.False(Play.Find("Normal").activeSelf);

        // With two gamepads listed, one frame is enough to swap the waiting panel for the normal
        // one.
        Input.joysticks = new[] { "Gamepad 1", "Gamepad 2" };
        Play.Frames(1);
        Assert.False(Play.Find("Waiting").activeSelf);
        Assert.True(Play.Find("Normal").activeSelf);
    }
}
