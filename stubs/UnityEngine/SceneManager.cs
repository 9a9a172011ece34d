// A stand-in for the Unity engine, not Unity itself: scene loading. scenesInBuild and sceneLoaded are
// the stand-in's own: the host gives the build list and makes each scene's objects when it loads.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static string[] scenesInBuild = new string[0];
        public static event Action<Scene> sceneLoaded;

        private static Scene active;
        private static Scene? pending;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            int index = Array.IndexOf(scenesInBuild, sceneName);
            if (index < 0)
            {
                Console.WriteLine($"Error: scene '{sceneName}' couldn't be loaded because it is not in the build list");
                return;
            }
            LoadScene(index);
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenesInBuild.Length)
            {
                Console.WriteLine($"Error: cannot load scene: invalid scene index {sceneBuildIndex}");
                return;
            }
            pending = new Scene { name = scenesInBuild[sceneBuildIndex], buildIndex = sceneBuildIndex };
        }

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            Engine.Clear();
            active = pending.Value;
            pending = null;
            sceneLoaded?.Invoke(active);
        }

        internal static void Reset()
        {
            scenesInBuild = new string[0];
            active = default;
            pending = null;
            sceneLoaded = null;
        }
    }
}
