// Stand-in for the Unity engine's value types, time, input, prefs, plain physics, rendering, audio,
// Android, UI and scene members (UnityEngine, .UI, .SceneManagement), written for this project so that
// its scripts run without Unity. Physics only moves bodies by their velocity; nothing is drawn or
// heard; the Android player is not there; scenes are built by the host's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
        public static Vector3 operator -(Vector3 a) { return a * -1; }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360, s = Math.Sin(half);
            return new Quaternion((float)(ax * s), (float)(ay * s), (float)(az * s), (float)Math.Cos(half));
        }

        // Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) { return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z); }

        public Vector3 eulerAngles
        {
            get
            {
                Func<double, float> deg = r => (float)((r * 180 / Math.PI + 360) % 360);
                return new Vector3(deg(Math.Asin(Math.Max(-1, Math.Min(1, 2 * (w * x - y * z))))),
                    deg(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), deg(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
            }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
            double angle = Math.Acos(Math.Min(1, Math.Abs(dot))), sin = Math.Sin(angle);
            double wa = sin < 1e-4 ? 1 - t : Math.Sin((1 - t) * angle) / sin, wb = sign * (sin < 1e-4 ? t : Math.Sin(t * angle) / sin);
            return new Quaternion((float)(a.x * wa + b.x * wb), (float)(a.y * wa + b.y * wb), (float)(a.z * wa + b.z * wb), (float)(a.w * wa + b.w * wb));
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp01(float f) { return Math.Max(0, Math.Min(1, f)); }

        static float Lerp(float a, float b, float t) { t = t * t * t * (t * (t * 6 - 15) + 10); return a + (b - a) * t; }

        // The gradient at a whole corner, picked by a hash of the corner, dotted with the offset from it.
        static float Corner(int i, int j, float x, float y)
        {
            int h = i * 374761393 + j * 668265263;
            h = (h ^ (h >> 13)) * 1274126177;
            return ((h & 1) == 0 ? x : -x) + ((h & 2) == 0 ? y : -y);
        }

        /// <summary>2-D gradient noise, smooth, in 0..1 and 0.5 on whole coordinates.</summary>
        public static float PerlinNoise(float x, float y)
        {
            int i = (int)Math.Floor(x), j = (int)Math.Floor(y);
            x -= i;
            y -= j;
            float n = Lerp(Lerp(Corner(i, j, x, y), Corner(i + 1, j, x - 1, y), x), Lerp(Corner(i, j + 1, x, y - 1), Corner(i + 1, j + 1, x - 1, y - 1), x), y);
            // Unity's PerlinNoise can return values slightly below 0 or above 1; this stub clamps
            // to 0..1, and its values differ from Unity's because the corner gradients come from
            // this hash.
            return Clamp01((n + 1) / 2);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode { None, Space, W, S, R, UpArrow, DownArrow }

    /// <summary>Input the host feeds: a pressed key is down for the next frame; the mouse stands for the touch.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static bool mouseWasHeld;
        public static bool mouseHeld;
        public static Vector3 mousePosition;
        public static void Press(KeyCode key) { pressed.Add(key); }
        public static bool anyKey { get { return pressed.Count > 0 || mouseHeld; } }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        /// <summary>
        /// The button argument is ignored, so every button reports the held mouse, unlike Unity,
        /// which tells buttons 0, 1 and 2 apart; GetMouseButtonUp does the same.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return mouseHeld && !mouseWasHeld; }
        public static bool GetMouseButtonUp(int button) { return !mouseHeld && mouseWasHeld; }
        internal static void EndFrame() { pressed.Clear(); mouseWasHeld = mouseHeld; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in this dictionary for the process, unlike Unity, which stores them on
        /// the device across runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
    }

    public enum ForceMode { Force, Acceleration }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    /// <summary>Holds what is set on it; each physics step applies the forces added and moves the transform by the velocity.</summary>
    public class Rigidbody : Component
    {
        Vector3 acceleration;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float angularDrag { get; set; }
        public Quaternion rotation { get { return transform.localRotation; } set { transform.localRotation = value; } }

        // The mass is 1, so a force is its acceleration; no torque is simulated.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { acceleration += force; }
        public void AddForceAtPosition(Vector3 force, Vector3 position) { acceleration += force; }

        /// <summary>
        /// Unlike Unity's physics, a step here adds no gravity and no drag, and angularVelocity
        /// never turns the body, so a body only falls or spins by what the host or a script sets.
        /// </summary>
        internal void Step(float dt)
        {
            velocity += acceleration * dt;
            acceleration = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    /// <summary>Holds its torque; the host sets isGrounded.</summary>
    public class WheelCollider : Component
    {
        public float motorTorque { get; set; }
        public bool isGrounded { get; set; }
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture value) { textures[name] = value; }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any Camera in the scene is returned, unlike Unity, which returns the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }

    public class AudioClip : Object { }

    /// <summary>A sound device that plays nothing: it holds the loop that is playing and the single shots played.</summary>
    public class AudioSource : Behaviour
    {
        public readonly List<string> oneShots = new List<string>();
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Only the clip's name is recorded and nothing is heard; tests read this list to check
        /// which sounds a script asked for.
        /// </summary>
        public void PlayOneShot(AudioClip shot) { if (shot != null) oneShots.Add(shot.name); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error, unlike Unity, which writes them to its console and player
        /// log.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public class ScriptableObject : Object { }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class CreateAssetMenuAttribute : Attribute { }

    /// <summary>The Android player is not here: each Java call asked for is reported and kept in Calls for the host.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> Calls = new List<string>();
        readonly string path;
        internal AndroidJavaObject(string path) { this.path = path; }
        public T GetStatic<T>(string field) where T : AndroidJavaObject { return (T)new AndroidJavaObject(path + "." + field); }
        public void Call(string method)
        {
            Calls.Add(path + "." + method + "()");
            Debug.Log("Android call: " + Calls.Last());
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Slider : Behaviour
    {
        float current;

        public class SliderEvent
        {
            readonly List<Action<float>> listeners = new List<Action<float>>();
            public void AddListener(Action<float> call) { listeners.Add(call); }
            internal void Invoke(float value) { foreach (Action<float> call in listeners.ToArray()) call(value); }
        }

        public SliderEvent onValueChanged { get; private set; } = new SliderEvent();
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;

        public float value
        {
            get { return current; }
            set
            {
                float clamped = Math.Max(minValue, Math.Min(maxValue, value));
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(current);
            }
        }

        // Listeners added at run time are not copied with the slider.
        internal override Component Clone()
        {
            Slider copy = (Slider)base.Clone();
            copy.onValueChanged = new SliderEvent();
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>Scenes in build order, each built by the host's code; a load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static string[] buildOrder = new string[0];
        public static Action<string> build;
        internal static string active;

        public static Scene GetActiveScene() { return new Scene { name = active, buildIndex = Array.IndexOf(buildOrder, active) }; }

        static bool Known(string name)
        {
            if (Array.IndexOf(buildOrder, name) >= 0) return true;
            Debug.Log("Scene '" + name + "' is not in the build");
            return false;
        }

        public static void LoadScene(string name) { if (Known(name)) Engine.pendingScene = name; }

        public static AsyncOperation LoadSceneAsync(int index) { return LoadSceneAsync(index < buildOrder.Length ? buildOrder[index] : "#" + index); }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            if (!Known(name)) return null;
            AsyncOperation op = new AsyncOperation { scene = name };
            Engine.loads.Add(op);
            return op;
        }
    }
}
