// Stand-in for Unity's built-in components and assets: they hold what the scripts set, and the camera
// casts rays from screen points.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // A perspective camera with a vertical field of view of 60 on a 640 x 480 screen.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float perPixel = (float)Math.Tan(30 * Mathf.Deg2Rad) / 240;
            return new Ray(transform.position, transform.rotation * new Vector3((position.x - 320) * perPixel, (position.y - 240) * perPixel, 1));
        }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// Only stored here; Unity also drives the controller with them.
        /// </summary>
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public float volume = 1;
        public float spatialBlend;
        public bool isPlaying;
        /// <summary>
        /// Play only sets isPlaying, and nothing clears it; Unity sounds the clip and resets
        /// isPlaying when it ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class LineRenderer : Renderer
    {
        public readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class ParticleSystem : Component { }

    public class AudioClip : Object { }

    public class Material : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class RenderSettings
    {
        public static float ambientIntensity = 1;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }
}
