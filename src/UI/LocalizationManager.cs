using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

/// <summary>
/// English words of the game (Resources/Localization_en.json); a key not in the table comes back
/// as itself.
/// </summary>
public static class LocalizationManager
{
    private static Dictionary<string, string> words;

    public static string GetWord(string key)
    {
        if (words == null)
        {
            words = JsonMapper.ToObject<Dictionary<string, string>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization_en.json")));
        }

        string word;
        if (words.TryGetValue(key, out word))
        {
            return word;
        }
        return key;
    }
}
