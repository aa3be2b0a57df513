// Stand-in for the Unity engine's player loop, with the few calls its host makes (build and load scenes,
// make prefabs, step frames): not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Engine
    {
        public static float frameTime = 1f / 60f;

        internal static readonly List<GameObject> world = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;
        internal static float realtime;
        internal static int? sceneToLoad;
        static int frame;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public float wakeAt;
            public bool realtime;
            public int frame;
        }

        // a fresh world: every object gone, time at 0 and running, nothing held or shown
        public static void Reset()
        {
            foreach (var go in world)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            world.Clear();
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            scenes.Clear();
            sceneToLoad = null;
            frame = 0;
            realtime = 0f;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.SetMouse(0f, 0f, false);
            Input.wasHeld = false;
            GL.invertCulling = false;
            Gizmos.lines.Clear();
            Advertisement.shown = 0;
            Advertisement.Banner.shown = 0;
        }

        // what SceneManager.LoadScene(buildIndex) builds
        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        // builds objects as a scene loads: every field set before any Awake, every Awake before any Start
        public static void Build(Action build)
        {
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (var go in world.ToArray())
                if (go.activeInHierarchy)
                    Wake(go, true);
        }

        // a template: not in the scene and runs no script; Instantiate makes live copies of it
        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in Tree(go.transform))
            {
                t.gameObject.prefab = true;
                world.Remove(t.gameObject);
            }
            return go;
        }

        public static void Step(int frames = 1)
        {
            for (int n = 0; n < frames; n++)
            {
                frame++;
                realtime += frameTime;
                Time.deltaTime = frameTime * Time.timeScale;
                Time.time += Time.deltaTime;
                foreach (var mb in Live<MonoBehaviour>())
                    if (mb.awake && !mb.started && mb.gameObject.activeInHierarchy)
                    {
                        mb.started = true;
                        Call(mb, "Start");
                    }
                if (Time.timeScale > 0f)
                {
                    // Here FixedUpdate runs once per frame, and not at all while timeScale is 0.
                    // Unity instead runs it at its fixed step, 0.02 s by default, as often as the
                    // elapsed scaled time needs, which may be no times at all.
                    Send("FixedUpdate");
                    // bodies move by their velocity; dynamic ones fall
                    foreach (var body in Live<Rigidbody2D>())
                    {
                        if (body.bodyType == RigidbodyType2D.Dynamic)
                            body.velocity.y -= 9.81f * Time.deltaTime;
                        body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                    }
                }
                Send("Update");
                foreach (var i in invokes.ToArray())
                    while (invokes.Contains(i) && !i.owner.destroyed && i.due <= Time.time)
                    {
                        if (i.repeat > 0f)
                            i.due += i.repeat;
                        else
                            invokes.Remove(i);
                        Call(i.owner, i.method);
                    }
                invokes.RemoveAll(i => i.owner.destroyed);
                foreach (var r in routines.ToArray())
                    if (routines.Contains(r) && r.frame < frame && (r.realtime ? realtime : Time.time) >= r.wakeAt)
                        Advance(r);
                foreach (var d in doomed.ToArray())
                    if (d.at <= Time.time)
                    {
                        doomed.Remove(d);
                        DestroyNow(d.obj);
                    }
                Render();
                Input.wasHeld = Input.held;
                if (sceneToLoad is int index)
                {
                    sceneToLoad = null;
                    foreach (var go in world.ToArray())
                        if (go.transform.parent is null && !go.kept)
                            DestroyNow(go);
                    Build(scenes[index]);
                }
            }
        }

        // steps frames for that many seconds of real time
        public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / frameTime - 0.001f));

        static void Render()
        {
            var cameras = Live<Camera>().ToList();
            if (cameras.Count == 0)
                return;
            cameras.ForEach(c => c.gameObject.SendMessage("OnPreCull"));
            foreach (var go in world.ToArray())
                foreach (var r in go.components.OfType<Renderer>().ToArray())
                {
                    // Visibility is judged from the object's position alone, and only
                    // OnBecameInvisible is sent. Unity uses the renderer's bounds and also sends
                    // OnBecameVisible.
                    bool seen = go.activeInHierarchy && cameras.Exists(c => c.Sees(go.transform.position));
                    if (r.seen && !seen)
                        go.SendMessage("OnBecameInvisible");
                    r.seen = seen;
                }
            cameras.ForEach(c => c.gameObject.SendMessage("OnPreRender"));
            cameras.ForEach(c => c.gameObject.SendMessage("OnPostRender"));
        }

        static IEnumerable<T> Live<T>() => world.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>().ToArray());

        static void Send(string message)
        {
            foreach (var mb in Live<MonoBehaviour>())
                if (mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    Call(mb, message);
        }

        // a script message, called by name whatever its access
        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = mb.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return null;
            return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        internal static void Wake(GameObject go, bool onlyNew)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && (!mb.awake || !onlyNew))
                {
                    if (!mb.awake)
                    {
                        mb.awake = true;
                        Call(mb, "Awake");
                    }
                    Call(mb, "OnEnable");
                }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelf == value)
                return;
            var tree = Tree(go.transform);
            var was = tree.Select(t => t.gameObject.activeInHierarchy).ToArray();
            go.activeSelf = value;
            if (building || go.prefab || go.destroyed)
                return;
            for (int i = 0; i < tree.Count; i++)
            {
                var g = tree[i].gameObject;
                if (was[i] == g.activeInHierarchy)
                    continue;
                if (was[i])
                {
                    StopRoutines(r => ReferenceEquals(r.owner.gameObject, g));
                    g.SendMessage("OnDisable");
                }
                else
                    Wake(g, false);
            }
        }

        static List<Transform> Tree(Transform root)
        {
            var list = new List<Transform> { root };
            for (int i = 0; i < list.Count; i++)
                list.AddRange(list[i].children);
            return list;
        }

        // copies the object, its children and their components; references inside the tree point at the copies
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            var copy = Copy(original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    foreach (var f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        object v = f.GetValue(from);
                        f.SetValue(pair.Value, v is Object o && map.TryGetValue(o, out var mapped) ? mapped : v);
                    }
            building = wasBuilding;
            if (!building)
                foreach (var t in Tree(copy.transform))
                    if (t.gameObject.activeInHierarchy)
                        Wake(t.gameObject, true);
            return copy;
        }

        static GameObject Copy(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(from.name) { layer = from.layer, activeSelf = from.activeSelf };
            map[from] = go;
            map[from.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = from.transform.localPosition;
            go.transform.localRotation = from.transform.localRotation;
            foreach (var c in from.components)
                if (!(c is Transform))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType());
                    n.gameObject = go;
                    go.components.Add(n);
                    map[c] = n;
                }
            foreach (var child in from.transform.children)
                Copy(child.gameObject, go.transform, map);
            return go;
        }

        internal static void Keep(Object target)
        {
            var t = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (t.parent is not null)
                t = t.parent;
            t.gameObject.kept = true;
        }

        internal static void Destroy(Object obj, float delay) => doomed.Add((obj, Time.time + delay));

        static void DestroyNow(Object obj)
        {
            // Objects are removed without OnDisable or OnDestroy, which Unity calls on the scripts
            // it destroys.
            if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var root = obj as GameObject ?? ((Component)obj).gameObject;
            root.transform.parent = null;
            foreach (var t in Tree(root.transform))
            {
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(k => k.destroyed = true);
                world.Remove(t.gameObject);
            }
            StopRoutines(r => r.owner.destroyed);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            var r = new Routine { owner = owner, body = body, name = name };
            routines.Add(r);
            Advance(r);
        }

        // runs a coroutine to its next yield and notes when that yield is over
        static void Advance(Routine r)
        {
            r.frame = frame;
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            object y = r.body.Current;
            r.realtime = y is WaitForSecondsRealtime;
            // Any other yielded value resumes on the next frame, so a yielded nested coroutine or
            // a WaitUntil is not waited on as it is in Unity.
            r.wakeAt = y is WaitForSeconds w ? Time.time + w.seconds : y is WaitForSecondsRealtime rt ? realtime + rt.seconds : 0f;
        }

        internal static void StopRoutines(Predicate<Routine> match) => routines.RemoveAll(match);
    }
}
