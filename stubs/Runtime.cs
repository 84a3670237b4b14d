// Stand-in for Unity's runtime services: Time, Input (the host sets the device's readings), Debug (the console),
// PlayerPrefs (kept in a file under Application.persistentDataPath), Application, Screen and Handheld
// (a device: vibration is only logged).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, A }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 acceleration;
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount { get { return touches.Length; } }

        public static bool GetKeyDown(KeyCode key)
        {
            // True for as long as the host leaves the key in keysDown, not only in the frame it
            // was pressed as in Unity.
            return keysDown.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> s_prefs;
        static string s_loadedFrom;

        // Read again whenever the data folder changes, so each saved game is its own.
        static Dictionary<string, object> Prefs
        {
            get
            {
                if (s_prefs == null || s_loadedFrom != Application.persistentDataPath)
                {
                    s_loadedFrom = Application.persistentDataPath;
                    s_prefs = new Dictionary<string, object>();
                    string path = Path.Combine(s_loadedFrom, FileName);
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] part = line.Split('\t');
                            if (part[1] == "int")
                                s_prefs[part[0]] = int.Parse(part[2], CultureInfo.InvariantCulture);
                            else if (part[1] == "float")
                                s_prefs[part[0]] = float.Parse(part[2], CultureInfo.InvariantCulture);
                            else
                                s_prefs[part[0]] = part[2];
                        }
                }
                return s_prefs;
            }
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static void SetFloat(string key, float value) { Prefs[key] = value; }
        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void DeleteAll() { Prefs.Clear(); }

        static T Get<T>(string key, T defaultValue)
        {
            return Prefs.TryGetValue(key, out object value) && value is T found ? found : defaultValue;
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Prefs)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                lines.Add(pair.Key + "\t" + type + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            Directory.CreateDirectory(s_loadedFrom);
            File.WriteAllLines(Path.Combine(s_loadedFrom, FileName), lines);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// A settable field starting at the working folder; Unity's is a read-only path the
        /// platform chooses.
        /// </summary>
        public static string persistentDataPath = Directory.GetCurrentDirectory();

        public static void OpenURL(string url)
        {
            // Only logged; no browser or app is opened, as it is in Unity.
            Debug.Log("Application.OpenURL " + url);
        }

        /// <summary>Written at the end of the frame, as in Unity.</summary>
        public static void CaptureScreenshot(string filename)
        {
            EngineLoop.pendingScreenshot = filename;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// No effect here; in Unity it sets when the device's screen dims.
        /// </summary>
        public static int sleepTimeout;
    }

    public static class Handheld
    {
        static int s_lastFrame = -2;

        // Logged once for a buzz that goes on over consecutive frames.
        public static void Vibrate()
        {
            int gap = Time.frameCount - s_lastFrame;
            if (gap < 0 || gap > 1)
                Debug.Log("Handheld.Vibrate");
            s_lastFrame = Time.frameCount;
        }
    }
}
