using System.Collections.Generic;

/// <summary>
/// Counts the score events of the level being played.
/// </summary>
public static class ScoreLevel
{
    public enum TypeLevelScore { UsedGrenade }

    public enum TypeShadowScore { SoundWave, UseInvisible }

    private static Dictionary<TypeLevelScore, int> levelScore = new Dictionary<TypeLevelScore, int>();

    private static Dictionary<TypeShadowScore, int> shadowScore = new Dictionary<TypeShadowScore, int>();

    /// <summary>
    /// once counts the event only the first time in the level.
    /// </summary>
    public static void SetLevelScore(TypeLevelScore type, bool once)
    {
        int count;
        levelScore.TryGetValue(type, out count);
        if (once && count > 0)
        {
            return;
        }
        levelScore[type] = count + 1;
    }

    public static void SetShadowScore(TypeShadowScore type, bool once)
    {
        int count;
        shadowScore.TryGetValue(type, out count);
        if (once && count > 0)
        {
            return;
        }
        shadowScore[type] = count + 1;
    }
}
