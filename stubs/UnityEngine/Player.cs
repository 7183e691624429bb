// Stand-in for Unity's player services (UnityEngine): time, input, application, log, screen, prefs and scene loading.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Each frame lasts a fixed 0.02 seconds here, unlike Unity, where deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode { Space, Escape, Mouse0 }

    public enum TextAnchor { MiddleLeft, MiddleRight }

    /// <summary>True in the frame of a press.</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => Engine.keysDown.Contains(KeyCode.Mouse0 + button);
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("Application.OpenURL " + url); }

        /// <summary>The frame ends, then OnApplicationQuit goes to all and the host stops.</summary>
        public static void Quit()
        {
            Engine.Print("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message?.ToString()); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed numbers here; Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    /// <summary>Kept in memory, and in playerprefs.json under the host's --data folder.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
        }

        static Store store = new Store();

        static string FilePath => Engine.DataDirectory == null ? null : Path.Combine(Engine.DataDirectory, "playerprefs.json");

        internal static void Load()
        {
            store = FilePath != null && File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        }

        static void Save()
        {
            if (FilePath != null)
                File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }

        public static string GetString(string key) => store.Strings.TryGetValue(key, out string value) ? value : "";
        public static int GetInt(string key, int defaultValue) => store.Ints.TryGetValue(key, out int value) ? value : defaultValue;
        /// <summary>
        /// Each set writes the file at once; Unity writes on PlayerPrefs.Save or on quit.
        /// </summary>
        public static void SetString(string key, string value) { store.Strings[key] = value; Save(); }
        public static void SetInt(string key, int value) { store.Ints[key] = value; Save(); }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        internal string scene;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scenes are the host's builders, by name; a switch happens at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        /// <summary>progress rises to 0.9 over a few frames and waits there for allowSceneActivation.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation { scene = sceneName };
            Engine.LoadSceneAsync(operation);
            return operation;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Text : Component
    {
        public string text = "";
        public Color color = Color.black;
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
    }

    public class InputField : Component
    {
        public string text = "";
    }
}
