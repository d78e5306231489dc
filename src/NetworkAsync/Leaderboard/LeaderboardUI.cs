/*
 * Publishes a static instance that holds colorNextPanel, a color set in the inspector.
 */
using UnityEngine;

namespace NetworkAsync.Leaderboard
{
    public class LeaderboardUI : MonoBehaviour
    {
        public static LeaderboardUI instance;

        public Color colorNextPanel;

        void Awake()
        {
            instance = this;
        }
    }
}
