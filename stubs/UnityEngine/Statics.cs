// Stand-in for Unity's static services (Time, PlayerPrefs, Application, Resources, Debug, Input,
// Handheld) and coroutine types; the host's side of them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
        public static int frameCount;
        public static int captureFramerate;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(Host.PrefsPath))
                    foreach (string line in File.ReadAllLines(Host.PrefsPath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        values[p[0]] = p[1] == "f" ? (object)float.Parse(p[2], CultureInfo.InvariantCulture) : int.Parse(p[2], CultureInfo.InvariantCulture);
                    }
                return values;
            }
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in Values)
                lines.Add(kv.Key + "\t" + (kv.Value is float ? "f" : "i") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(Host.PrefsPath, lines);
        }
        internal static void Forget() { values = new Dictionary<string, object>(); }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static void LoadLevel(string name) { World.pendingLoad = name; }
        public static void Quit() { Host.QuitRequested = true; }
        public static void CaptureScreenshot(string filename) { File.WriteAllBytes(filename, Host.BlankPng); }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance) { return new Material { name = path }; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static Dictionary<KeyCode, int> released = new Dictionary<KeyCode, int>();
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return released.TryGetValue(key, out int f) && f == Time.frameCount; }
    }

    public static class Handheld
    {
        public static void Vibrate() { Host.Vibrations++; }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal float resumeAt;
        internal bool done;
    }
}
