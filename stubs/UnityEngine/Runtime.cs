// Stand-in for Unity's runtime services: time, the input that the start hands in, PlayerPrefs kept
// in memory, level loading, and the assets under Resources/ in the program's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public enum KeyCode { RightArrow, LeftArrow }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static string[] joysticks = new string[0];
        public static Vector3 mousePosition = new Vector3(320, 240, 0);

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static string[] GetJoystickNames() { return joysticks; }
        /// <summary>
        /// An axis with no entry gives 0 here, where Unity throws for an axis not set up in its
        /// input manager.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var value) ? value : 0; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }

        static T Get<T>(string key, T defaultValue) { return prefs.TryGetValue(key, out var value) && value is T t ? t : defaultValue; }
    }

    public static class Application
    {
        // Set by LoadLevel; the start then builds that scene and sets loadedLevel to its build index.
        public static string loadedLevelName = "";
        public static int loadedLevel;
        public static bool quit;

        public static void LoadLevel(string name) { loadedLevelName = name; }
        /// <summary>
        /// Only raises the flag, where Unity closes the running player.
        /// </summary>
        public static void Quit() { quit = true; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // A file under Resources/ named path plus any extension; a .prefab lists one component type a line.
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var cached)) return cached;
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            Object asset;
            switch (Path.GetExtension(file))
            {
                case ".json":
                case ".txt": asset = new TextAsset { text = File.ReadAllText(file) }; break;
                // Material and sound files give empty objects whose contents are never read,
                // unlike Unity, which loads the asset's data.
                case ".mat": asset = new Material(); break;
                case ".wav": asset = new AudioClip(); break;
                case ".prefab":
                    var prefab = new GameObject("");
                    Engine.objects.Remove(prefab);
                    foreach (var line in File.ReadAllLines(file).Where(l => l.Trim() != ""))
                        prefab.Attach((Component)Activator.CreateInstance(typeof(Object).Assembly.GetTypes().First(t => t.Name == line.Trim())));
                    asset = prefab;
                    break;
                default: return null;
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            return loaded[path] = asset;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        // Components of that type on every scene object, active or not, in an array of that very type.
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            // Loaded prefabs are left out, unlike Unity, whose FindObjectsOfTypeAll also returns
            // assets such as prefabs.
            var found = Engine.objects.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }
}
