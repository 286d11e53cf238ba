// A stand-in for the Unity engine, which is a whole engine and is not rebuilt: the player loop, scenes, coroutines,
// 2D overlap events and the small host side (register scenes, run a frame, hold keys, keep prefabs out, show, end).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<Routine> routines = new List<Routine>();
        static List<MonoBehaviour> toAwake;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static string pending;
        static int frame;
        internal static Scene active;
        internal static bool inFrame;
        internal static HashSet<string> held = new HashSet<string>(), up = new HashSet<string>(), released = new HashSet<string>();
        public static List<string> sounds = new List<string>();

        /// <summary>The live objects, active in the hierarchy, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(g => g != null && g.activeInHierarchy).ToList();

        public static void Register(string name, Action build) => scenes.Add((name, build));
        public static void Hold(string key) => held.Add(key);
        public static void Release(string key) { if (held.Remove(key)) released.Add(key); }

        /// <summary>Takes an object and its children out of the scene, as a prefab asset is.</summary>
        public static void Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (var child in go.transform.children) Prefab(child.gameObject);
        }

        /// <summary>Ends the game: every object, scene, routine, key and setting goes.</summary>
        public static void End()
        {
            foreach (var go in objects.ToList()) Remove(go);
            scenes.Clear(); routines.Clear(); touching.Clear(); held.Clear(); up.Clear(); released.Clear(); sounds.Clear();
            pending = null; active = default; frame = 0;
        }

        internal static void Load(string name)
        {
            // A load asked for inside a frame waits until that frame ends, but one asked for
            // outside a frame is built at once, unlike Unity, where LoadScene finishes in a later
            // frame.
            if (inFrame) { pending = name; return; }
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) throw new ArgumentException("Scene '" + name + "' is not registered");
            foreach (var go in objects.Where(g => !g.persistent && g.transform.parent == null).ToList()) Remove(go);
            active = new Scene { name = name, buildIndex = index };
            toAwake = new List<MonoBehaviour>();
            scenes[index].build();
            var built = toAwake;
            toAwake = null;
            foreach (var b in built) Awake(b);
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (toAwake != null) toAwake.Add(b);
            else if (b != null) Send(b, "Awake");
        }

        /// <summary>Runs one frame: Start, Update, coroutines, overlap events, then a scene load asked for in it.</summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step;
            frame++;
            (up, released) = (released, up);
            released.Clear();
            inFrame = true;
            var live = Behaviours();
            foreach (var b in live.Where(b => b != null && !b.started)) { b.started = true; Send(b, "Start"); }
            foreach (var b in live) if (b != null && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (r.owner == null) routines.Remove(r);
                else if (r.frame < frame && (r.wait -= step) <= 0.0001f) { routines.Remove(r); Step(r.owner, r.routine); }
            }
            Overlaps();
            up.Clear();
            inFrame = false;
            if (pending != null) { var name = pending; pending = null; Load(name); }
        }

        static List<MonoBehaviour> Behaviours() =>
            Objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b != null && b.enabled).ToList();

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Step(owner, routine);

        static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add(new Routine { owner = owner, routine = routine, wait = (routine.Current as WaitForSeconds)?.seconds ?? 0, frame = frame });
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float wait;
            public int frame;
        }

        static void Overlaps()
        {
            var colliders = Objects.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null && c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
                foreach (var b in colliders.Where(c => c != a && Overlap(a, c)))
                    if (!now.Contains((b, a))) now.Add((a, b));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p) && !touching.Contains((p.Item2, p.Item1))).ToList())
            {
                // Only enter messages are sent here; stay and exit messages never reach
                // behaviours, unlike Unity, which also sends OnTriggerStay2D, OnTriggerExit2D and
                // the matching collision messages.
                if (a.isTrigger || b.isTrigger) { SendAll(a.gameObject, "OnTriggerEnter2D", b); SendAll(b.gameObject, "OnTriggerEnter2D", a); }
                else
                {
                    SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            touching = now;
        }

        /// <summary>
        /// Colliders are compared as upright squares around their positions, with rotation ignored,
        /// unlike Unity's box colliders, which turn with their transform.
        /// </summary>
        static bool Overlap(Collider2D a, Collider2D b) =>
            Math.Abs(a.transform.position.x - b.transform.position.x) < (a.size.x + b.size.x) / 2 &&
            Math.Abs(a.transform.position.y - b.transform.position.y) < (a.size.y + b.size.y) / 2;

        static void SendAll(GameObject go, string message, object arg)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b != null).ToList()) Send(b, message, arg);
        }

        internal static MethodInfo Method(Type type, string name) =>
            type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = Method(b.GetType(), message);
            if (m != null) m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
        }

        internal static GameObject Copy(GameObject source, Transform parent)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            go.components.Clear();
            foreach (var c in source.components)
            {
                var copy = c is Transform t ? t.CopyInto(go, parent) : (Component)c.Clone();
                copy.gameObject = go;
                if (copy is MonoBehaviour b) b.started = false;
                go.components.Add(copy);
            }
            go.transform = (Transform)go.components[0];
            foreach (var child in source.transform.children) Copy(child.gameObject, go.transform);
            return go;
        }

        internal static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.active;
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
    }
}
