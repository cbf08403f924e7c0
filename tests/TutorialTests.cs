/*
 * Checks the tutorials. In battle, three NextStageBtn clicks walk through the windows, after which
 * tanks spawn, the overlay is destroyed and Tut reads 2. In the garage, the buy and play panels
 * stay hidden until SkipBtn is clicked.
 */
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
        // After the third click and a second of play, a tank exists and no TutCanvas_Controller is
        // left.
        Run("click NextStageBtn", "click NextStageBtn", "wait 1");
        Assert.NotNull(Object.FindObjectOfType<Tank_Controller>());
        Assert.Null(Object.FindObjectOfType<TutCanvas_Controller>());
        Assert.Equal(2, PlayerPrefs.GetInt("Tut"));
    }

    [Fact]
    public void Garage_tutorial_hides_the_side_panels_until_it_ends()
    {
        Garage();
        Assert.False(Active("BuyItem0Btn") || Active("PlayBtn"));
        Run("click SkipBtn");
        Assert.True(Active("BuyItem0Btn") && Active("PlayBtn"));
    }
}
