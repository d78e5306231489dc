// Stand-in for Unity's UnityEngine.Application: host-set paths and flags; OpenURL is recorded.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor;

        /// <summary>
        /// A settable field under the temp folder here; Unity's is read-only and set per platform.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityPersistentData");

        public static string streamingAssetsPath = Path.Combine(Path.GetTempPath(), "UnityStreamingAssets");

        public static int targetFrameRate = -1;

        public static List<string> openedURLs = new List<string>();

        static Application()
        {
            Directory.CreateDirectory(persistentDataPath);
        }

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
        }
    }
}
