// Stand-in for the Unity engine's components and services (time, input, screen, camera, rendering, 2D physics,
// animation, audio, gizmos, attributes): not the engine. The host sets input and screen; counters keep what was asked.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool held, wasHeld;

        /// <summary>
        /// The button number is ignored, so every button reads the one finger; Unity tracks each
        /// mouse button separately.
        /// </summary>
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonDown(int button) => held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => !held && wasHeld;

        // host: where the finger is and whether it touches the screen, for the next frames
        public static void SetMouse(float x, float y, bool down)
        {
            mousePosition = new Vector3(x, y, 0f);
            held = down;
        }
    }

    // set by the host
    public static class Screen
    {
        /// <summary>
        /// Settable here, whereas in Unity Screen.width and height are read-only and come from the
        /// device.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        static string path = Path.Combine(Path.GetTempPath(), "unity-persistent");

        // a real folder; the host may point it elsewhere
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(path).FullName;
            // Unity's persistentDataPath has no setter; here the host may point it at any folder,
            // which is created on each read.
            set => path = value;
        }
    }

    // orthographic, looking down z from its position
    public class Camera : Component
    {
        public float orthographicSize = 5f;
        Matrix4x4? custom;

        public float aspect => (float)Screen.width / Screen.height;

        public Matrix4x4 projectionMatrix
        {
            get => custom ?? Matrix4x4.Scale(new Vector3(1f / (orthographicSize * aspect), 1f / orthographicSize, 1f));
            set => custom = value;
        }

        public void ResetProjectionMatrix() => custom = null;

        // the view always follows the camera's position here
        public void ResetWorldToCameraMatrix() { }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Matrix4x4 m = projectionMatrix;
            Vector3 v = position - transform.position;
            float x = m[0, 0] * v.x + m[0, 1] * v.y + m[0, 3];
            float y = m[1, 0] * v.x + m[1, 1] * v.y + m[1, 3];
            return new Vector3((x + 1f) / 2f * Screen.width, (y + 1f) / 2f * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Matrix4x4 m = projectionMatrix;
            float x = position.x / Screen.width * 2f - 1f - m[0, 3];
            float y = position.y / Screen.height * 2f - 1f - m[1, 3];
            float det = m[0, 0] * m[1, 1] - m[0, 1] * m[1, 0];
            var v = new Vector3((x * m[1, 1] - y * m[0, 1]) / det, (y * m[0, 0] - x * m[1, 0]) / det, position.z);
            return transform.position + v;
        }

        internal bool Sees(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return s.x >= 0f && s.x <= Screen.width && s.y >= 0f && s.y <= Screen.height;
        }
    }

    public static class GL
    {
        public static bool invertCulling;
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        internal bool seen;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;

        // a force over one physics step of 0.02 s, on a mass of 1
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    // the host sends it with OnCollisionEnter2D
    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;

        public Collision2D(GameObject other) { gameObject = other; }
    }

    public class Animator : Component
    {
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public List<int> triggers { get; } = new List<int>();

        public static int StringToHash(string name) => name.GetHashCode();
        public void SetTrigger(int id) => triggers.Add(id);

        // host: the current state ends
        public void ExitState() => behaviours.ForEach(b => b.OnStateExit(this, default, 0));
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1f;
        public int played;

        public void Play() => played++;
        public void PlayOneShot(AudioClip clip, float volumeScale) => played++;
    }

    public static class Gizmos
    {
        public static readonly List<(Vector3 from, Vector3 to)> lines = new List<(Vector3, Vector3)>();
        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to));
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : System.Attribute { }

    public class RequireComponent : System.Attribute
    {
        public RequireComponent(System.Type requiredComponent) { }
    }
}
