/*
 * Reports whether the active scene's name is exactly "Tutorial" or "MiniTutorial"; the comparison
 * is case-sensitive.
 */
using UnityEngine.SceneManagement;

namespace TutorialGame
{
    public static class Tutorial
    {
        public static bool Check()
        {
            return SceneManager.GetActiveScene().name == "Tutorial";
        }

        public static bool MiniTutorial()
        {
            return SceneManager.GetActiveScene().name == "MiniTutorial";
        }
    }
}
