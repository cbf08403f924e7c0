/*
 * Drives each garage job from its button, key, touch or host call and checks the texts on screen
 * and the save on disk. The static helpers here are shared: GarageRulesTests imports them, and
 * BattleTests uses Out. Find and Active look objects up by name. Disk reads the file at
 * Core.dataPath without touching Core.myData. Save edits and writes a new save before Garage loads
 * it, and Out captures what the host prints, such as opened URLs and panel animations.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The garage's jobs G1..G19, each started by its button, command or touch.</summary>
public class GarageTests : GameTest
{
    /// <summary>
    /// FindObjectsOfType returns active objects only, so Active is false for a hidden object as
    /// well as a missing one.
    /// </summary>
    internal static T Find<T>(string _name) where T : Component => UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(_c => _c.name == _name);

    internal static bool Active(string _name) => Find<Transform>(_name) != null;

    /// <summary>The save on disk (Core.myData stays).</summary>
    internal static SaveDataClass Disk() => JsonConvert.DeserializeObject<SaveDataClass>(File.ReadAllText(Core.dataPath));

    /// <summary>Saves a new save changed by _edit.</summary>
    internal static void Save(Action<SaveDataClass> _edit)
    {
        // The test's save folder is fresh, so this gives a new player's data.
        Core.LoadData();
        _edit(Core.myData);
        Core.SaveData();
    }

    /// <summary>
    /// First throws when no renderer under the current gun is enabled.
    /// </summary>
    internal static string Skin() => Hungar_Camera.init.currentGun.GetComponentsInChildren<Renderer>().First(_r => _r.enabled).material.name;

    /// <summary>Host lines "call Hungar_Camera." + each call.</summary>
    internal static void Call(params string[] _calls) => Run(_calls.Select(_c => "call Hungar_Camera." + _c).ToArray());

    internal static StringWriter Out()
    {
        StringWriter w = new StringWriter();
        // GameTest.Dispose puts the original console writer back.
        Console.SetOut(w);
        return w;
    }

    [Fact]
    public void G1_Start_shows_counters_gun_skin_tutorial_daily_box_rate_panel()
    {
        // The chained assignment sets guns[1], currentGun and myGunSkins[1, 0] to 1. Skin 3 at 2
        // is the one equipped.
        Save(_d => { _d.guns[1] = _d.currentGun = _d.myGunSkins[1, 0] = 1; _d.myGunSkins[1, 3] = 2; _d.myMoney = 12345; });
        Garage();
        Assert.Equal("12,345 2 Skin1_3", TextOf("moneyTxt") + " " + TextOf("boxTxt") + " " + Skin());
        Assert.True(Active("TutWindow1"));
        // These two counters are raised so that the next load offers the rate panel.
        Core.playCountAds = 2;
        Ads_Controller.init.playTime = 300;
        Load("Hungar");
        // "Later" only hides it for that load, because the next load offers it again.
        Run("click RateLaterBtn");
        Assert.False(Active("rateAppPanel"));
        Load("Hungar");
        StringWriter o = Out();
        Run("click RateBtn");
        // Rating opens the store link and saves rated, which keeps the panel away on the following
        // load.
        Assert.True(o.ToString().Contains("Open URL: https://") && Disk().settings.rated && !Active("rateAppPanel"));
        Load("Hungar");
        Assert.False(Active("rateAppPanel"));
    }

    [Fact]
    public void G2_News_is_shown_and_its_link_opens()
    {
        // The news text and its link are separated by '^'.
        Environment.SetEnvironmentVariable("GAME_NEWS", "Hello^https://x.example/");
        StringWriter o = Out();
        Garage();
        Run("click linkBtn");
        Assert.Equal("Hello", TextOf("newsText"));
        Assert.Contains("Open URL: https://x.example/", o.ToString());
    }

    [Fact]
    public void G3_SelectGun_previews_a_gun_and_makes_an_owned_one_current()
    {
        Save(_d => { _d.guns[2] = 1; _d.myGunsAmmo[1, 3] = 33; });
        Garage();
        Run("click Gun1Btn");
        // The preview shows an unowned gun's name and its column 3 ammo, and keeps skins locked.
        Assert.Equal("ZiS-2 33", TextOf("GunInfo3") + " " + TextOf("ShellCount2"));
        Assert.False(Find<Toggle>("skinToggle").interactable);
        Run("click Gun2Btn", "click SelectGunBtn");
        // An owned gun has no buy button.
        Assert.False(Active("OpenBuyBtn"));
        Assert.Equal(2, (int)Disk().currentGun);
    }

    [Fact]
    public void G4_BuyGun_spends_the_price_and_gives_the_gun()
    {
        Save(_d => _d.myMoney = 12000);
        Garage();
        Run("click Gun1Btn", "click OpenBuyBtn");
        Assert.Equal("Buy for: 10000", TextOf("BuyGunPrice"));
        Run("click BuyGunBtn");
        SaveDataClass d = Disk();
        // 12000 - 10000 = 2000, and the bought gun becomes current.
        Assert.Equal(new[] { 2000, 1, 1 }, new int[] { d.myMoney, d.guns[1], d.currentGun });
    }

    [Fact]
    public void G5_UpgradeSkill_spends_a_free_point()
    {
        Save(_d => _d.myGunsFreePoints[0] = 1);
        Garage();
        Run("click Gun0Btn", "click updToggle", "click Upgrade2Btn");
        // The cap of 20 shows in the level text.
        Assert.Equal("1 / 20", TextOf("UpgradeLevel2"));
        SaveDataClass d = Disk();
        Assert.Equal(new[] { 1, 0 }, new int[] { d.myGunsUpgrades[0, 2], d.myGunsFreePoints[0] });
    }

    [Fact]
    public void G6_BuySkin_spends_gold_and_equips_the_skin()
    {
        Save(_d => _d.myGold = 25);
        Garage();
        Run("click Gun0Btn", "click skinToggle", "click Skin2Btn", "click BuySkinBtn");
        Assert.Equal("Owned Equipped", TextOf("SkinState0") + " " + TextOf("SkinState2"));
        SaveDataClass d = Disk();
        // 25 - 20 = 5 gold.
        Assert.Equal(new[] { 5, 2 }, new int[] { d.myGold, d.myGunSkins[0, 2] });
    }

    [Fact]
    public void G7_BuyItem_spends_money_and_adds_the_item()
    {
        Garage();
        Run("click SkipBtn", "click BuyItem0Btn", "wait 0.2");
        // The money text is only checked to lie between the old 5000 and the new 3500, while the
        // disk must hold exactly 3500.
        Assert.InRange(int.Parse(TextOf("moneyTxt").Replace(",", "")), 3500, 5000);
        SaveDataClass d = Disk();
        Assert.Equal(new[] { 3500, 2 }, new int[] { d.myMoney, d.myItems[0] });
    }

    [Fact]
    public void G8_OpenBoxBtn_spends_a_box_pays_its_reward_and_spawns_the_next()
    {
        Garage();
        // Seed 1 makes this box pay money, shown with icon Reward0.
        UnityEngine.Random.InitState(1);
        Run("click myBoxesToggle", "click OpenBoxBtn", "wait 2.5");
        SaveDataClass d = Disk();
        Assert.Equal(1, (int)d.myBoxes);
        Assert.Equal("x" + (d.myMoney - 5000), TextOf("RewardCount"));
        Assert.Equal("Reward0", Find<Image>("RewardIcon").sprite.name);
        Run("click RewardOkBtn");
        // A new box is spawned after the reward is taken.
        Assert.True(Active("Box(Clone)"));
        // The last box opened, then the gun view: its reward comes on the way back.
        Run("click OpenBoxBtn", "click myBoxesToggle", "wait 2.5");
        Assert.False(Active("rewardWindow"));
        Run("click myBoxesToggle", "wait 0.1");
        Assert.True(Active("rewardWindow"));
    }

    [Fact]
    public void G9_BuyAmmunition_buys_10_shells_from_the_ammo_window()
    {
        Garage();
        Run("click Shell0Btn", "click Buy10Btn");
        // 10 shells in column 1 go from 10 to 20 for 10 * 200 = 2000.
        Assert.Equal("X20 20", TextOf("AmmoBuyCount") + " " + TextOf("ShellCount0"));
        SaveDataClass d = Disk();
        Assert.Equal(new[] { 3000, 20 }, new int[] { d.myMoney, d.myGunsAmmo[0, 1] });
    }

    [Fact]
    public void G10_Ammunition_sliders_buy_each_shell_at_its_price()
    {
        Garage();
        Run("click Gun0Btn", "click amoToggle", "slide comullSLider 100", "click BuyComulBtn", "slide fugasSLider 1",
            "click BuyFugasBtn", "slide podkalSLider 1", "click BuyPodkalBtn");
        // After buying, the first slider is back at 0, and the new player's 5000 money is down to
        // 20.
        Assert.Equal("11 5 60 0", TextOf("ShellCount0") + " " + TextOf("ShellCount1") + " " + TextOf("ShellCount2") + " " + Find<Slider>("comullSLider").value);
        Assert.Equal(20, (int)Disk().myMoney);
    }

    [Fact]
    public void G11_A_tap_on_the_house_gives_boxes_gold_and_money()
    {
        Garage();
        Run("tap House");
        SaveDataClass d = Disk();
        // Boxes go from 2 to 5, and money goes from 5000 to 15000.
        Assert.Equal(new[] { 5, 60, 15000 }, new int[] { d.myBoxes, d.myGold, d.myMoney });
    }

    [Fact]
    public void G12_Camera_orbits_turns_by_a_wheel_drag_and_goes_to_a_side()
    {
        Garage();
        Transform cam = Camera.main.transform;
        // The camera position is flattened onto the ground, so the angle between two readings is
        // the turn about the vertical axis.
        Func<Vector3> flat = () => Vector3.Scale(cam.position, new Vector3(1, 0, 1));
        Vector3 a = flat();
        Run("wait 1");
        // Left alone, it orbits about one degree a second.
        Assert.InRange(Vector3.Angle(a, flat()), 0.9f, 1.1f);
        a = flat();
        Run("drag Wheel 100 0");
        // A wheel drag of 100 turns it by about 100 degrees.
        Assert.InRange(Vector3.Angle(a, flat()), 99.9f, 100.2f);
        Run("call Hungar_Camera.SwitchToSide 2", "wait 5");
        Assert.True(Vector3.Distance(cam.position, new Vector3(6, 3, 0)) < 0.1f);
    }

    [Fact]
    public void G13_Escape_toggles_the_exit_panel_Home_saves_Exit_saves_and_quits()
    {
        Garage();
        Run("key Escape");
        Assert.True(Active("exitPanel"));
        Run("key Escape");
        Assert.False(Active("exitPanel"));
        Core.myData.myMoney = 7;
        // Home saves the copy in memory to disk.
        Run("key Home");
        Assert.Equal(7, (int)Disk().myMoney);
        Core.myData.myMoney = 8;
        Run("key Escape", "click ExitYesBtn");
        // Confirming exit saves first and then asks the engine to quit.
        Assert.True(Engine.quitting);
        Assert.Equal(8, (int)Disk().myMoney);
    }

    [Fact]
    public void G14_SelectLanguage_rereads_the_garage_texts()
    {
        Garage();
        Call("SelectLanguage ru");
        Assert.Equal("Купить", TextOf("buyLabel"));
        Assert.Equal("ru", Core.myData.settings.languageSelected);
    }

    [Fact]
    public void G15_Ads_pay_gold_add_a_quest_and_show_a_video()
    {
        Garage();
        StringWriter o = Out();
        Call("ShowRewardedVideo", "ShowRewardedVideoAddQuest", "ShowVideo");
        SaveDataClass d = Disk();
        // The rewarded video adds 10 to the new save's 10 gold.
        Assert.Equal(20, (int)d.myGold);
        Quest q = d.myActiveQuests[0];
        // The added quest asks 3 to 10 kills and pays twice its count.
        Assert.True(q.count >= 3 && q.count <= 10 && q.reward == q.count * 2);
        Assert.Contains("Ad shown: video", o.ToString());
    }

    [Fact]
    public void G16_Google_Play_calls_and_a_snapshot_loaded_back()
    {
        Garage();
        StringWriter o = Out();
        // The snapshot is made while money is still 5000.
        Call("GetAccs", "clearDefaultAccount", "RetrieveToken", "CreateNewSnapshot", "ShowSavedGamesUI");
        Core.myData.myMoney = 1;
        Call("LoadSavedGames");
        // Loading it back replaces the changed copy in memory.
        Assert.Equal(5000, (int)Core.myData.myMoney);
        Assert.Matches("(?s)accounts.*cleared.*token.*Saved games", o.ToString());
    }

    [Fact]
    public void G17_ShowTank_previews_an_enemy_and_100_shows_the_gun_again()
    {
        Garage();
        Call("ShowTank 2");
        Assert.True(Active("PreviewTank2(Clone)"));
        // The camera moves to the preview spot.
        Assert.True(Vector3.Distance(Camera.main.transform.position, new Vector3(0, 3, 7.5f)) < 0.1f);
        Call("ShowTank 100");
        Assert.False(Active("PreviewTank2(Clone)"));
        // 100 removes the preview and shows the current gun with its equipped skin again.
        Assert.Equal("Skin0_0", Skin());
    }

    [Fact]
    public void G18_Side_panels_slide_and_links_open()
    {
        Garage();
        Run("click SkipBtn");
        StringWriter o = Out();
        Run("click SidePanelToggle", "click SidePanelToggle", "click LeftSidePanelToggle");
        Call("OpenLink https://a.example/", "OpenUrl https://b.example/");
        // The output must match exactly and in order: a second toggle closes the panel, and both
        // link calls open their URL.
        Assert.Equal("SidePanel plays SidePanleOpen\nSidePanel plays SidePanleClose\nLeftSidePanel plays LeftPanelOpen\nOpen URL: https://a.example/\nOpen URL: https://b.example/\n", o.ToString());
    }

    [Fact]
    public void G19_PlayBtn_saves_and_loads_the_level()
    {
        Garage();
        Core.myData.myMoney = 1234;
        Run("click SkipBtn", "click PlayBtn");
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        // PlayBtn saves the copy in memory before the level loads.
        Assert.Equal(1234, (int)Disk().myMoney);
    }
}
