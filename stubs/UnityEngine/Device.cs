// Stand-in for the Unity engine's clock, storage, sensors and device, not the engine: what the
// device would do is printed on standard output, one line each; the log goes to standard error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        internal static float unscaledTime;

        internal static void Advance(float frame)
        {
            deltaTime = frame * timeScale;
            time += deltaTime;
            unscaledTime += frame;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = time = unscaledTime = 0;
        }
    }

    /// <summary>
    /// Kept in a file in the working folder: read at first use, written by Save and by Quit.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = File.Exists(FileName)
                        ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            prefs = new Dictionary<string, int>();
        }

        internal static void Unload()
        {
            prefs = null;
        }
    }

    public static class Input
    {
        // The phone's tilt sensor; the host's part sets it.
        public static Vector3 acceleration;
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        // The device the game runs on; the host's part sets it.
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static event Action quitting;

        public static void Quit()
        {
            PlayerPrefs.Save();
            Console.WriteLine("quit");
            quitting?.Invoke();
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("vibrate");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("error: " + message);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// One AudioClip for each file in the folder Resources/path beside the program.
        /// </summary>
        public static Object[] LoadAll(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            return Directory.Exists(folder)
                ? Directory.GetFiles(folder).OrderBy(f => f).Select(f => (Object)AudioClip.Create(Path.GetFileNameWithoutExtension(f), 0, 1, 44100, false)).ToArray()
                : new Object[0];
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
