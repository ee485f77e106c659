// Stand-in for the Unity engine (not Unity, nor written from its source): the object model that the
// scripts call, and Engine, with which the start runs frames and unloads a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Only a null reference is false here; in Unity a destroyed object also tests false, but
        /// after Destroy here references to it stay true.
        /// </summary>
        public static implicit operator bool(Object o) { return o != null; }

        // A copy in the scene, each component copied field by field, Awake run on the copies.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            copy.transform.localScale = source.transform.localScale;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Only the root's components are copied, shallowly, and children are not; Unity clones
            // the whole hierarchy and points references inside it at the copies.
            foreach (var component in source.components.Skip(1))
                copy.Attach((Component)component.MemberwiseClone());
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Takes effect at once and sends no OnDestroy; Unity destroys at the end of the frame
            // and calls OnDestroy.
            if (obj is GameObject g)
                Engine.objects.RemoveAll(o => o.IsUnder(g.transform));
            else
                ((Component)obj).gameObject.components.Remove((Component)obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            foreach (var g in Engine.objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (var c in g.components.ToArray())
                        if (!c.awoken) c.Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component component)
        {
            component.go = this;
            component.awoken = component.started = false;
            components.Add(component);
            if (activeInHierarchy) component.Wake();
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>
        /// A missing receiver passes silently here; Unity's default SendMessage logs an error.
        /// </summary>
        public void SendMessage(string methodName) { Send(methodName); }

        internal void Send(string methodName, params object[] args)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Call(methodName, args);
        }

        internal bool IsUnder(Transform t)
        {
            return transform == t || (transform.parent != null && transform.parent.gameObject.IsUnder(t));
        }

        public static GameObject Find(string name) { return Active().FirstOrDefault(g => g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return Active().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Active().Where(g => g.tag == tag).ToArray(); }
        static IEnumerable<GameObject> Active() { return Engine.objects.Where(g => g.activeInHierarchy); }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }

        internal void Wake()
        {
            awoken = true;
            (this as MonoBehaviour)?.Call("Awake");
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Calls a message such as Update or OnMouseDown, private or not, when the script has it.
        internal void Call(string methodName, params object[] args)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// Routines keep running after their object is destroyed or deactivated, unlike Unity,
        /// which stops them; only WaitForSeconds delays a resume past one frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }

        public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
    }

    // What the start does in Unity's place: the open scene, one frame at a time, and unloading it.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(IEnumerator routine, float time, int frame)> routines = new List<(IEnumerator, float, int)>();
        static int frame;

        public static void Step(float delta)
        {
            frame++;
            Time.deltaTime = delta * Time.timeScale;
            Time.time += Time.deltaTime;
            for (bool again = true; again; )
            {
                again = false;
                foreach (var b in Live())
                    if (!b.started) { b.started = again = true; b.Call("Start"); }
            }
            foreach (var b in Live())
                if (b.started) b.Call("Update");
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToArray())
            {
                invokes.Remove(i);
                i.target.Call(i.method);
            }
            foreach (var r in routines.Where(r => r.time <= Time.time && r.frame < frame).ToArray())
            {
                routines.Remove(r);
                Resume(r.routine);
            }
            Physics.Step();
            Input.keysDown.Clear();
        }

        public static void Unload()
        {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            Physics.touching.Clear();
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0), frame));
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray())
                .Where(b => b.enabled && b.gameObject.activeInHierarchy);
        }
    }
}
