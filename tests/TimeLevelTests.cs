/*
 * Plays the timed levels through taps, drags and the shoot button, or cuts them short by adding
 * time and destroying every tank. It checks medals, boxes, the best time in PlayerPrefs, the
 * scores file, and that level 2's targets and clock start only with the first touch.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The timed levels: TL1 through the gun and the touch, and the medal and best-time rules.</summary>
public class TimeLevelTests : BattleTest
{
    [Fact]
    public void TL1_Finishing_level_0_gives_the_medal_boxes_best_time_and_score()
    {
        Core.LoadData();
        Load("TimeLevel0");
        Assert.Equal("0/3", TextOf("Targets"));
        Run("tap 640 360", "wait 4");
        // The drags aim at each target in turn: centre, 121 px left, then 242 px right, which is
        // 121 px right of the start.
        foreach (int dx in new[] { 0, -121, 242 })
        {
            // Each target gets two shots, 3.1 s apart.
            Run("drag 640 360 " + dx + " 0", "click ShootBtn", "wait 3.1", "click ShootBtn", "wait 3.1");
        }
        Run("wait 1");
        float best = PlayerPrefs.GetFloat("TimeLevel0");
        Assert.Equal("3/3", TextOf("Targets"));
        // Gold goes with a best time that is saved under TimeLevel0, here between 15 and 25
        // seconds.
        Assert.True(Active("GoldMedal") && best > 15 && best < 25);
        Assert.Equal(4, (int)Core.myData.myBoxes);
        // scores.txt gets a tab-separated line with the difficulty and the same best time.
        Assert.Contains("Easy\t" + best, File.ReadAllText(Path.Combine(Application.persistentDataPath, "scores.txt")));
    }

    [Theory]
    [InlineData(10, "GoldMedal", 3, 2, true)]
    [InlineData(30, "SilverMedal", 2, 1, true)]
    [InlineData(40, "BronzeMedal", 2, 1, false)]
    [InlineData(60, "NoMedal", 2, 1, false)]
    public void Medal_bands_keep_the_better_medal_and_the_faster_time(float _add, string _medal, int _kept, int _boxes,
        bool _faster)
    {
        Core.LoadData();
        // Starts from medal level 2 and a best of 35 s. For example, adding 10 s (plus about 4 s
        // of waiting) gives gold, level 3 and 2 boxes. Adding 30 gives silver and a new best under
        // 35, while 40 or 60 leave level 2 and the old 35.
        PlayerPrefs.SetInt("TimeLevelMaxLvl0", 2);
        PlayerPrefs.SetFloat("TimeLevel0", 35);
        Load("TimeLevel0");
        Run("tap 640 360", "wait 4", "call TimeLevelController.AddTime " + _add);
        // Destroying every tank ends the level without any shooting.
        foreach (Tank_Controller target in UnityEngine.Object.FindObjectsOfType<Tank_Controller>())
        {
            target.DestroyTank();
        }
        Run("wait 1.1");
        Assert.True(Active(_medal));
        Assert.Equal(_kept, PlayerPrefs.GetInt("TimeLevelMaxLvl0"));
        Assert.Equal(_boxes, (int)Core.myData.myBoxes);
        Assert.Equal(_faster, PlayerPrefs.GetFloat("TimeLevel0") != 35);
    }

    [Fact]
    public void First_touch_starts_the_countdown_the_clock_and_level_2s_paths()
    {
        Core.LoadData();
        Load("TimeLevel2");
        Transform target = Find<Transform>("Target0");
        Run("wait 2");
        // Two seconds with no touch leave the target at z 120.
        Assert.Equal(120, target.position.z);
        Run("tap 640 360", "wait 5");
        Assert.True(target.position.z < 120);
        // Five seconds after the tap, the timer's first word reads only 1 to 2.5, so the clock did
        // not start with the tap.
        Assert.InRange(float.Parse(TextOf("Timer").Split(' ')[0]), 1, 2.5f);
    }
}
