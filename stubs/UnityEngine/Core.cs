// Stand-in for Unity's static services: Debug, Time, Application, Screen, PlayerPrefs (a file under
// Application.persistentDataPath), JsonUtility (Newtonsoft.Json), Resources (a real src/Resources folder and
// placeholders), Camera, Input, the device, the inspector attributes and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static partial class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public static partial class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = Engine.FrameStep;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// In Unity this is wall-clock seconds since startup; here it grows only as simulated
        /// frames advance, so it always equals unscaledTime.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledTime += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static partial class Application
    {
        /// <summary>The folder of PlayerPrefs and saved files: UNITY_PERSISTENT_DATA_PATH, else a folder in the temp dir.</summary>
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "fishgame-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>
        /// Always LinuxPlayer here, whatever machine runs the code; Unity reports the real
        /// platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int targetFrameRate { get; set; }
    }

    public static partial class Screen
    {
        /// <summary>
        /// Settable here with a fixed portrait default, unlike Unity, where Screen.width and
        /// Screen.height are read-only and come from the display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; }
    }

    public static partial class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static partial class PlayerPrefs
    {
        private static Dictionary<string, object> _values;
        private static string _file;

        private static Dictionary<string, object> Values
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (_values == null || _file != file)
                {
                    _file = file;
                    _values = File.Exists(file)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)) ?? new Dictionary<string, object>()
                        : new Dictionary<string, object>();
                }
                return _values;
            }
        }

        internal static void Reload()
        {
            _values = null;
        }

        /// <summary>
        /// Every set writes the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save or quit.
        /// </summary>
        private static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(_file ?? Path.Combine(Application.persistentDataPath, "playerprefs.json"), JsonConvert.SerializeObject(Values));
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Values.TryGetValue(key, out v) && (v is long || v is int) ? Convert.ToInt32(v) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return Values.TryGetValue(key, out v) && (v is double || v is float) ? Convert.ToSingle(v) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue;
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static partial class JsonUtility
    {
        /// <summary>Unity's rules: public fields and [SerializeField] private fields, no properties.</summary>
        private class FieldsResolver : DefaultContractResolver
        {
            /// <summary>
            /// Unlike Unity's JsonUtility, a field's type is not checked here, so dictionaries and
            /// other types Unity leaves out are written and read too.
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !f.IsNotSerialized)
                    .Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsResolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public static string ToJson(object obj) { return ToJson(obj, false); }

        /// <summary>
        /// Newtonsoft also writes a top-level array or primitive, which Unity's JsonUtility does
        /// not support.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject(json, type, Settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, Settings);
        }
    }

    public static partial class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>The game's Resources folder: UNITY_RESOURCES_PATH, else src/Resources found above the program.</summary>
        public static string Root
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
                if (!string.IsNullOrEmpty(p)) return p;
                for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                {
                    var candidate = Path.Combine(d.FullName, "src", "Resources");
                    if (Directory.Exists(candidate)) return candidate;
                }
                return Path.Combine(AppContext.BaseDirectory, "Resources");
            }
        }

        internal static void ClearCache()
        {
            cache.Clear();
        }

        private static string DataFile(string path)
        {
            var dir = Path.GetDirectoryName(Path.Combine(Root, path));
            var name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, name + ".*").FirstOrDefault();
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>
        /// Unity returns null for a path with no asset; here only a TextAsset load without a file
        /// gives null, while a GameObject, component, ScriptableObject or other type (including
        /// Object with no file) gets a placeholder.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            Object found;
            if (cache.TryGetValue(key, out found) && !Object.IsNull(found)) return found;
            string file = DataFile(path);
            Object asset;
            if (type == typeof(TextAsset) || (type == typeof(Object) && file != null))
            {
                if (file == null) return null;
                asset = new TextAsset(File.ReadAllText(file));
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                asset = (Object)Activator.CreateInstance(type);
                if (file != null) JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
            }
            else if (type == typeof(GameObject) || type == typeof(Object))
            {
                asset = Engine.MakePrefab(path);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                var prefab = Engine.MakePrefab(path);
                asset = prefab.GetComponent(type) ?? prefab.AddComponent(type);
            }
            else
            {
                asset = (Object)Activator.CreateInstance(Engine.ConcreteType(type) ?? type);
            }
            asset.name = Path.GetFileName(path);
            cache[key] = asset;
            return asset;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public partial class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public partial class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public partial class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class RequireComponent : Attribute
    {
        public readonly Type[] types;
        public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public partial class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera"));
            }
        }

        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; }

        /// <summary>As Unity's orthographic camera: the screen spans 2 × orthographicSize world units high around the
        /// camera's position, z is the distance in front of it. (Only the eat-fish scene's world asks; UI stays in
        /// screen pixels.)</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            var local = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
            return transform.rotation * local + transform.position;
        }

        /// <summary>The stand-in's screen and world coordinates are the same here (1 unit = 1 pixel).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public enum KeyCode { A = 97, D = 100 }
    public enum TouchPhase { Began, Moved }

    public partial struct Touch
    {
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>The device's input: no touches or keys unless the player sets them.</summary>
    public static partial class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// Always false here, unlike Unity, which reports the real mouse buttons; only touches,
        /// keys and mousePosition can be set.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public static partial class ColorUtility
    {
        /// <summary>Parses "#RRGGBB" or "#RRGGBBAA".</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = Color.white;
            // Unity also accepts "#RGB", "#RGBA" and color names such as "red"; here only the 7-
            // and 9-character hex forms parse.
            if (string.IsNullOrEmpty(htmlString) || htmlString[0] != '#' || (htmlString.Length != 7 && htmlString.Length != 9)) return false;
            uint v;
            if (!uint.TryParse(htmlString.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out v)) return false;
            if (htmlString.Length == 7) v = (v << 8) | 0xFF;
            color = new Color((v >> 24 & 0xFF) / 255f, (v >> 16 & 0xFF) / 255f, (v >> 8 & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }
    }

    public static partial class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    /// <summary>The Android bridge; this machine is no Android device, so calls do nothing.</summary>
    public partial class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void CallStatic(string methodName, params object[] args) { }
        public void Dispose() { }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public partial class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static partial class SceneManager
    {
        /// <summary>The load happens at the end of the current frame, as in Unity.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestScene(Engine.SceneNames[sceneBuildIndex]);
        }
    }
}
