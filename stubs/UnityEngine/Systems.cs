// Stand-in for the Unity engine, which can't run here: screen, time, input, the application, saved
// prefs and downloads. What the host sets is public here; the scripts only read it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>The screen's size in GUI points; as in the engine, a script's constructor can't read it.</summary>
    public static class Screen
    {
        internal static bool constructing;

        public static int width { get { allowed("get_width"); return 1280; } }
        public static int height { get { allowed("get_height"); return 720; } }

        static void allowed(string member)
        {
            if (constructing)
                throw new InvalidOperationException(member + " is not allowed to be called from a MonoBehaviour constructor (or instance field initializer), call it in Awake or Start instead.");
        }
    }

    /// <summary>Frame time, scaled by timeScale, and game time for delayed destroys.</summary>
    public static class Time
    {
        public static float deltaTime;
        public static float smoothDeltaTime;
        public static float timeScale = 1f;
        public static float time;
    }

    public enum KeyCode { None, Escape, UpArrow }

    /// <summary>The input that the host feeds: keys held, keys released this frame, axes, touches and tilt.</summary>
    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static HashSet<KeyCode> released = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static int touchCount;
        public static Vector3 acceleration;

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return released.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    /// <summary>
    /// The platform, the level the host loaded, and links: with no browser or store here, OpenURL
    /// prints the link.
    /// </summary>
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int loadedLevel;
        public static string loadedLevelName;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        /// <summary>The host loads the level at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            Host.pendingLevel = index;
        }
    }

    /// <summary>
    /// Ints and strings kept in the file that PLAYERPREFS_FILE names (playerprefs.txt in the working
    /// folder without it), one "key TAB value" a line, written at each change.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values;

        static Dictionary<string, string> prefs()
        {
            string named = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
            if (named != file)
            {
                file = named;
                values = new Dictionary<string, string>();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                        values[line.Split('\t')[0]] = line.Substring(line.IndexOf('\t') + 1);
            }
            return values;
        }

        static void set(string key, string value)
        {
            prefs()[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key)
        {
            return prefs().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return prefs().TryGetValue(key, out string value) && int.TryParse(value, out int i) ? i : 0;
        }

        public static string GetString(string key)
        {
            return prefs().TryGetValue(key, out string value) ? value : "";
        }

        public static void SetInt(string key, int value)
        {
            set(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            set(key, value);
        }
    }

    /// <summary>
    /// A download, read at once from the folder that WWW_FOLDER names: the file named by the URL's
    /// last path segment stands in for the server. Without the setting or the file, error is set, as
    /// on a device that is offline.
    /// </summary>
    public class WWW
    {
        public bool isDone = true;
        public string error;
        public string text = "";
        public byte[] bytes;

        public WWW(string url)
        {
            string folder = Environment.GetEnvironmentVariable("WWW_FOLDER");
            string path = folder == null ? null : Path.Combine(folder, url.Substring(url.LastIndexOf('/') + 1));
            if (path == null || !File.Exists(path))
            {
                error = "Could not resolve host";
                return;
            }
            bytes = File.ReadAllBytes(path);
            text = Encoding.UTF8.GetString(bytes);
        }

        /// <summary>Takes the width and height of the downloaded PNG.</summary>
        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (bytes == null || bytes.Length < 24 || Encoding.ASCII.GetString(bytes, 1, 3) != "PNG")
                return;
            tex.width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
            tex.height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
        }
    }
}
