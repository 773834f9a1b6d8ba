// Stand-in for Unity's Application: paths, platform and the other player settings the game reads.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // The folder for saved data: env UNITY_PERSISTENT_DATA_PATH, else ~/.local/share/unity-game.
        // Read on every call, so a test may point it at a fresh folder.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-game");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // The Assets folder copied beside the game assembly.
        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        // The bundle id of the player settings (the one the game's store links name).
        public static string identifier { get { return "com.example.racinggame"; } }

        // Reachable unless env UNITY_INTERNET_REACHABILITY is "none".
        public static NetworkReachability internetReachability
        {
            get
            {
                return Environment.GetEnvironmentVariable("UNITY_INTERNET_REACHABILITY") == "none"
                    ? NetworkReachability.NotReachable
                    : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        public static bool isPlaying { get { return true; } }

        public static int targetFrameRate { get; set; } = -1;

        // The last address given to OpenURL, for the tests.
        public static string lastOpenedURL { get; set; }

        // Nothing can open an address here, so it is printed.
        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Console.WriteLine("OpenURL: " + url);
        }
    }
}
