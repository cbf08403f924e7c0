/*
 * Loads the Localization scene and presses each of its eight language buttons in turn, checking
 * that LocalizationUseExample's greeting and the active language code follow every press.
 */
using UnityEngine;
using Xunit;

/// <summary>The "Localization" scene: LocalizationUseExample's greeting follows its eight language buttons.</summary>
public class LocalizationExampleTests : GameTest
{
    [Fact]
    public void X1_LocalizationUseExample_greets_in_the_language_of_each_button()
    {
        Load("Localization");
        LocalizationUseExample example = Object.FindObjectOfType<LocalizationUseExample>();
        Assert.Equal("Hello!", example.greeting);
        string[] buttons = { "French", "Spanish", "German", "Japanese", "Italian", "Chinese", "Dutch", "English" };
        // The two arrays line up by index, so each button is checked against its code plus
        // greeting; English comes last, which brings the greeting back to the starting Hello!.
        string[] shown = { "fr Bonjour !", "es ¡Hola!", "de Hallo!", "ja こんにちは！", "it Ciao!", "zh 你好！", "nl Hallo!", "en Hello!" };
        for (int i = 0; i < buttons.Length; i++)
        {
            Run("gui " + buttons[i]);
            Assert.Equal(shown[i], Localization.langCode + " " + example.greeting);
        }
    }
}
