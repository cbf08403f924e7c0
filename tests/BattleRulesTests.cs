/*
 * Most tests load or edit saved data, start a battle through the BattleTest helpers, drive it with
 * scripted Run lines (clicks, drags, taps, waits, direct calls) or Shoot, then check UI texts, the
 * counters in P, Core.myData and objects in the scene. Tanks are set at fixed positions so that a
 * straight shot, or a small drag of the aim, hits a chosen part. Seeds given to Shoot or
 * UnityEngine.Random make random rolls such as critical hits the same on every run.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>The endless battle's rules: damage and armour, kills, accuracy, hp, rewards, quests, ads, items.</summary>
public class BattleRulesTests : BattleTest
{
    /// <summary>
    /// Each row picks a shell by index, fires once, and checks the damage text and whether the tank
    /// caught fire. Only shell 1 sets a fire, and shells 2 and 3 show more damage than shell 0's
    /// 80.
    /// </summary>
    [Theory]
    [InlineData(0, " -80", 0)]
    [InlineData(1, " -80", 1)]
    [InlineData(2, " -90", 0)]
    [InlineData(3, " -100", 0)]
    public void Shell_damage_is_gun_damage_less_armour(int _shell, string _shown, int _fires)
    {
        Battle();
        Run("click ShellBtn" + _shell);
        Shoot();
        Assert.Equal(_shown, TextOf("DmgText"));
        Assert.Equal(_fires, (int)P.tankInFire);
    }

    /// <summary>
    /// Both seeds roll a critical hit, shown doubled as -160 in red, which kills with one shot.
    /// Seed 6 also hits the ammo rack, which gives the other message and counts in hitBoeukladka.
    /// </summary>
    [Theory]
    [InlineData(14, "Destroyed!", 0)]
    [InlineData(6, "Ammo rack hit!", 1)]
    public void Critical_hit_doubles_and_the_ammo_rack_blows_up(int _seed, string _message, int _racks)
    {
        Battle();
        Shoot(_seed);
        Assert.Equal(" -160", TextOf("DmgText"));
        Assert.Equal(Color.red, Find<Text>("DmgText").color);
        Assert.Equal(_message, TextOf("MessageText"));
        Assert.Equal(_racks, (int)P.hitBoeukladka);
        Assert.Equal(1, (int)P.tankKilledOverAll);
    }

    [Fact]
    public void A_miss_lowers_accuracy_and_breaks_the_kill_row()
    {
        Battle();
        // Two hits of 80 destroy a 160-hp tank, giving a kill row of 1. The drag then turns the
        // aim away, so the third shot misses: the row resets, and 2 hits of 3 shots make 66.667
        // percent, checked to 3 decimals.
        Shoot();
        Shoot();
        Assert.Equal(1, P.killRow);
        Run("drag 640 360 900 0");
        Shoot();
        Assert.Equal(0, P.killRow);
        Assert.Equal(200 / 3f, P.GetAccuruty(), 3);
    }

    [Fact]
    public void Upgraded_hp_falls_with_hits_and_the_round_ends_at_0()
    {
        Core.LoadData();
        // Upgrade 4 in slot 1 of gun 0 gives the 1200 hp shown. A hit of 1199 leaves 1 and the
        // round goes on; the next hit of 5 shows 0, not -4, and ends the round.
        Core.myData.myGunsUpgrades[0, 1] = 4;
        Battle();
        Assert.Equal("1200", TextOf("HpText"));
        Run("call Player_Controller.GetHit 1199");
        Assert.False(Active("EndGameMenu"));
        Run("call Player_Controller.GetHit 5");
        Assert.Equal("0", TextOf("HpText"));
        Assert.True(Active("EndGameMenu") && !Spawner_Controller.instant.gameStarted);
    }

    [Fact]
    public void A_tank_that_stops_8_units_from_the_gun_aims_within_2_degrees_and_hits()
    {
        // Placed 12 ahead, the tank has fired and hit within 8 s, taking the hp text to 950.
        Battle().transform.position = new Vector3(0, 0, 12);
        Run("wait 8");
        Assert.Equal("950", TextOf("HpText"));
    }

    [Fact]
    public void A_tank_left_without_a_path_drives_on_after_10_s_and_a_hit_there_drops_the_attack()
    {
        Tank_Controller tank = Battle();
        // An empty path leaves the agent nowhere to go. The z readings at 9 s and 11 s show it has
        // since moved more than 1 unit toward lower z.
        tank.GetComponent<NavMeshAgent>().path = new NavMeshPath();
        Run("wait 9");
        float z = tank.transform.position.z;
        Run("wait 2");
        Assert.True(tank.transform.position.z < z - 1);
        // Stopped for over 2 s with no target yet, then hit close to the gun: the roll sends it to
        // attack, which finds no target and goes back to moving.
        tank.GetComponent<NavMeshAgent>().path = new NavMeshPath();
        Run("wait 2.5");
        tank.transform.position = new Vector3(0, 0, 30);
        // Reseeding just before the shot keeps the roll described above the same on every run.
        UnityEngine.Random.InitState(1);
        Run("click ShootBtn", "wait 0.2");
        Assert.False(tank.AttackState());
    }

    [Fact]
    public void A_pooled_elite_tank_gets_its_level_once()
    {
        Battle();
        Tank_Controller elite = FastPoolManager.GetPool(8).FastInstantiate().GetComponent<Tank_Controller>();
        elite.transform.position = new Vector3(0, 0, 30);
        elite.InstantiateTank(Vector3.zero);
        // Back from the pool: armour 30 + 30/20 stays 31, so the gun's 100 deals 69.
        elite.InstantiateTank(Vector3.zero);
        Shoot();
        Assert.Equal(" -69", TextOf("DmgText"));
    }

    [Fact]
    public void A_fugas_shell_on_a_track_sets_fire_and_the_repair_still_ends()
    {
        // The right track of a tank 1.35 to the right is straight ahead, and 1.5 degrees down hits it.
        Battle().transform.position = new Vector3(1.35f, 0, 30);
        // Shell 1 is the fugas shell. One hit on the track both stops the tank and sets it on
        // fire.
        Run("click ShellBtn1", "drag 640 360 0 -15", "click ShootBtn");
        Assert.Equal((1, 1), ((int)P.tankStay, (int)P.tankInFire));
        // Within 11 s the repair is over and tankStay is back to 0.
        Run("wait 11");
        Assert.Equal(0, (int)P.tankStay);
    }

    [Fact]
    public void A_burning_tank_hit_in_the_fuel_again_then_on_a_track_burns_once_to_the_end()
    {
        Battle();
        Tank_Controller tank = FastPoolManager.GetPool(4).FastInstantiate().GetComponent<Tank_Controller>();
        tank.InstantiateTank(Vector3.zero);
        // Each shot finds it back where the right track is straight ahead.
        Action<string> shoot = _line =>
        {
            // Position and heading are reset before every shot, and each shot is followed by 3.1 s
            // of play.
            tank.transform.SetPositionAndRotation(new Vector3(1.35f, 0, 30), Quaternion.Euler(0, 180, 0));
            Run(_line, "wait 3.1");
        };
        Run("click ShellBtn1");
        shoot("click ShootBtn");
        shoot("click ShootBtn");
        // Two fuel hits with shell 1 still count one burning tank and leave a single FireMark, so
        // fires do not stack.
        Assert.Equal(1, (int)P.tankInFire);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<FireMark>());
        Run("click ShellBtn0", "drag 640 360 0 -15");
        // Shell 0, with the aim dragged down, now hits the track, and the tank stops while it
        // burns.
        shoot("click ShootBtn");
        Assert.Equal((1, 1), ((int)P.tankStay, (int)P.tankInFire));
        // After 17 s more, both the repair and the fire are over and the FireMark is gone.
        Run("wait 17");
        Assert.Equal((0, 0), ((int)P.tankStay, (int)P.tankInFire));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<FireMark>());
    }

    /// <summary>
    /// Steps cost 100 × i² exp, so reaching level 10 takes 100 × (1 + 4 + … + 81) = 28500, and the
    /// next step costs 100 × 10² = 10000. With 28499 exp, the battle's exp lifts the gun to level
    /// 10 and pays one more box and one free point; with 28500 it is already at level 10.
    /// </summary>
    [Theory]
    [InlineData(28499, 2)]
    [InlineData(28500, 1)]
    public void Level_steps_cost_i_squared_hundreds_and_level_10_unlocks_veteran(int _exp, int _boxes)
    {
        Core.LoadData();
        Core.myData.myGunsProgress[0] = _exp;
        GooglePlayConnection.Instance.Connect();
        Battle();
        Shoot();
        // A hit of 5000 ends the round, and the level and exp texts are read 1 s later.
        Run("call Player_Controller.GetHit 5000", "wait 1");
        Assert.Equal("Lv.10", TextOf("Level"));
        Assert.EndsWith(" / 10000", TextOf("ExpProgress"));
        Assert.Equal(_boxes, (int)Core.myData.myBoxes);
        Assert.Equal(_boxes - 1, (int)Core.myData.myGunsFreePoints[0]);
        Assert.Contains("achievement_veteran", GooglePlayManager.Instance.unlockedAchievements);
    }

    [Fact]
    public void Every_fourth_game_ends_with_an_ad_and_the_reward_ad_pays_gold()
    {
        PlayerPrefs.SetInt("Tut", 2);
        Garage();
        // With playCountAds at 3, the next game is the fourth: its end shows a video ad and resets
        // the counter to 0. The reward ad then pays 20 gold.
        Core.playCountAds = 3;
        StringWriter log = new StringWriter();
        TextWriter old = Console.Out;
        // Console output is captured during the run to find the ad's log line, then restored
        // before the asserts.
        Console.SetOut(log);
        Run("click PlayBtn", "wait 1", "call Player_Controller.GetHit 5000", "click RewardAdBtn");
        Console.SetOut(old);
        Assert.Contains("Ad shown: video", log.ToString());
        Assert.Equal(0, Core.playCountAds);
        Assert.Equal(20, (int)Core.myData.myGold);
    }

    [Fact]
    public void Track_hits_count_for_quests_and_per_game_kills_restart()
    {
        Core.LoadData();
        // Starting the game resets the per-game kill quest from 4 to 0. The track hit kills
        // nothing but adds 1 to the breakTracks quest.
        Quest perGame = new Quest { myQType = Quest.TypeQuest.killTanksPerGame, progress = 4, count = 9 };
        Quest tracks = new Quest { myQType = Quest.TypeQuest.breakTracks, count = 9 };
        Core.myData.myActiveQuests[0] = perGame;
        Core.myData.myActiveQuests[1] = tracks;
        // The right track of a tank 1.35 to the right is straight ahead, and 1.5 degrees down hits it.
        Battle().transform.position = new Vector3(1.35f, 0, 30);
        Run("drag 640 360 0 -15", "click ShootBtn");
        Assert.Equal(0, perGame.progress);
        Assert.Equal(1, tracks.progress);
        Assert.Equal(1, (int)P.tankStay);
    }

    [Theory]
    [InlineData("KatushaBtn", 2, 120, 0.5f, 0)] // 8 rockets of 160 / 20, two of them critical: 80 of 160 left
    [InlineData("MinesBtn", 3, 40, null, 1)] // destroyed: its bar is back in pool 500
    public void Katusha_and_mines_hit_the_tank_at_the_tap_then_cool_down(string _button, int _item, float _cooldown, float? _fill, int _kills)
    {
        Battle();
        Run("click " + _button, "tap Tank2(Clone)", "wait 2.5");
        // For mines the destroyed tank's bar is not found, so ?. gives null, which matches the
        // row's null fill.
        Assert.Equal(_fill, Find<Image>("HpBar(Clone)")?.fillAmount);
        Assert.Equal(_kills, (int)P.tankKilledOverAll);
        Assert.Equal(0, (int)Core.myData.myItems[_item]);
        Assert.False(Find<Button>(_button).interactable);
        // The cooldown image fills with elapsed time: after 2.5 s Katusha's fill is 2.5 / 120 ≈
        // 0.021, so fill × cooldown lands between 2 and 3.
        Assert.InRange(Find<Image>(_button.Replace("Btn", "Cooldown")).fillAmount * _cooldown, 2, 3);
    }

    [Fact]
    public void Tank_item_sends_one_T34_at_a_time_and_it_shoots_the_tank()
    {
        Core.LoadData();
        Core.myData.myItems[1] = 2;
        Battle();
        // With 2 items, the click sends one T-34 and uses one item. The direct second call is
        // refused with the message, leaving 1 item, and within 9 s the T-34 has damaged the enemy.
        Run("click TankBtn", "call GUI_Controller.Tank", "wait 9");
        Assert.Equal(1, (int)Core.myData.myItems[1]);
        Assert.Equal("The T-34 is already in battle", TextOf("MessageText"));
        Assert.True(Find<Image>("HpBar(Clone)").fillAmount < 1);
    }
}
