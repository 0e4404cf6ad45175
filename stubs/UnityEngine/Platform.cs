// Stand-in for Unity's platform services: logging, screen, application, saved preferences, vibration, screenshots, scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            // Messages go to standard output after a prefix word, while Unity writes them to its
            // own log.
            Console.Out.WriteLine("log " + message);
        }

        public static void LogWarning(object message)
        {
            Console.Out.WriteLine("warning " + message);
        }

        public static void LogError(object message)
        {
            Console.Out.WriteLine("error " + message);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields in this stub, while in Unity width and height are
        /// read-only properties that follow the real screen.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>
        /// Both paths can be set here and start as the working directory, while in Unity they are
        /// read-only and set by the engine.
        /// </summary>
        public static string dataPath { get; set; } = Directory.GetCurrentDirectory();
        public static string persistentDataPath { get; set; } = Directory.GetCurrentDirectory();

        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("url " + url);
        }
    }

    // Kept in PlayerPrefs.txt under Application.persistentDataPath, one "key<TAB>value" line per
    // entry, with backslash, tab, newline and carriage return escaped. Every value is stored as
    // text; GetInt and GetFloat parse it and give the default when it does not parse.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    values = new Dictionary<string, string>();
                    loadedFrom = path;
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab < 0)
                                continue;
                            values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                    }
                }
                return values;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string text;
            int value;
            if (Values.TryGetValue(key, out text) && int.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value))
                return value;
            return defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string text;
            float value;
            if (Values.TryGetValue(key, out text) && float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
                return value;
            return defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            // Each Set call writes the file at once, while Unity keeps changes in memory until
            // Save or quit. In Unity, reading a key with a type other than the one it was set with
            // gives the default, while here the stored text is parsed.
            Save();
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in Values)
                text.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
            string path = FilePath;
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            File.WriteAllText(path, text.ToString());
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    switch (s[i])
                    {
                        case 't': text.Append('\t'); break;
                        case 'n': text.Append('\n'); break;
                        case 'r': text.Append('\r'); break;
                        default: text.Append(s[i]); break;
                    }
                }
                else
                {
                    text.Append(s[i]);
                }
            }
            return text.ToString();
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.Out.WriteLine("vibrate");
        }
    }

    public static class ScreenCapture
    {
        // A 1x1 transparent PNG: nothing is rendered, so the file only marks that a shot was taken.
        static readonly byte[] blankPng =
        {
            0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
            0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x06, 0x00, 0x00, 0x00, 0x1F, 0x15, 0xC4,
            0x89, 0x00, 0x00, 0x00, 0x0B, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0x60, 0x00, 0x02, 0x00,
            0x00, 0x05, 0x00, 0x01, 0x7A, 0x5E, 0xAB, 0x3F, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44,
            0xAE, 0x42, 0x60, 0x82
        };

        public static void CaptureScreenshot(string filename, int superSize)
        {
            // superSize is ignored and the file is written at once, while Unity renders the shot
            // at the end of the frame.
            File.WriteAllBytes(filename, blankPng);
            Console.Out.WriteLine("screenshot " + filename);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            // The scene name is only printed and nothing is loaded.
            Console.Out.WriteLine("scene " + sceneName);
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }
}
