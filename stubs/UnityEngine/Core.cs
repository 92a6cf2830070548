// Stand-in of Unity's value types, statics and attributes that the game calls: Vector3, Color, Time, Random,
// Application (its data folder from GAME_DATA_PATH), Debug, Animator, Resources (files under Resources/).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return Distance(a, b) < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return (x, y, z).GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        internal static Vector3 Unscale(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dist = Distance(current, target);
            if (dist <= maxDistanceDelta || dist == 0) return target;
            return current + (target - current) * (maxDistanceDelta / dist);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// An empty struct with no components, unlike Unity, whose identity is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        /// <summary>
        /// t is not clamped here, unlike Unity, which clamps t to 0..1.
        /// </summary>
        internal static Color Lerp(Color x, Color y, float t)
        {
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get { return Engine.time; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920×1080, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            // A SHA-1 hex of the machine name, unlike Unity, which reads a platform device
            // identifier.
            get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath
        {
            get
            {
                // The folder comes from GAME_DATA_PATH or LocalApplicationData/Game and is created
                // on every read, unlike Unity, which picks a platform folder from company and
                // product name.
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// This only sets Engine.quit, unlike Unity, which closes the running player.
        /// </summary>
        public static void Quit() { Engine.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
    }

    public static class Random
    {
        /// <summary>
        /// The generator is seeded from GAME_RANDOM_SEED when it parses as an int, unlike Unity,
        /// which seeds through Random.InitState.
        /// </summary>
        private static readonly System.Random rng = int.TryParse(Environment.GetEnvironmentVariable("GAME_RANDOM_SEED"), out int seed)
            ? new System.Random(seed) : new System.Random();

        /// <summary>An int from min (inclusive) to max (exclusive).</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        /// <summary>A float from min to max, both inclusive.</summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    [AttributeUsage(AttributeTargets.All)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) { return name == state || name == "Base Layer." + state; }
    }

    /// <summary>Each state is a one-second clip that starts when Play names it.</summary>
    public class Animator : Behaviour
    {
        private string state = "";
        private float startTime;

        /// <summary>
        /// The layer argument is ignored, unlike Unity, where it picks the animator layer.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            state = stateName;
            startTime = Engine.time - (float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state, normalizedTime = Engine.time - startTime };
        }
    }

    public class ScriptableObject : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() { return text; }
    }

    public class Texture2D : Object
    {
        public int width { get { return 1; } }
        public int height { get { return 1; } }
    }

    /// <summary>A blank placeholder: the game ships no art.</summary>
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture?.name }; }
    }

    /// <summary>Assets from the Resources folder beside the program: ScriptableObjects from JSON of their public fields,
    /// TextAssets from text files, prefabs that the start registered; sprites and textures are blank placeholders.
    /// Paths match case-insensitively and each path loads one shared instance.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static Dictionary<string, string> files;

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        private static Object Load(string path, Type type)
        {
            string key = path.Replace('\\', '/').ToLowerInvariant();
            if (cache.TryGetValue(key, out Object found) && found != null) return found;
            Object asset = null;
            if (type == typeof(Sprite) || type == typeof(Texture2D))
                asset = (Object)Activator.CreateInstance(type);
            else if (Files().TryGetValue(key, out string file))
            {
                string text = File.ReadAllText(file);
                asset = type.IsSubclassOf(typeof(ScriptableObject))
                    ? (Object)JsonConvert.DeserializeObject(text, type)
                    : new TextAsset { text = text };
            }
            if (asset == null) return null;
            asset.name = Path.GetFileName(path);
            return cache[key] = asset;
        }

        /// <summary>Stand-in only: makes a hierarchy a prefab (out of the scene, no lifecycle), loadable under path.</summary>
        public static GameObject AddPrefab(GameObject prefab, string path = null)
        {
            prefab.transform.SetParent(null, false);
            Engine.roots.Remove(prefab);
            prefab.isAsset = true;
            if (path != null) cache[path.ToLowerInvariant()] = prefab;
            return prefab;
        }

        private static Dictionary<string, string> Files()
        {
            if (files != null) return files;
            files = new Dictionary<string, string>();
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    string rel = Path.GetRelativePath(dir, f).Replace('\\', '/');
                    files[rel.Substring(0, rel.Length - Path.GetExtension(rel).Length).ToLowerInvariant()] = f;
                }
            return files;
        }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
