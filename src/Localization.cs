using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Localized texts from key=value lines in Resources/Localization/&lt;code&gt;/Default. A key missing
/// in the current language comes from the default language, then the key itself is shown.
/// </summary>
public static class Localization
{
    public static string langCode = LocalizationSettings.DEFAULT_LANGUAGE;

    /// <summary>
    /// Texts read so far, by language code.
    /// </summary>
    private static Dictionary<string, Dictionary<string, string>> languages = new Dictionary<string, Dictionary<string, string>>();

    public static void setLanguageCode(string _code)
    {
        langCode = _code;
    }

    public static string getLocalizedString(string _key)
    {
        string value;
        if (GetLanguage(langCode).TryGetValue(_key, out value)
            || GetLanguage(LocalizationSettings.DEFAULT_LANGUAGE).TryGetValue(_key, out value))
        {
            return value;
        }
        return _key;
    }

    /// <summary>
    /// The texts of one language; empty when it has no file.
    /// </summary>
    private static Dictionary<string, string> GetLanguage(string _code)
    {
        Dictionary<string, string> texts;
        if (languages.TryGetValue(_code, out texts))
        {
            return texts;
        }
        texts = new Dictionary<string, string>();
        TextAsset file = Resources.Load<TextAsset>(LocalizationSettings.GENERAL_PATH + _code + "/" + LocalizationSettings.DEFAULT_LANG_FILE);
        if (file != null)
        {
            foreach (string line in file.text.Split('\n'))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).TrimEnd('\r');
                }
            }
        }
        languages[_code] = texts;
        return texts;
    }
}
