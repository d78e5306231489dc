/// <summary>
/// Flags of the loading scene.
/// </summary>
public static class LoadGame
{
    public static bool load;

    public static bool debug = false;
}
