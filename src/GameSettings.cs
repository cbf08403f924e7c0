/// <summary>
/// The player's settings, kept in SaveDataClass.settings.
/// </summary>
[System.Serializable]
public class GameSettings
{
    /// <summary>
    /// Language code such as "en" or "ru".
    /// </summary>
    public string languageSelected;
    public int GraphicQuality;
    public float Volume;
    /// <summary>
    /// 0 portrait, 1 portrait upside down, 2 landscape left, 3 landscape right.
    /// </summary>
    public int ScreenOrientation;
    /// <summary>
    /// Set once the player has rated the game, so the rate-app panel is not shown again.
    /// </summary>
    public bool rated;
}
