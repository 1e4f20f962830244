// Stand-in for the Unity engine (UnityEngine): not Unity, a plain replacement so the game's scripts
// build and run here. It holds only the members that the scripts call. There is no renderer and no
// physics simulation: the host (example/) builds the objects, sets the pointer and the screen,
// delivers the messages with GameObject.SendMessage, reports contacts and brings the balls to rest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return MathF.Sqrt(x * x + y * y); } }

        public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return $"({x:F2}, {y:F2})"; }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public float magnitude { get { return MathF.Sqrt(Dot(this, this)); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        /// <summary>
        /// Every vector hashes to 0 here, unlike Unity, which hashes from x, y and z.
        /// </summary>
        public override int GetHashCode() { return 0; }
        public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized * MathF.Sin(angle * MathF.PI / 360f);
            return new Quaternion(n.x, n.y, n.z, MathF.Cos(angle * MathF.PI / 360f));
        }

        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
            Vector3 u = Vector3.Cross(f, r);
            float t = r.x + u.y + f.z;
            if (t > 0)
            {
                float s = MathF.Sqrt(t + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = MathF.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = MathF.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float k = MathF.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / k, (f.y + u.z) / k, k / 4, (r.y - u.x) / k);
        }

        public Vector3 eulerAngles
        {
            get
            {
                float ex = MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f));
                float ey = MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                float ez = MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(float radians)
        {
            // Each angle is rounded to four decimals, which Unity's eulerAngles does not do.
            float d = MathF.Round(radians * 180f / MathF.PI, 4);
            return d < 0 ? d + 360f : d;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        public override string ToString() { return $"({x:F5}, {y:F5}, {z:F5}, {w:F5})"; }
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        /// <summary>The objects of the loaded scene and those kept across loads, for the host.</summary>
        public static readonly List<GameObject> All = new List<GameObject>();

        readonly List<Component> components = new List<Component>();
        internal bool kept;

        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform { get; private set; }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            All.Add(this);
        }

        /// <summary>
        /// Only an object's own name is matched, unlike Unity, where a name containing '/' is
        /// followed as a hierarchy path.
        /// </summary>
        public static GameObject Find(string name)
        {
            return All.Find(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// This only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() where T : class
        {
            return components.Find(c => c is T) as T;
        }

        /// <summary>
        /// Unity calls Awake at once on a MonoBehaviour added to an active object; here no message
        /// is sent, so the host sends Awake and Start itself.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            return c;
        }

        /// <summary>Calls the named method, public or not, on each MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                // A method no component has is skipped silently, unlike Unity, whose default
                // option logs an error when nothing receives the message.
                MethodInfo m = c is MonoBehaviour ? c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
                m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public bool enabled = true;

        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        /// <summary>
        /// This is a plain field: children stay put when their parent moves, unlike Unity, where a
        /// child's world position follows its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        /// <summary>
        /// Only direct children are matched by name; Unity's Transform.Find also takes a path such
        /// as "a/b".
        /// </summary>
        public Transform Find(string n) { return children.Find(c => c.name == n); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) { Console.WriteLine(message); }
    }

    public enum ForceMode { Force }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;
        public float mass = 1;

        /// <summary>
        /// One fixed step (0.02 s) of the force: the velocity grows by force over mass, and the
        /// offset from the centre gives spin, capped at maxAngularVelocity.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            velocity = velocity + force / mass * 0.02f;
            angularVelocity = angularVelocity + Vector3.Cross(position - transform.position, force) / mass * 0.02f;
            if (angularVelocity.magnitude > maxAngularVelocity)
            {
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            }
        }
    }

    public class Collision
    {
        public Transform transform;
    }

    public abstract class Collider : Component
    {
        /// <summary>Distance along the ray to this collider, or -1; a ray starting inside misses it.</summary>
        internal abstract float Hit(Vector3 origin, Vector3 direction);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Hit(Vector3 o, Vector3 d)
        {
            Vector3 c = o - transform.position;
            float b = Vector3.Dot(c, d);
            float e = Vector3.Dot(c, c) - radius * radius;
            return e <= 0 || b * b - e < 0 ? -1 : -b - MathF.Sqrt(b * b - e);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override float Hit(Vector3 o, Vector3 d)
        {
            float[] oa = { o.x - transform.position.x, o.y - transform.position.y, o.z - transform.position.z };
            float[] da = { d.x, d.y, d.z };
            float[] sa = { size.x / 2, size.y / 2, size.z / 2 };
            float near = float.MinValue;
            float far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (da[i] == 0 && (oa[i] < -sa[i] || oa[i] > sa[i])) { return -1; }
                if (da[i] == 0) { continue; }
                float t1 = (-sa[i] - oa[i]) / da[i];
                float t2 = (sa[i] - oa[i]) / da[i];
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            return near <= 0 || near > far ? -1 : near;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>Every hit of the ray with the colliders of active objects, in no set order.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            foreach (GameObject o in GameObject.All)
            {
                Collider c = o.GetComponent<Collider>();
                // A collider with enabled false is still hit, unlike Unity, which skips disabled
                // colliders.
                float t = c != null && o.activeInHierarchy ? c.Hit(origin, d) : -1;
                if (t >= 0)
                {
                    hits.Add(new RaycastHit { collider = c, point = origin + d * t, distance = t });
                }
            }
            return hits.ToArray();
        }
    }

    /// <summary>An orthographic camera looking down onto the x-z plane (screen up is world +z).</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get { GameObject o = GameObject.All.Find(g => g.tag == "MainCamera" && g.activeInHierarchy); return o?.GetComponent<Camera>(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return new Vector3(transform.position.x + (p.x - Screen.width / 2f) * unit, transform.position.y - p.z, transform.position.z + (p.y - Screen.height / 2f) * unit);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed, where Unity reports the real display; Scenes.Pointer's numbers
        /// follow from it.
        /// </summary>
        public static int width = 2048;
        public static int height = 1536;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Time
    {
        /// <summary>
        /// The frame time is fixed at 0.02 s, where Unity measures each frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum SystemLanguage { English, Vietnamese }

    public static class Application
    {
        /// <summary>
        /// A settable field, unlike Unity's read-only property giving the real platform.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        /// <summary>
        /// A folder beside the program, made when Application is first used, where Unity uses a
        /// per-platform user data folder.
        /// </summary>
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "PersistentData")).FullName;

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The machine name, not Unity's per-device identifier.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/path.json beside the program as a TextAsset; null when there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } as T : null;
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string n, bool value) { bools[n] = value; }
        public bool GetBool(string n) { return bools.TryGetValue(n, out bool v) && v; }
    }

    public class LineRenderer : Component
    {
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public static class Debug
    {
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class JsonUtility
    {
        // Public fields only, as Unity serializes them.
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, Options); }
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), Options); }
    }

    public static class Random
    {
        static readonly System.Random Source = new System.Random();

        public static int Range(int min, int max) { return Source.Next(min, max); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and lost at exit, unlike Unity, which stores the values on disk.
        /// </summary>
        static readonly Dictionary<string, int> Ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return Ints.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { Ints[key] = value; }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene last asked for; the host builds its objects.</summary>
        public static string Loaded;

        /// <summary>Ends the current scene: its objects get OnDestroy and are gone, but those kept.</summary>
        public static void LoadScene(string sceneName)
        {
            // Unity finishes the load in a later frame; here the old objects get OnDestroy and
            // leave All at once, and the new scene waits for Scenes.Load.
            foreach (GameObject o in GameObject.All.FindAll(g => !g.kept))
            {
                o.SendMessage("OnDestroy");
                GameObject.All.Remove(o);
            }
            Loaded = sceneName;
        }
    }
}
