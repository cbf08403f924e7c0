using UnityEngine;
using Xunit;

/// <summary>The tutorial overlay in battle and its "Tut" states.</summary>
public class TutorialTests : BattleTest
{
    [Fact]
    public void TU1_Tutorial_steps_through_its_windows_then_starts_the_tanks()
    {
        Core.LoadData();
        Load("Level");
        Assert.True(Active("TutAim") && !Spawner_Controller.instant.gameStarted);
        Run("click NextStageBtn");
        Assert.True(Active("TutShoot") && !Active("TutAim"));
        Run("click NextStageBtn", "click NextStageBtn", "wait 1");
        Assert.NotNull(Object.FindObjectOfType<Tank_Controller>());
        Assert.Null(Object.FindObjectOfType<TutCanvas_Controller>());
        Assert.Equal(2, PlayerPrefs.GetInt("Tut"));
    }

    [Fact]
    public void SkipTutorial_sets_Tut_2_removes_the_overlay_and_starts_the_tanks()
    {
        Core.LoadData();
        Load("Level");
        Run("click SkipTutBtn", "wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("Tut"));
        Assert.True(Spawner_Controller.instant.gameStarted && !Active("TutCanvas"));
    }

    [Fact]
    public void Garage_tutorial_goes_on_into_the_battle_and_its_end_starts_the_tanks_once()
    {
        Garage();
        Run("click PlayBtn", "wait 1");
        Assert.Single(Object.FindObjectsOfType<TutCanvas_Controller>());
        Assert.False(Spawner_Controller.instant.gameStarted);
        Run("click SkipBtn");
        Assert.True(Spawner_Controller.instant.gameStarted && !Active("TutCanvas"));
    }
}
