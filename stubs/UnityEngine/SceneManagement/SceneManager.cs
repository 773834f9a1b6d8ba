// Stand-in for Unity's SceneManager: scenes are builders registered by name; loading one clears every object first.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string activeName = "";

        public static void Register(string sceneName, Action build) { builders[sceneName] = build; }

        // Destroys every object at once, makes the scene active and runs its builder.
        public static void LoadScene(string sceneName)
        {
            Action build;
            if (!builders.TryGetValue(sceneName, out build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
                return;
            }
            Player.DestroyAll();
            activeName = sceneName;
            build();
        }

        public static Scene GetActiveScene() { return new Scene(activeName); }
    }
}
