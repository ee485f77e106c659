using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    // Clears what a run leaves behind: preferences, time scale, input and the quit flag.
    public static void Fresh()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.quit = false;
        Input.joysticks = new string[0];
        Input.axes.Clear();
        Input.mousePosition = new Vector3(320, 240, 0);
    }

    // The scene as the start builds it, after some frames of 0.02 s.
    public static void Load(string scene, int frames = 1)
    {
        Scenes.Build(scene);
        Frames(frames);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step(0.02f);
    }

    // An object by name, active or not, optionally under a parent.
    public static GameObject Find(string name, GameObject parent = null)
    {
        return Engine.objects.First(g => g.name == name && (parent == null || g.transform.parent == parent.transform));
    }
}
