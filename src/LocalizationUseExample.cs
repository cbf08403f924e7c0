/*
 * Shows a greeting looked up under the key "hello" above two rows of four language buttons, using
 * Unity's immediate-mode GUI. Awake fetches the first greeting and derives the layout from the
 * screen width. Each button press hands its language code to chnageGreeting, which switches the
 * Localization language and looks the greeting up again, so the next OnGUI pass draws the new
 * text.
 */
using UnityEngine;

public class LocalizationUseExample : MonoBehaviour
{
    public GUIStyle style;
    public string greeting;
    private float step;
    private float firstLevelY;
    private float secondLevelY;
    private float buttonHeight;

    void Awake()
    {
        greeting = Localization.getLocalizedString("hello");
        // The width is split into 13 columns, and each button spans two of them, starting at
        // columns 1, 4, 7 and 10; on a 1300-pixel screen the buttons cover 100-300, 400-600,
        // 700-900 and 1000-1200.
        step = Screen.width / 13f;
        firstLevelY = 180;
        buttonHeight = step * 0.8f;
        // With a step of 100, the rows start at y 270 and 370, which leaves a 20-pixel gap under
        // each 80-pixel button.
        firstLevelY = 150 + (step * 1.2f);
        secondLevelY = 150 + (step * 2.2f);
    }
    void OnGUI()
    {
        GUI.Label(new Rect(0, 50, Screen.width, 100), greeting, style);


        bool press = GUI.Button(new Rect(step, firstLevelY, step * 2, buttonHeight), "French");
        if (press) chnageGreeting("fr");

        press = GUI.Button(new Rect(step * 4, firstLevelY, step * 2, buttonHeight), "Spanish");
        if (press) chnageGreeting("es");

        press = GUI.Button(new Rect(step * 7, firstLevelY, step * 2, buttonHeight), "German");
        if (press) chnageGreeting("de");

        press = GUI.Button(new Rect(step * 10, firstLevelY, step * 2, buttonHeight), "Japanese");
        if (press) chnageGreeting("ja");



        press = GUI.Button(new Rect(step, secondLevelY, step * 2, buttonHeight), "Italian");
        if (press) chnageGreeting("it");

        press = GUI.Button(new Rect(step * 4, secondLevelY, step * 2, buttonHeight), "Chinese");
        if (press) chnageGreeting("zh");

        press = GUI.Button(new Rect(step * 7, secondLevelY, step * 2, buttonHeight), "Dutch");
        if (press) chnageGreeting("nl");

        press = GUI.Button(new Rect(step * 10, secondLevelY, step * 2, buttonHeight), "English");
        if (press) chnageGreeting("en");
    }

    void chnageGreeting(string code)
    {
        // The language is set before the lookup so that the greeting comes from the new code.
        Localization.setLanguageCode(code);
        greeting = Localization.getLocalizedString("hello");
    }
}
