/*
 * Currency helpers over PlayerSave: ints use its int list, doubles use its string list, and none
 * of these methods writes the file.
 */
using System.Globalization;

/// <summary>
/// Currency values, kept in PlayerSave as they are.
/// </summary>
public static class EncriptValue
{
    public static void SetInt(string key, int value)
    {
        PlayerSave.SetInt(key, value);
    }

    public static void AddInt(string key, int value)
    {
        // A missing key reads 0, so AddInt("Gold", 5) on a new save stores 5.
        PlayerSave.SetInt(key, GetInt(key) + value);
    }

    public static int GetInt(string key)
    {
        return PlayerSave.GetInt(key, false);
    }

    public static void SetDouble(string key, double value)
    {
        // The "R" format lets the parse in GetDouble return the same double.
        PlayerSave.SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static double GetDouble(string key)
    {
        string value = PlayerSave.GetString(key, false);
        if (value == string.Empty)
        {
            return 0;
        }
        return double.Parse(value, CultureInfo.InvariantCulture);
    }
}
