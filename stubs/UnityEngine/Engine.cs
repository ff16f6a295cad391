// Stand-in for the game engine's runtime (namespace UnityEngine): the time, screen, input, saved
// settings and application services that the scripts read, and the player loop that the host (the
// example program, or a test) runs frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();

        // Replaces the current level with the one named; set by the host.
        public static Action<string> loadLevel;

        // One frame: Start once on each behaviour before its first Update, then FixedUpdate (only
        // while time runs), Update and LateUpdate on enabled behaviours, objects in the order they
        // were created. A level asked for in the frame replaces the current one at its end. The
        // frame's input is then cleared, but for the axes.
        public static void Frame(float frameTime = 0.02f)
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var o in objects.ToArray())
                foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => !b.started).ToArray())
                    if (o.activeInHierarchy && objects.Contains(o))
                    {
                        b.started = true;
                        b.Call("Start");
                    }
            if (Time.timeScale > 0)
                Send("FixedUpdate");
            Send("Update");
            Send("LateUpdate");
            Input.keysDown.Clear();
            Input.touches = new Touch[0];
            var level = Application.levelToLoad;
            Application.levelToLoad = null;
            if (level != null)
                loadLevel(level);
        }

        static void Send(string message)
        {
            foreach (var o in objects.ToArray())
                if (objects.Contains(o) && o.activeInHierarchy)
                    foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray())
                        b.Call(message);
        }

        // Forgets every object and setting, for a new run.
        public static void Reset()
        {
            objects.Clear();
            PlayerPrefs.DeleteAll();
            Input.axes.Clear();
            Input.keysDown.Clear();
            Input.touches = new Touch[0];
            Time.time = 0;
            Time.timeScale = 1;
            Application.levelToLoad = Application.lastURL = null;
            Application.isQuitting = false;
            AudioSource.lastClipAtPoint = null;
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720, sleepTimeout;
    }

    public enum KeyCode { None, C, M, N, Escape, LeftArrow, RightArrow }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyDown(string name) { KeyCode key; return Enum.TryParse(name, true, out key) && GetKeyDown(key); }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { object v; return values.TryGetValue(key, out v) ? v as string ?? "" : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    // Level loads, links and quitting are recorded for the host.
    public static class Application
    {
        public static RuntimePlatform platform;
        public static string loadedLevelName, levelToLoad, lastURL;
        public static bool isQuitting;
        public static void LoadLevel(string name) { levelToLoad = name; }
        public static void LoadLevelAsync(string name) { levelToLoad = name; }
        public static void OpenURL(string url) { lastURL = url; }
        public static void Quit() { isQuitting = true; }
    }
}
