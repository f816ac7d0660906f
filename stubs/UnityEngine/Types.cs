// Stand-in for the Unity engine's value types, assets, audio, coroutine yields, asset bundles,
// scene manager and utilities: only the members that the project, the Player and the tests call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        /// <summary>
        /// t is not clamped here, unlike Unity's Lerp, which clamps it to 0..1; a t of 2 gives a
        /// point past b.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 size => new Vector2(width, height);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>The window's size; a test sets the width as a resize would.</summary>
    public static class Screen
    {
        public static int width { get; set; } = 1920;
        /// <summary>
        /// This is fixed at 1080 whatever the window, where Unity reports the real height.
        /// </summary>
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception e) => Console.Error.WriteLine(e);
    }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>The folder for saves; tests point it at a temporary folder.</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Saves");
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft writes public properties as well as fields and skips private fields marked
        /// SerializeField, unlike Unity's JsonUtility. Replace makes a list from the JSON take the
        /// place of the existing one rather than being appended to it.
        /// </summary>
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, settings);
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public enum TextAnchor { UpperLeft, LowerCenter }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }

    public struct TextGenerationSettings
    {
        public int fontSize;
    }

    /// <summary>No renderer: a line is half the font size wide per character.</summary>
    public class TextGenerator
    {
        public float GetPreferredWidth(string str, TextGenerationSettings settings) =>
            (str ?? "").Split('\n').Max(l => l.Length) * settings.fontSize / 2f;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A silent clip: a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; }
    }

    /// <summary>Records what plays; a clip plays for its length of game time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [NonSerialized] float startedAt = float.NegativeInfinity;

        public bool isPlaying => clip != null && Engine.time < startedAt + clip.length;
        public void Play() => startedAt = Engine.time;
        public void Stop() => startedAt = float.NegativeInfinity;
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }

    public class Canvas : Behaviour
    {
        /// <summary>
        /// This does nothing, where Unity recalculates the layout of every canvas.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
        internal bool done, endOfFrame;
        internal float resumeAt;
        internal int frame;
        internal Func<bool> until;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    /// <summary>Serves the assets that the host registers for a bundle path, as a build packs them.</summary>
    public class AssetBundle : Object
    {
        static readonly Dictionary<string, Dictionary<string, Func<Object>>> bundles = new Dictionary<string, Dictionary<string, Func<Object>>>();
        Dictionary<string, Func<Object>> assets;

        public static void Register(string path, string assetName, Func<Object> make)
        {
            string key = Path.GetFullPath(path);
            if (!bundles.ContainsKey(key)) bundles[key] = new Dictionary<string, Func<Object>>();
            bundles[key][assetName] = make;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            bool found = bundles.TryGetValue(Path.GetFullPath(path), out Dictionary<string, Func<Object>> assets);
            if (!found) Debug.Log("Unable to open archive file: " + path);
            // The request is done at once and each call gives a fresh bundle, where Unity loads
            // asynchronously and refuses a bundle that is already loaded.
            return new AssetBundleCreateRequest { isDone = true, assetBundle = found ? new AssetBundle { name = path, assets = assets } : null };
        }

        /// <summary>
        /// make runs on every load, so two loads of one name can give two objects, where Unity
        /// hands back the same asset.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync(string name) =>
            new AssetBundleRequest { isDone = true, asset = assets.TryGetValue(name, out Func<Object> make) ? make() : null };
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect on the next frame, as in Unity.</summary>
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
