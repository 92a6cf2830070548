// Stand-in of Unity's SceneManager: the start registers each scene's builder in build order; a load replaces all
// objects but those kept by DontDestroyOnLoad, at the end of the frame, then runs Awake and OnEnable in hierarchy order.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        private static Scene active = new Scene { buildIndex = -1 };
        private static int pending = -1;
        private static AsyncOperation pendingOperation;

        /// <summary>Stand-in only: adds a scene to the build, its objects made by build.</summary>
        public static void AddToBuild(string name, Action build) { scenes.Add((name, build)); }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { LoadSceneAsync(IndexOf(sceneName)); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            return pendingOperation = new AsyncOperation();
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) { return new AsyncOperation { finished = true }; }

        private static int IndexOf(string name) { return scenes.FindIndex(s => s.name == name); }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            int index = pending;
            AsyncOperation op = pendingOperation;
            pending = -1;
            foreach (GameObject root in Engine.roots.ToArray())
                if (!root.keepOnLoad) Engine.DestroyNow(root);
            active = new Scene { buildIndex = index, name = scenes[index].name };
            Engine.building++;
            try { scenes[index].build(); }
            finally { Engine.building--; }
            foreach (GameObject root in Engine.roots.ToArray())
                if (root.activeInHierarchy) Engine.Activate(root);
            op.finished = true;
        }
    }
}
