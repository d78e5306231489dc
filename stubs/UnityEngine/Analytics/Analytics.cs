// Stand-in for Unity's UnityEngine.Analytics.Analytics: custom events are recorded in Analytics.events.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static List<string> events = new List<string>();

        public static AnalyticsResult CustomEvent(string customEventName)
        {
            events.Add(customEventName);
            // Always Ok here, where Unity can answer other results such as NotInitialized or
            // AnalyticsDisabled.
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> parts = new List<string>();
            if (eventData != null)
            {
                foreach (KeyValuePair<string, object> pair in eventData)
                {
                    parts.Add(pair.Key + "=" + pair.Value);
                }
            }
            events.Add(parts.Count == 0 ? customEventName : customEventName + ": " + string.Join(", ", parts));
            return AnalyticsResult.Ok;
        }
    }
}
