/*
 * An enum nested in TypeQuest whose single value is WinAlliance.
 */
namespace NetworkAsync.Leaderboard
{
    public class TypeQuest
    {
        public enum Type
        {
            WinAlliance
        }
    }
}
