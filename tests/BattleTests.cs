using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Endless-battle helpers: the battle with the tutorial done, seeded shots, scene lookups.</summary>
public abstract class BattleTest : GameTest
{
    protected static Player_Controller P => Player_Controller.init;

    /// <summary>Loads "Level" (the save too, unless loaded) and runs it 1 s: the first wave's light tank
    /// (hp 160, armour 20) then drives at the gun from 87 straight ahead.</summary>
    protected static Tank_Controller Battle()
    {
        PlayerPrefs.SetInt("Tut", 2);
        if (Core.myData == null)
        {
            Core.LoadData();
        }
        Load("Level");
        return Object.FindObjectOfType<Tank_Controller>();
    }

    /// <summary>Waits out the reload, then shoots with the rolls seeded (1: no ammo rack, no critical hit).</summary>
    protected static void Shoot(int _seed = 1)
    {
        Run("wait 3.1");
        Random.InitState(_seed);
        Run("click ShootBtn");
    }

    protected static bool Active(string _name) => Find<Transform>(_name) != null;

    protected static T Find<T>(string _name) where T : Component =>
        Object.FindObjectsOfType<T>().FirstOrDefault(_c => _c.gameObject.name == _name);
}

/// <summary>The endless battle's jobs B1..B11, each through its scene's buttons.</summary>
public class BattleTests : BattleTest
{
    [Fact]
    public void B1_GUI_start_takes_the_saved_layout_and_counts()
    {
        PlayerPrefs.SetInt("Controller", 1);
        Core.LoadData();
        Core.myData.myItems[3] = 4;
        Battle();
        Assert.True(Active("ArcCon") && !Active("SimCon"));
        string[] texts = { "ShellCount1", "ShellCount2", "MinesCount", "HpText" };
        Assert.Equal(new[] { "10", "5", "4", "1000" }, texts.Select(TextOf));
        Run("click ScopeBtn", "click ShootBtn");
        Assert.True(Active("Scope") && GUI_Controller.init.getShootBtnImg().fillAmount < 1);
    }

    [Fact]
    public void B2_GunShoot_breaks_a_track_whose_popup_counts_down_then_kills_and_counts()
    {
        // The right track of a tank 1.35 to the right is straight ahead, and 1.5 degrees down hits it.
        Battle().transform.position = new Vector3(1.35f, 0, 30);
        Run("drag 640 360 0 -15", "click ShootBtn", "wait 5");
        Assert.Equal("5 sec.", TextOf("TrackIcon"));
        // After the 10 s repair the pop-up is back in pool 503; an armour-piercing shot at the hull
        // takes it again to show the armour break, and kills (80 + 90 of 160).
        Run("wait 5.2", "drag 640 360 0 15", "click ShellBtn2", "click ShootBtn");
        Assert.Equal(" -10", TextOf("HitText"));
        Assert.False(Active("TrackIcon"));
        Assert.Single(Object.FindObjectsOfType<HitModule>());
        Assert.Equal(1, (int)P.tankKilledOverAll);
        Assert.Equal(1, (int)P.tankKilledByTypes[1]);
        Assert.Equal(100, P.GetAccuruty());
        Assert.Equal("1", TextOf("TanksDestroyed"));
        Assert.True(Active("Wreck2(Clone)"));
    }

    [Fact]
    public void B3_A_tank_killed_in_attack_comes_back_from_its_pool_and_attacks_again()
    {
        Tank_Controller tank = Battle();
        tank.transform.position = new Vector3(0, 0, 35);
        Shoot();
        Assert.True(tank.AttackState());
        Shoot();
        // As the spawner does: the pooled tank placed and started again.
        FastPoolManager.GetPool(2).FastInstantiate().transform.position = new Vector3(0, 0, 35);
        tank.InstantiateTank(Vector3.zero);
        Run("wait 6");
        // It finds its target again and hits once (50); it had not hit before its kill.
        Assert.Equal("950", TextOf("HpText"));
    }

