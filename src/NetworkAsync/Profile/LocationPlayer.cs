/*
 * Awake stores the most recently woken LocationPlayer in the static instance; Start does nothing.
 */
using UnityEngine;

using NetworkAsync.Multiplayer;

namespace NetworkAsync.Profile
{
    public class LocationPlayer : MonoBehaviour
    {
        public static LocationPlayer instance;

        private void Awake()
        {
            instance = this;
        }

        void Start()
        {
        }
    }
}
