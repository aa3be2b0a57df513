// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, MonoBehaviour): not the engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // a destroyed object equals null and tests false, as in Unity
        static object Live(Object o) => o is null || o.destroyed ? null : o;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Live(o) != null;
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static GameObject Instantiate(GameObject original) => Engine.Clone(original);
        public static void DontDestroyOnLoad(Object target) => Engine.Keep(target);

        public static T FindObjectOfType<T>() where T : Object
        {
            var found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        // host: every object of that type in the scene
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            // With T as GameObject this search finds nothing, because it only looks at components;
            // Unity returns the active GameObjects.
            var found = new List<T>();
            foreach (var go in Engine.world)
                foreach (var c in go.components)
                    if (c is T t && (includeInactive || go.activeInHierarchy))
                        found.Add(t);
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && !prefab && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, kept;

        /// <summary>
        /// The default name here is "GameObject", while Unity names an unnamed new object "New Game
        /// Object".
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.world.Add(this);
        }

        public void SetActive(bool value) => Engine.SetActive(this, value);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour && !Engine.building && activeInHierarchy)
                Engine.Wake(this, true);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components)
                if (c is T found)
                    return found;
            return null;
        }

        // how the host delivers what the physics engine and the input system would
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb)
                    Engine.Call(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        // keeps the world position and rotation, as Unity does
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time });

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });

        /// <summary>
        /// Neither overload returns anything in this stub; Unity returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(string methodName) => Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, methodName), methodName);

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);

        public void StopCoroutine(string methodName) => Engine.StopRoutines(r => ReferenceEquals(r.owner, this) && r.name == methodName);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }
}
