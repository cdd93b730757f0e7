// Stand-in for the Unity engine's value types, time, input, prefs, plain physics, rendering, audio
// and Android members (UnityEngine), written for this project so that its scripts run without Unity.
// Physics only moves bodies by their velocity; nothing is drawn or heard; the Android player is not there.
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
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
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
            float s = (float)Math.Sin(degrees * Mathf.Deg2Rad / 2);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees * Mathf.Deg2Rad / 2));
        }

        // Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) { return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z); }

        public Vector3 eulerAngles
        {
            get
            {
                double ex = Math.Asin(Math.Max(-1, Math.Min(1, 2 * (w * x - y * z))));
                double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                Func<double, float> deg = r => (float)((r * Mathf.Rad2Deg + 360) % 360);
                return new Vector3(deg(ex), deg(ey), deg(ez));
            }
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0) { dot = -dot; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
            float wa = 1 - t, wb = t;
            if (dot < 0.9995f)
            {
                double angle = Math.Acos(dot), sin = Math.Sin(angle);
                wa = (float)(Math.Sin((1 - t) * angle) / sin);
                wb = (float)(Math.Sin(t * angle) / sin);
            }
            Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity, Deg2Rad = (float)Math.PI / 180, Rad2Deg = 180 / (float)Math.PI;
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Clamp01(float f) { return Math.Max(0, Math.Min(1, f)); }

        static readonly int[] perm = Permutation();

        static int[] Permutation()
        {
            System.Random random = new System.Random(1);
            int[] p = Enumerable.Range(0, 256).OrderBy(i => random.Next()).ToArray();
            return p.Concat(p).ToArray();
        }

        static float Gradient(int hash, float x, float y) { return ((hash & 1) == 0 ? x : -x) + ((hash & 2) == 0 ? y : -y); }
        static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
        static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }

        /// <summary>2-D gradient noise, smooth, in 0..1 and 0.5 on whole coordinates.</summary>
        public static float PerlinNoise(float x, float y)
        {
            int xi = (int)Math.Floor(x) & 255, yi = (int)Math.Floor(y) & 255;
            x -= (float)Math.Floor(x);
            y -= (float)Math.Floor(y);
            int a = perm[xi] + yi, b = perm[xi + 1] + yi;
            float u = Fade(x);
            float n = Lerp(Lerp(Gradient(perm[a], x, y), Gradient(perm[b], x - 1, y), u),
                Lerp(Gradient(perm[a + 1], x, y - 1), Gradient(perm[b + 1], x - 1, y - 1), u), Fade(y));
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
        public static bool GetMouseButtonDown(int button) { return mouseHeld && !mouseWasHeld; }
        public static bool GetMouseButtonUp(int button) { return !mouseHeld && mouseWasHeld; }

        internal static void EndFrame()
        {
            pressed.Clear();
            mouseWasHeld = mouseHeld;
        }
    }

    /// <summary>Prefs held in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int ? (int)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    /// <summary>Holds what is set on it. Each physics step applies the forces added and moves the transform by the velocity.</summary>
    public class Rigidbody : Component
    {
        Vector3 acceleration;
        public float mass { get; set; } = 1;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float angularDrag { get; set; }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force) acceleration += force * (1 / mass);
            else if (mode == ForceMode.Acceleration) acceleration += force;
            else velocity += mode == ForceMode.Impulse ? force * (1 / mass) : force;
        }

        // Only the force's linear part: no torque is simulated.
        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }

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
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T { name = typeof(T).Name }; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class CreateAssetMenuAttribute : Attribute { }

    /// <summary>The Android player is not here: each Java call is reported and kept in Calls for the host.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> Calls = new List<string>();
        readonly string path;
        internal AndroidJavaObject(string path) { this.path = path; }

        public T GetStatic<T>(string field) where T : AndroidJavaObject { return (T)new AndroidJavaObject(path + "." + field); }

        public void Call(string method, params object[] args)
        {
            Calls.Add(path + "." + method + "(" + string.Join(", ", args) + ")");
            Debug.Log("Android call: " + Calls.Last());
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
