// Stand-in for the Unity engine: only the members the game scripts call, run on the console.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public class MonoBehaviour
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Time
    {
        private static readonly Stopwatch mClock = Stopwatch.StartNew();

        public static float realtimeSinceStartup
        {
            get { return (float)mClock.Elapsed.TotalSeconds; }
        }

        public const float fixedDeltaTime = 0.02f;
    }

    public static class Application
    {
        public static event Action quitting;

        public static string streamingAssetsPath
        {
            // Both data paths are the program's folder here, unlike Unity's separate folders.
            get { return AppContext.BaseDirectory; }
        }

        public static string persistentDataPath
        {
            get { return AppContext.BaseDirectory; }
        }

        /// <summary>
        /// Only raises quitting; unlike Unity, it ends nothing.
        /// </summary>
        public static void Quit()
        {
            if (quitting != null)
                quitting();
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[open url] " + url);
        }
    }
}
