/*
 * Adds value to a saved counter keyed by Quest_ plus the name of the quest type.
 */
namespace NetworkAsync.Leaderboard
{
    public static class Quest
    {
        public static void Set(TypeQuest.Type type, int value)
        {
            PlayerSave.SetInt("Quest_" + type, PlayerSave.GetInt("Quest_" + type, false) + value);
        }
    }
}
