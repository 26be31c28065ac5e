/*
 * Stand-in for the Unity engine: UnityEngine.SceneManagement. There are no scene files; the host builds a
 * scene's objects when sceneLoaded is raised.
 */
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static string[] buildScenes = new string[0]; // HOST: the build settings
        public static event Action<Scene> sceneLoaded; // HOST: builds the loaded scene's objects
        private static Scene active;

        public static Scene GetActiveScene() => active;

        // Destroys every object of the scene, then makes the named scene the active one.
        public static void LoadScene(string sceneName)
        {
            foreach (var g in Engine.objects.ToArray())
                Engine.Kill(g);
            active = new Scene { name = sceneName, buildIndex = Array.IndexOf(buildScenes, sceneName) };
            sceneLoaded?.Invoke(active);
        }
    }
}
