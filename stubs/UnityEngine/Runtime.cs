// Stand-in for Unity's runtime services (Time, Debug, Input, GUI, Screen, Application, Resources,
// PlayerPrefs) and its rendering and animation components. There is no renderer and no art:
// a loaded resource is a blank placeholder and the screen is blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Always 0.02 here, the fixed step, while Unity's deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime { get { return fixedDeltaTime; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Debug
    {
        // A release build, as shipped.
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Write(message); }

        public static void LogWarning(object message) { Write("Warning: " + message); }

        public static void LogError(object message) { Write("Error: " + message); }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        private static void Write(object message)
        {
            EngineHost.log.Add("" + message);
            Console.WriteLine(message);
        }
    }

    public enum KeyCode { Escape = 27, D = 100, R = 114 }

    public static class Input
    {
        public static int touchCount { get; internal set; }

        public static bool GetKeyUp(KeyCode key) { return EngineHost.keysUp.Contains(key); }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        // True when the host clicked the button with this text in this frame.
        public static bool Button(Rect position, string text)
        {
            if (EngineHost.guiClick != text) return false;
            EngineHost.guiClick = null;
            return true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 960 by 640 here, unlike Unity, which reports the size of the real screen or
        /// window.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture2D : Object
    {
        private readonly int width;
        private readonly int height;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        // The screen is blank, so the pixels read stay black.
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
                for (int row = 0; row < height; row++) z.Write(new byte[1 + width * 3], 0, 1 + width * 3);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = Be(width).Concat(Be(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray();
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static byte[] Be(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = type.Select(c => (byte)c).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(Be(data.Length), 0, 4);
            s.Write(body, 0, body.Length);
            s.Write(Be((int)~crc), 0, 4);
        }
    }

    public class Camera : Behaviour
    {
        // The first active camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }
    }

    // No art: Play records the clip it was asked for.
    public class Animation : Behaviour
    {
        private string playing;

        public bool Play(string animation)
        {
            playing = animation;
            // Always true here, even for a clip the object does not have, unlike Unity, which
            // returns false when there is no such animation.
            return true;
        }

        /// <summary>
        /// No clip ever ends here, so this stays true until another Play, while in Unity it turns
        /// false once a clip that does not loop has finished.
        /// </summary>
        public bool IsPlaying(string name) { return playing == name; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public class ParticleEmitter : Component { }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

        // Missing art: a blank prefab named after the last path segment, kept out of the scene.
        public static Object Load(string path)
        {
            GameObject prefab;
            if (!cache.TryGetValue(path, out prefab))
            {
                prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
                prefab.AddComponent<Animation>();
                prefab.AddComponent<MeshRenderer>();
                cache[path] = prefab;
            }
            return prefab;
        }

        /// <summary>
        /// The type argument is ignored here; Unity returns only an asset of that type at the path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) { return Load(path); }
    }

    public class AsyncOperation
    {
        public bool isDone { get { return progress >= 1; } }
        public float progress { get; internal set; } = 0.9f;
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "./persistent"; }
        }

        // The scene is swapped at the end of the frame.
        public static void LoadLevel(string name) { EngineHost.pendingLevel = name; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return EngineHost.pendingOperation = new AsyncOperation();
        }
    }

    // Kept in memory and written through to one file in persistentDataPath, read on first use.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;

        internal static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                            values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
                }
                return values;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.ContainsKey(key) ? int.Parse(Values[key]) : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            return Values.ContainsKey(key) ? Values[key] : defaultValue;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + kv.Value));
        }
    }
}
