// Stand-in for the Unity engine (no Unity needed): small enums (KeyCode, SendMessageOptions, ScaleMode,
// RigidbodyConstraints) and the static services Debug, Screen, Input and PlayerPrefs.
// Input is fed by the host through public static fields; Screen is a fixed 800x600; Debug writes to stderr;
// PlayerPrefs is kept in a JSON file. Leaves out: every key code but the seven the scripts read, the
// constraints no script sets, touches (touchCount is always 0), joysticks, accelerometer, input managers,
// Debug.DrawLine/Break/asserts, screen resolutions, and every member not used by the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode { C = 1, D, E, P, LeftShift, Return, Space }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public enum ScaleMode { StretchToFill, ScaleToFit }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionY = 1, FreezePositionZ = 2, FreezeRotationX = 4, FreezeRotationY = 8 }

    public static class Debug
    {
        /// <summary>Set by the host to silence all logging.</summary>
        public static bool quiet;
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        static void Write(string prefix, object message)
        {
            if (!quiet) Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    public static class Input
    {
        // State set by the host each frame.
        public static Vector3 mouse;
        public static bool fire1Down, fire1Held, fire1Up;
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && (fire1Held || fire1Down);
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && fire1Down;
        public static bool GetButtonUp(string buttonName) => buttonName == "Fire1" && fire1Up;
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key) || keysDown.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static Vector3 mousePosition => mouse;
        public static bool anyKey => keysHeld.Count > 0 || keysDown.Count > 0 || fire1Held || fire1Down;
        public static bool anyKeyDown => keysDown.Count > 0 || fire1Down;
        public static int touchCount => 0;

        /// <summary>Host helper: forget this frame's keys/axes and edge-triggered fire1 state (fire1Held stays).</summary>
        public static void ClearFrame()
        {
            keysDown.Clear(); keysHeld.Clear(); axes.Clear();
            fire1Down = false; fire1Up = false;
        }
    }

    public static class PlayerPrefs
    {
        static string overridePath, loadedFrom;
        static Dictionary<string, string[]> data; // key -> [kind ("int"/"float"/"string"), value (invariant culture)]

        /// <summary>File backing the prefs: set by host/tests, else $PLAYERPREFS_FILE, else ~/.playerprefs.json.
        /// Setting it drops the in-memory cache so the next access reads that file.</summary>
        public static string path
        {
            get
            {
                if (!string.IsNullOrEmpty(overridePath)) return overridePath;
                string env = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                if (!string.IsNullOrEmpty(env)) return env;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs.json");
            }
            set { overridePath = value; data = null; }
        }

        static Dictionary<string, string[]> Data()
        {
            string p = path;
            if (data != null && loadedFrom == p) return data;
            data = null;
            try { if (File.Exists(p)) data = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(p)); }
            catch (Exception) { data = null; }
            data ??= new Dictionary<string, string[]>();
            loadedFrom = p;
            return data;
        }

        static void Write()
        {
            string p = path;
            string dir = Path.GetDirectoryName(Path.GetFullPath(p));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(p, JsonSerializer.Serialize(Data()));
        }

        static void Set(string key, string kind, string value) { Data()[key] = new[] { kind, value }; Write(); }
        static string Get(string key, string kind)
            => Data().TryGetValue(key, out var e) && e != null && e.Length == 2 && e[0] == kind ? e[1] : null;

        public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "string", value ?? "");

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue)
            => int.TryParse(Get(key, "int"), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue)
            => float.TryParse(Get(key, "float"), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, "string") ?? defaultValue;

        public static bool HasKey(string key) => Data().ContainsKey(key);
        public static void DeleteAll() { Data().Clear(); Write(); }
    }
}