    [Fact]
    public void B4_AirStrike_back_from_the_top_view_places_nothing_then_a_tap_sends_the_plane()
    {
        Transform tank = Battle().transform;
        Run("click AirStrikeBtn", "click backFromTopBtn", "tap 640 360", "wait 0.5");
        Assert.Equal(new Vector3(0, 1.2f, -3), Camera.main.transform.localPosition);
        Assert.True(Active("Controls") && !Active("backFromTopBtn"));
        Assert.Equal(1, (int)Core.myData.myItems[0]);
        Run("click AirStrikeBtn");
        // The plane needs 2.5 to 3.2 s, so the tap leads the tank by 10.
        Vector3 p = Camera.main.WorldToScreenPoint(tank.position + tank.forward * 10);
        Run("tap " + p.x + " " + p.y, "wait 3.5");
        Assert.Equal(1, (int)P.tankKilledOverAll);
        Assert.Equal(0, (int)Core.myData.myItems[0]);
        Assert.False(Find<Button>("AirStrikeBtn").interactable);
    }

    [Fact]
    public void B5_SwitchShellType_sets_icon_and_mark_and_spends_that_shell()
    {
        Core.LoadData();
        Core.myData.myGunsAmmo[0, 2] = 1;
        Battle();
        Run("click ShellBtn2");
        Shoot();
        Shoot();
        Assert.True(Active("ShellMark2") && !Active("ShellMark0"));
        Assert.Equal("Shell2", Find<Image>("ShootIcon").sprite.name);
        Assert.Equal("0", TextOf("ShellCount2"));
        Assert.Equal(1, GUI_Controller.init.getShootBtnImg().fillAmount);
    }

    [Fact]
    public void B6_Scope_shows_its_camera_and_keeps_the_zoom()
    {
        Battle();
        Run("click ScopeBtn");
        // minZoom 10 less 10 in LandscapeLeft, clamped to the least 3.
        Assert.Equal(3, CameraController.init.GetCurCam().fieldOfView);
        Find<Slider>("ZoomSlider").value = 12;
        Run("click ScopeBtn");
        Assert.Equal("MainCamera", CameraController.init.GetCurCam().name);
        Run("click ScopeBtn");
        Assert.Equal(12, CameraController.init.GetCurCam().fieldOfView);
    }

    [Fact]
    public void B7_GamePause_stops_time_and_the_sound_toggle_mutes_across_a_restart()
    {
        Battle();
        Run("click PauseBtn", "click SoundToggle");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Run("click RestartBtn", "wait 0.1", "click PauseBtn", "click SoundToggle", "click ResumeBtn");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("PauseMenu"));
    }

    [Fact]
    public void B8_End_of_round_pays_the_kills_and_saves()
    {
        Battle();
        Shoot();
        Shoot();
        Run("call Player_Controller.GetHit 5000", "wait 1");
        Assert.Equal("1", TextOf("KillsType2"));
        Assert.Equal("Money: 60", TextOf("Money"));
        Core.LoadData();
        Assert.Equal(5060, (int)Core.myData.myMoney);
        Assert.Equal("Experience: " + Core.myData.myGunsProgress[0], TextOf("Exp"));
        Assert.Equal(3, (int)Core.myData.myBoxes);
    }

    [Fact]
    public void B9_Quest_done_by_a_kill_pays_gold_and_frees_its_slot()
    {
        Core.LoadData();
        Core.myData.myActiveQuests[2] = new Quest { progress = 2, count = 3, reward = 6 };
        Battle();
        Shoot();
        Shoot();
        Assert.Null(Core.myData.myActiveQuests[2]);
        Assert.Equal(16, (int)Core.myData.myGold);
        Assert.Equal("Quest complete!", TextOf("QuestText"));
    }

    [Fact]
    public void B10_RestartRound_and_GoMainMenu_load_their_scenes()
    {
        Battle();
        Player_Controller first = P;
        Run("click PauseBtn", "click RestartBtn", "wait 0.1");
        Assert.True(P != first && Time.timeScale == 1);
        Run("click PauseBtn", "click MenuBtn", "wait 0.1");
        Assert.NotNull(Object.FindObjectOfType<Hungar_Camera>());
    }

    [Fact]
    public void B11_Popups_show_module_hits_and_messages()
    {
        Battle();
        GUI_Controller.init.HitShells(1, Vector3.forward * 50, 2);
        System.IO.StringWriter o = GarageTests.Out();
        Run("call GUI_Controller.ShowMassage hello", "call GUI_Controller.LeftPanelOpenClose true");
        Assert.True(Active("FuelIcon") && !Active("TrackIcon"));
        Assert.Equal("hello", TextOf("MessageText"));
        Assert.Contains("LeftPanel plays LeftPanelOpen", o.ToString());
    }
}
