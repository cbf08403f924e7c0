/*
 * Drives the Loading scene through its buttons. One test saves Russian, clears the in-memory data
 * and checks that the scene waits for AllowBtn before the garage shows a Russian label. The other
 * checks that a language button hides the picker and writes the choice to disk.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static GarageTests;

/// <summary>The loading scene's jobs L1..L3 (StartGame), through its buttons.</summary>
public class LoadingTests : GameTest
{
    [Fact]
    public void L1_L3_Start_waits_for_the_permission_GetWrite_asks_then_opens_the_garage_in_the_saved_language()
    {
        Save(_d => _d.settings.languageSelected = "ru");
        // With myData cleared, the Russian label checked later can only come from the data saved
        // just above.
        Core.myData = null;
        Load("Loading", 3);
        // Three seconds after loading, the scene is still Loading, so it does not leave before
        // AllowBtn is clicked.
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Run("click AllowBtn", "wait 5");
        Assert.Equal("Купить", TextOf("buyLabel"));
    }

    [Fact]
    public void L2_SelectLanguage_hides_the_panel_and_saves_the_choice()
    {
        Core.LoadData();
        Load("Loading");
        Run("click LangRu");
        Assert.False(Active("languageSelect"));
        Assert.Equal("ru", Disk().settings.languageSelected);
    }
}
