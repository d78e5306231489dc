// Stand-in for Unity's UnityEngine.Social: achievement progress is recorded in Social.reported.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Social
    {
        public static List<string> reported = new List<string>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reported.Add(achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
            if (callback != null)
            {
                // Always reports success here.
                callback(true);
            }
        }
    }
}
