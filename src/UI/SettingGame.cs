/// <summary>
/// Camera settings kept in PlayerSave: post effects and turning the camera with the mouse wheel.
/// </summary>
public static class SettingGame
{
    public static bool effectCamera
    {
        get { return PlayerSave.GetInt("EffectCamera") == 1; }
    }

    public static bool mouseCamera
    {
        get { return PlayerSave.GetInt("MouseCamera") == 1; }
    }
}
