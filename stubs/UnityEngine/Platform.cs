// Stand-in for Unity (not Unity's code): time, input, the screen, settings, saved prefs and scene
// loading, as the game's scripts use them. Each effect a player would see or hear outside the
// scene prints a line. Unity cannot run here; see README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Fixed at 1/60 s here, so every frame counts as one sixtieth of a second; Unity measures
        /// the real time each frame took.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static double timeAsDouble => frameCount / 60.0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine(exception);
        internal static void Effect(string kind, object what) => Console.WriteLine("[" + kind + "] " + what);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void OpenURL(string url) => Debug.Effect("url", url);

        /// <summary>
        /// Unlike Unity, where Quit ends the player, this stub only prints a line and raises
        /// quitting; the program goes on.
        /// </summary>
        public static void Quit()
        {
            Debug.Effect("quit", "the application quits");
            quitting?.Invoke();
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public struct Resolution
    {
        public int width, height;
    }

    // A stand-in monitor with a few modes.
    public static class Screen
    {
        static bool full = true;
        public static Resolution[] resolutions => new[] { Mode(1280, 720), Mode(1600, 900), Mode(1920, 1080), Mode(2560, 1440) };
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static bool fullScreen
        {
            get => full;
            set
            {
                full = value;
                Debug.Effect("screen", "fullscreen " + value);
            }
        }

        /// <summary>
        /// Applies at once here; Unity applies a resolution change only when the current frame
        /// ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            (Screen.width, Screen.height, full) = (width, height, fullscreen);
            Debug.Effect("screen", width + " x " + height + ", fullscreen " + fullscreen);
        }

        static Resolution Mode(int width, int height) => new Resolution { width = width, height = height };
    }

    public static class QualitySettings
    {
        static int vSync;

        public static void SetQualityLevel(int index) => Debug.Effect("quality", "level " + index);

        public static int vSyncCount
        {
            get => vSync;
            set
            {
                vSync = value;
                Debug.Effect("vsync", value);
            }
        }
    }

    /// <summary>
    /// Kept as key=value lines in the file $UNITY_PLAYERPREFS, else ~/.unity_playerprefs, so that
    /// they outlive the program.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;

        static string FilePath => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity_playerprefs");

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(FilePath)
            ? File.ReadLines(FilePath).Select(line => line.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key) => Prefs.TryGetValue(key, out var value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number : 0;
        public static float GetFloat(string key) => Prefs.TryGetValue(key, out var value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : 0;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.Delete(FilePath);
        }

        /// <summary>
        /// Each set rewrites the whole file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting writes them.
        /// </summary>
        static void Set(string key, string value)
        {
            Prefs[key] = value;
            File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum KeyCode
    {
        None,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Escape, Tab, Space, Return,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        UpArrow, DownArrow, RightArrow, LeftArrow,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static float mouseX, mouseY;

        // The host's side: what the keyboard and the mouse do before the next frame.
        public static void Press(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
            up.Add(key);
        }

        public static void MoveMouse(float x, float y) => (mouseX, mouseY) = (x, y);

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseX = mouseY = 0;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>
        /// Horizontal and Vertical come back raw here, jumping straight between -1, 0 and 1; Unity
        /// smooths GetAxis for keys by the axis settings.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : GetAxisRaw(axisName);

        public static float GetAxisRaw(string axisName) => axisName switch
        {
            "Horizontal" => Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow),
            "Vertical" => Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow),
            _ => throw new ArgumentException("Input Axis " + axisName + " is not setup"),
        };

        static float Axis(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
    }

    public class AsyncOperation
    {
        internal readonly int sceneBuildIndex;
        internal AsyncOperation(int sceneBuildIndex) { this.sceneBuildIndex = sceneBuildIndex; }
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // What each scene file of the build holds, by index; the host registers them.
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static AsyncOperation loading;

        /// <summary>
        /// Loads immediately here; Unity finishes a LoadScene in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Unload();
            scenes[sceneBuildIndex]();
            Debug.Effect("scene", sceneBuildIndex + " loaded");
            Engine.Wake();
        }

        // The progress climbs to 0.9 over three frames; the next frame swaps the scenes.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => loading = new AsyncOperation(sceneBuildIndex);

        internal static void Step()
        {
            if (loading == null)
                return;
            if (loading.progress < 0.9f)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
                return;
            }
            var done = loading;
            loading = null;
            LoadScene(done.sceneBuildIndex);
            done.isDone = true;
        }
    }
}
