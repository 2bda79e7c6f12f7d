// Stand-in for the Unity engine: scene loading. Scenes are not engine files here; the host
// registers a builder for each scene name. It is not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string pendingScene;

        public static void RegisterScene(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        // Takes effect when the frame ends, before the next one runs.
        public static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        internal static void LoadPending()
        {
            if (pendingScene == null) return;
            Action build = builders[pendingScene];
            pendingScene = null;
            foreach (GameObject gameObject in PlayerLoop.objects.ToArray())
            {
                Transform root = gameObject.transform;
                while (root.parent != null) root = root.parent;
                if (!root.gameObject.kept) Object.Destroy(gameObject);
            }
            build();
        }
    }
}
