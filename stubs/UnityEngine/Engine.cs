// A stand-in for the Unity engine's time, input, log, saved preferences, resources, screen, application, quality
// settings and camera: only the members that the game's scripts and the host call. The host (Host.cs) sets them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityHost;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime => 0.02f;
        /// <summary>
        /// Every frame lasts 0.02 s here, unlike Unity, where deltaTime is the measured frame time.
        /// </summary>
        public static float deltaTime => fixedDeltaTime;
        public static float time => (float)Host.now;
    }

    public enum KeyCode { Space = 32 }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static Vector2? touch;

        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// At most one touch here; Unity reports every finger on the screen.
        /// </summary>
        public static int touchCount => touch == null ? 0 : 1;

        public static Touch GetTouch(int index)
        {
            if (touch == null || index != 0) throw new ArgumentException("Index out of bounds.");
            return new Touch { position = touch.Value };
        }
    }

    public static class Debug
    {
        static StreamWriter log;
        static string logPath;

        // Written to the player log file that the host names, not to the console.
        public static void Log(object message)
        {
            if (log == null || logPath != Host.LogPath)
            {
                log?.Dispose();
                logPath = Host.LogPath;
                log = new StreamWriter(logPath, true) { AutoFlush = true };
            }
            log.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedPath;

        // Kept in a file (key, tab, value a line) so that they last from one run to the next.
        static Dictionary<string, string> Values()
        {
            if (values == null || loadedPath != Host.PlayerPrefsPath)
            {
                loadedPath = Host.PlayerPrefsPath;
                values = File.Exists(loadedPath)
                    ? File.ReadAllLines(loadedPath).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return values;
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            File.WriteAllLines(loadedPath, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Values().TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values().TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;

        /// <summary>
        /// The fullscreen argument is ignored here; Unity switches the window mode with it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum RuntimePlatform { LinuxPlayer = 13, IPhonePlayer = 8 }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public enum CameraClearFlags { Skybox = 1, Depth = 3 }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public float depth;
    }
}
