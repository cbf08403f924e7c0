/// <summary>
/// Static strings for a localization folder path, default file name and default language code.
/// </summary>
public class LocalizationSettings
{
    public static string GENERAL_PATH = "Localization/";
    public static string DEFAULT_LANG_FILE = "Default";
    public static string DEFAULT_LANGUAGE = "en";
}
