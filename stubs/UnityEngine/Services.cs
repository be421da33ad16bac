// Stand-in for the Unity engine: time, input, logging, the application, saved preferences, JSON,
// scenes and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelLoadTime);

        /// <summary>
        /// Inside FixedUpdate and the physics messages this is the fixed step.
        /// </summary>
        public static float deltaTime => Engine.inFixedStep ? Engine.FixedStep : Engine.frameDelta;
    }

    public enum KeyCode { None, R, Insert, Home, Mouse0 }

    /// <summary>
    /// A press made by the host is seen in the next frame only; a held key stays down until released.
    /// "Fire1" is the left mouse button.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static GameObject hovered;

        public static Vector3 mousePosition { get; internal set; }

        internal static void Reset()
        {
            pressed.Clear();
            down.Clear();
            held.Clear();
            hovered = null;
            mousePosition = Vector3.zero;
        }

        internal static void Press(KeyCode key) => pressed.Add(key);

        internal static void Hold(KeyCode key, bool isHeld)
        {
            if (isHeld && held.Add(key)) pressed.Add(key);
            if (!isHeld) held.Remove(key);
        }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetMouseButtonDown(int button) => button == 0 && down.Contains(KeyCode.Mouse0);

        static KeyCode Button(string buttonName) =>
            buttonName == "Fire1" ? KeyCode.Mouse0 : throw new ArgumentException("Input Button " + buttonName + " is not setup.");

        public static bool GetButtonDown(string buttonName) => down.Contains(Button(buttonName));

        public static bool GetButton(string buttonName)
        {
            KeyCode key = Button(buttonName);
            return held.Contains(key) || down.Contains(key);
        }

        /// <summary>
        /// Before Update: OnMouseExit and OnMouseEnter as the pointer moves over colliders, and
        /// OnMouseDown to the object under the pointer when the left button goes down.
        /// </summary>
        internal static void SendMouseEvents()
        {
            Camera camera = Camera.main;
            GameObject under = null;
            if (camera != null)
            {
                Vector2 point = camera.ScreenToWorldPoint(mousePosition);
                under = Engine.Components().OfType<Collider2D>()
                    .Where(c => c.Live && c.Contains(point))
                    .OrderBy(c => c.transform.position.z).ThenByDescending(c => c.gameObject.serial)
                    .Select(c => c.gameObject).FirstOrDefault();
            }
            if (hovered != under)
            {
                if (hovered != null) Engine.SendToObject(hovered, "OnMouseExit", null);
                hovered = under;
                if (under != null) Engine.SendToObject(under, "OnMouseEnter", null);
            }
            if (under != null && GetMouseButtonDown(0)) Engine.SendToObject(under, "OnMouseDown", null);
        }
    }

    /// <summary>
    /// Logs go to standard error, as a player's log would, so standard output stays the program's.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Application
    {
        internal static string streamingAssets;
        internal static bool quitAsked;

        /// <summary>
        /// The StreamingAssets folder beside the running assembly, unless the host points elsewhere.
        /// </summary>
        public static string streamingAssetsPath =>
            streamingAssets ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static void Quit() => quitAsked = true;
    }

    /// <summary>
    /// Saved preferences, kept in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void DeleteAll() => ints.Clear();
    }

    /// <summary>
    /// Public fields by their exact names; a key the text lacks leaves the field as it was.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    public class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min;
        public readonly float max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : PropertyAttribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// Scenes are names in the host's build list; a load takes effect at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        internal static List<string> buildList = new List<string>();
        internal static Scene active = new Scene { name = "", buildIndex = -1 };
        static int? pending;

        internal static void Reset()
        {
            buildList.Clear();
            active = new Scene { name = "", buildIndex = -1 };
            pending = null;
        }

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= buildList.Count)
            {
                Debug.LogError("Cannot load scene: Invalid scene with build index " + sceneBuildIndex);
                return;
            }
            pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            int index = buildList.IndexOf(sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pending = index;
        }

        internal static void FinishLoad()
        {
            if (pending == null) return;
            int index = pending.Value;
            pending = null;
            Engine.UnloadScene();
            active = new Scene { name = buildList[index], buildIndex = index };
        }
    }
}
