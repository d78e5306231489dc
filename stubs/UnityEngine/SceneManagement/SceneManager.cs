// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: records loads and runs the host's scene builders.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string activeSceneName = string.Empty;

        public static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();

        public static List<string> loadedScenes = new List<string>();

        public static Scene GetActiveScene()
        {
            return new Scene(activeSceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            // Unloads and builds the scene at once, before returning; Unity's load finishes on
            // later frames.
            loadedScenes.Add(sceneName);
            if (mode == LoadSceneMode.Single)
            {
                activeSceneName = sceneName;
                foreach (GameObject go in GameObject.all.ToArray())
                {
                    if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
                    {
                        LifeCycle.DestroyNow(go);
                    }
                }
            }
            Action builder;
            if (sceneBuilders.TryGetValue(sceneName, out builder))
            {
                builder();
            }
            return new AsyncOperation();
        }

        internal static void Clear()
        {
            activeSceneName = string.Empty;
            sceneBuilders.Clear();
            loadedScenes.Clear();
        }
    }
}
