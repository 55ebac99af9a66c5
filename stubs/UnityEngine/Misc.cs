// Stand-in for Unity's Input, KeyCode, Touch, PlayerPrefs, Application, Debug, SystemInfo, Gizmos and the inspector attributes: the mouse is set by the host, prefs live in a file, logs go to standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode
    {
        Mouse0 = 323
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
    }

    /// <summary>
    /// Only the mouse position and its left button (button 0, KeyCode.Mouse0), set by the host with
    /// SetMouse; there are no touches. Down and up edges last until the end of the next frame.
    /// </summary>
    public static class Input
    {
        private static bool held;
        private static bool pressed;
        private static bool released;
        private static Vector3 position;

        public static Vector3 mousePosition
        {
            get { return position; }
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        /// <summary>
        /// For the host: moves the mouse and holds or lets go of the left button.
        /// </summary>
        public static void SetMouse(bool down, Vector3 mousePosition)
        {
            position = mousePosition;
            pressed |= down && !held;
            released |= !down && held;
            held = down;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressed;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && released;
        }

        public static bool GetKey(KeyCode key)
        {
            return key == KeyCode.Mouse0 && held;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Mouse0 && pressed;
        }

        internal static void EndFrame()
        {
            pressed = false;
            released = false;
        }

        internal static void Clear()
        {
            held = false;
            pressed = false;
            released = false;
            position = Vector3.zero;
        }
    }

    /// <summary>
    /// Int and string values by key, read lazily from PlayerPrefs.txt in
    /// Application.persistentDataPath and written there by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string[]> values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        /// <summary>
        /// Each key holds [kind, value as text], kind "int" or "string".
        /// </summary>
        private static Dictionary<string, string[]> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string[]>();
                }
                return values;
            }
        }

        private static string Get(string key, string kind)
        {
            string[] entry;
            return Values.TryGetValue(key, out entry) && entry[0] == kind ? entry[1] : null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string text = Get(key, "int");
            return text != null ? int.Parse(text, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, "string") ?? defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = new[] { "int", value.ToString(CultureInfo.InvariantCulture) };
        }

        public static void SetString(string key, string value)
        {
            Values[key] = new[] { "string", value };
        }

        public static void Save()
        {
            JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, options));
        }

        /// <summary>
        /// Forgets unsaved values; the next use reads the file again.
        /// </summary>
        internal static void Unload()
        {
            values = null;
        }
    }

    public static class Application
    {
        /// <summary>
        /// True: the game runs as in the editor.
        /// </summary>
        public static bool isEditor
        {
            get { return true; }
        }

        /// <summary>
        /// The folder named by the environment variable GAME_DATA_DIR, else the working directory.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Directory.GetCurrentDirectory(); }
        }
    }

    /// <summary>
    /// Every log line goes to standard output as it happens.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message != null ? message.ToString() : "Null");
        }
    }

    public static class SystemInfo
    {
        public static string deviceName
        {
            get { return Environment.MachineName; }
        }
    }

    public static class Gizmos
    {
        public static void DrawIcon(Vector3 center, string name, bool allowScaling)
        {
        }
    }

    /// <summary>
    /// Marks a private field as serialized: copied by Instantiate.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}
