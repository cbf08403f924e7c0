/*
 * Posts and updates scores on the score server, then opens the time-mode menu from the garage and
 * reads its labels and star sprites. Together the tests cover the world best, the own best, comma
 * cultures, the star limits for each level, and how out-of-range times are shown.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The time-mode menu (TimeModeGUI) and the score client (BD_Controller) on the score server stand-in.</summary>
public class TimeModeTests : GameTest
{
    [Fact]
    public void T1_TimeModeGUI_shows_world_and_own_best_times_with_stars()
    {
        PlayerPrefs.SetFloat("TimeLevel0", 50f);
        Garage();
        // SkipBtn ends the garage tutorial, so that TimeModeBtn can be reached.
        Run("call BD_Controller.PostScores Easy 42.5", "click SkipBtn", "click TimeModeBtn", "wait 1");
        Assert.Equal("World best\n42.5 sec", TextOf("easyBest"));
        Assert.Equal("Your time\n50.0 sec", TextOf("easyScore"));
        // Medium has no saved time, so it is shown as --- instead of a number.
        Assert.Equal("Your time\n --- sec", TextOf("medScore"));
        Run("click ScoresBtn");
        // ScoresBtn changes the own-time label from Your time to Your best.
        Assert.Equal("Your best\n50.0 sec", TextOf("easyScore"));
        Assert.Equal("Stars1", Stars("EasyStars"));
    }

    [Fact]
    public void T2_PostScores_and_UpdateScores_set_the_world_best_on_a_comma_device()
    {
        Garage();
        // Under de-DE the decimal separator is a comma. The expected 40,5 shows that UpdateScores
        // replaced the posted 50.5 and that the label follows the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Run("call BD_Controller.PostScores Easy 50.5", "call BD_Controller.UpdateScores 40.5 0", "wait 1", "click SkipBtn", "click TimeModeBtn", "wait 1");
        Assert.Equal("World best\n40,5 sec", TextOf("easyBest"));
    }

    [Fact]
    public void TimeModeGUI_gives_stars_by_each_levels_limits_and_hides_times_of_9000_and_over()
    {
        PlayerPrefs.SetFloat("TimeLevel0", 29.9f);
        PlayerPrefs.SetFloat("TimeLevel1", 90f);
        PlayerPrefs.SetFloat("TimeLevel2", 180f);
        Garage();
        Run("click SkipBtn", "click TimeModeBtn", "wait 1", "click ScoresBtn");
        // 29.9 s on easy earns no stars, while 90 s and 180 s earn 2 and 3 on the other levels, so
        // each level has its own limits.
        Assert.Equal(new[] { "Stars0", "Stars2", "Stars3" }, new[] { Stars("EasyStars"), Stars("MedStars"), Stars("HardStars") });
        PlayerPrefs.SetFloat("TimeLevel0", 9000f);
        Run("click ScoresBtn");
        // A time of 9000 is shown as 0 and earns no stars.
        Assert.Equal(("Your best\n 0 sec", "Stars0"), (TextOf("easyScore"), Stars("EasyStars")));
    }

    [Fact]
    public void GetScores_takes_the_own_time_for_answers_to_0_1_and_0_for_answers_over_10000()
    {
        PlayerPrefs.SetFloat("TimeLevel0", 70f);
        Garage();
        Run("call BD_Controller.PostScores Easy 0.1", "call BD_Controller.PostScores Medium 10001", "click SkipBtn", "click TimeModeBtn", "wait 1");
        // A server answer of 0.1 falls back to the own 70 s, and 10001 becomes 0.
        Assert.Equal(("World best\n70.0 sec", "World best\n0.0 sec"), (TextOf("easyBest"), TextOf("medBest")));
    }

    private static string Stars(string _name)
    {
        // Returns the sprite name of the live Image with this object name, or null when that Image
        // has no sprite.
        return System.Array.Find(Object.FindObjectsOfType<Image>(), _i => _i.gameObject.name == _name).sprite?.name;
    }
}
