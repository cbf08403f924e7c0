/*
 * Checks the garage's rules by driving the real scene with host commands and comparing counters,
 * texts and the save with worked numbers. Most tests first write an edited new save with
 * GarageTests.Save, then call Garage, which reads that save and loads the garage. They then click,
 * tap or wait, and read the result back with Disk for the file or Core.myData for the copy in
 * memory. The static import supplies Save, Disk, Active, Skin and Call from GarageTests.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GarageTests;

/// <summary>The rules the garage rests on: prices, refusals, caps, skin states, reward bands, once-only gifts,
/// the tutorial's "Tut" states, language fallback and the save round trip.</summary>
public class GarageRulesTests : GameTest
{
    [Fact]
    public void A_gun_needs_the_previous_gun_and_the_money()
    {
        // 9000 is under the first gun's 10000 price (see G4), so both refusals below leave the
        // money as it is.
        Save(_d => _d.myMoney = 9000);
        Garage();
        // Gun2 is asked for before Gun1 is owned, which gives the order refusal and not the money
        // one.
        Run("click Gun2Btn", "click OpenBuyBtn", "click BuyGunBtn");
        Assert.Equal("Buy the previous gun first", TextOf("msgTxt"));
        Run("click Gun1Btn", "click OpenBuyBtn", "click BuyGunBtn");
        Assert.Equal("Not enough money", TextOf("BuyGunPrice"));
        Assert.Equal(9000, (int)Core.myData.myMoney);
        // Only the starting gun is owned after both refusals.
        Assert.Equal(1, Core.myData.guns.Count(_g => _g > 0));
    }

    [Fact]
    public void Items_cost_1500_2000_3000_1000_money_and_a_box_20_gold()
    {
        // Items 0 to 3 cost 1500 + 2000 + 3000 + 1000 = 7500, so the first round leaves 0 money,
        // and the box leaves 0 gold.
        Save(_d => { _d.myMoney = 7500; _d.myGold = 20; });
        Garage();
        // The repeated BuyItem3 and BuyItem4 clicks are refused, so each item goes from the new
        // save's 1 to 2 and the boxes go from 2 to 3.
        Run("click SkipBtn", "click BuyItem0Btn", "click BuyItem1Btn", "click BuyItem2Btn", "click BuyItem3Btn", "click BuyItem4Btn", "click BuyItem3Btn", "click BuyItem4Btn");
        SaveDataClass d = Disk();
        Assert.Equal(new[] { 0, 0, 2, 2, 2, 2, 3 }, new int[] { d.myMoney, d.myGold, d.myItems[0], d.myItems[1], d.myItems[2], d.myItems[3], d.myBoxes });
    }

    [Fact]
    public void Ammo_costs_column_plus_one_times_100_a_shell()
    {
        // ShellN buys column N + 1 at (column + 1) * 100 each. Shell1 x10 is 3000, Shell2 x100 is
        // 40000, total 43000. Shell0 x10 would then need 2000 with 0 left.
        Save(_d => _d.myMoney = 43000);
        Garage();
        Run("click Shell1Btn", "click Buy10Btn", "click Shell2Btn", "click Buy100Btn", "click Shell0Btn", "click Buy10Btn");
        Assert.Equal("Not enough money", TextOf("AmmoBuyCount"));
        SaveDataClass d = Disk();
        // Columns start at 10, 5 and 5, so they end at 10 (refused), 15 and 105.
        Assert.Equal(new[] { 0, 10, 15, 105 }, new int[] { d.myMoney, d.myGunsAmmo[0, 1], d.myGunsAmmo[0, 2], d.myGunsAmmo[0, 3] });
    }

    [Fact]
    public void Upgrades_stop_at_20_and_need_a_free_point()
    {
        Save(_d => { _d.myGunsUpgrades[0, 0] = 20; _d.myGunsFreePoints[0] = 1; });
        Garage();
        // Skill 0 is already at the cap of 20, so its click is refused while the free point is
        // kept.
        Run("click Gun0Btn", "click updToggle", "click Upgrade0Btn");
        Assert.Equal("This skill is at its maximum", TextOf("msgTxt"));
        // The first click spends the only point and the second finds none.
        Run("click Upgrade1Btn", "click Upgrade1Btn");
        Assert.Equal("No free points", TextOf("msgTxt"));
        SaveDataClass d = Disk();
        Assert.Equal(new[] { 20, 1, 0 }, new int[] { d.myGunsUpgrades[0, 0], d.myGunsUpgrades[0, 1], d.myGunsFreePoints[0] });
    }

    [Fact]
    public void Skin_0_previews_and_needs_gold_1_equips_2_stays()
    {
        // In myGunSkins, 0 means not owned, 1 owned and 2 equipped. Skin 1 of gun 0 is marked
        // owned.
        Save(_d => _d.myGunSkins[0, 1] = 1);
        Garage();
        // Skin 3 costs 30 gold against the new save's 10, so the buy panel stays open and only the
        // preview changes.
        Run("click Gun0Btn", "click skinToggle", "click Skin3Btn", "click BuySkinBtn");
        Assert.True(Active("buySkinPanel"));
        Assert.Equal("Skin0_3", Skin());
        // The second click on an equipped skin leaves it equipped.
        Run("click Skin1Btn", "click Skin1Btn");
        Assert.False(Active("buySkinPanel"));
        Assert.Equal("Owned Equipped 20 30 10", string.Join(" ", Enumerable.Range(0, 4).Select(_i => TextOf("SkinState" + _i))) + " " + Core.myData.myGold);
    }

    [Theory]
    [InlineData(5, 1, false)] // 33.8: gold
    [InlineData(15, 2, false)] // 56.3: items 0..3
    [InlineData(21, 3, false)] // 69.7
    [InlineData(2, 4, false)] // 77.1
    [InlineData(8, 5, false)] // 90.6
    [InlineData(6, 6, false)] // 86.1: a skin
    [InlineData(6, 1, true)] // the same, owned: 20 gold
    public void A_box_pays_one_reward_of_its_band_as_the_window_tells(int _seed, int _slot, bool _owned)
    {
        // With _owned, every skin 1..4 of guns 0..3 is set to owned, so a skin reward has nothing
        // left to give.
        Save(_d => Enumerable.Range(0, 20).Where(_i => _owned && _i % 5 > 0).ToList().ForEach(_i => _d.myGunSkins[_i / 5, _i % 5] = 1));
        Garage();
        int[] before = Counts();
        UnityEngine.Random.InitState(_seed);
        Run("click myBoxesToggle", "click OpenBoxBtn", "wait 2.5");
        int[] after = Counts();
        // A skin reward adds one skin. An owned skin pays 20 gold instead. Any other reward is the
        // number after the leading "x" in RewardCount.
        int want = _slot == 6 ? 1 : _owned ? 20 : int.Parse(TextOf("RewardCount").Substring(1));
        // Exactly one of the seven counters may change, and only by want.
        Assert.Equal(Enumerable.Range(0, 7).Select(_i => _i == _slot ? want : 0), after.Zip(before, (_a, _b) => _a - _b));
    }

    private static int[] Counts()
    {
        SaveDataClass d = Core.myData;
        // The order matches the test's slots: 0 money, 1 gold, 2..5 items 0..3, 6 the skins owned
        // over the 4 x 5 grid.
        return new int[] { d.myMoney, d.myGold, d.myItems[0], d.myItems[1], d.myItems[2], d.myItems[3], Enumerable.Range(0, 20).Count(_i => d.myGunSkins[_i / 5, _i % 5] > 0) };
    }

    [Fact]
    public void The_daily_box_comes_once_a_calendar_day()
    {
        Garage();
        // A second load on the same day gives no daily box.
        Load("Hungar");
        Assert.False(Active("DailyRewardWindow"));
        DateTime y = DateTime.Now.AddDays(-1);
        // Moving the last login to yesterday makes the next load count a new day.
        Core.myData.timeLastLogin = new[] { y.Year, y.Month, y.Day, 0, 0, 0 };
        Load("Hungar");
        Assert.Equal("Daily gift: one box. Day 2", TextOf("DailyRewardText"));
        Assert.Equal(3, (int)Disk().myBoxes);
    }

    [Fact]
    public void The_house_gift_is_given_once()
    {
        Garage();
        // The second tap in the same visit adds nothing.
        Run("tap House", "tap House");
        Load("Hungar", 8);
        Run("tap House");
        // Three taps over two loads still give one gift: 5000 + 10000.
        Assert.Equal(15000, (int)Disk().myMoney);
    }

    [Fact]
    public void News_is_asked_once_a_run_and_not_shown_twice()
    {
        void Next(string _news, bool _newRun)
        {
            Environment.SetEnvironmentVariable("GAME_NEWS", _news);
            // &= only ever clears loadNews, so a new run makes the garage ask again, while a
            // reload in the same run leaves it as it was.
            Ads_Controller.init.loadNews &= !_newRun;
            Load("Hungar");
        }
        Environment.SetEnvironmentVariable("GAME_NEWS", "A");
        Garage();
        // In the same run, news is not asked again, so B does not show.
        Next("B", false);
        Assert.False(Active("newsGO"));
        // A new run returning the already shown A keeps the panel hidden.
        Next("A", true);
        Assert.False(Active("newsGO"));
        Next("B", true);
        Assert.Equal("B", TextOf("newsText"));
    }

    [Fact]
    public void SaveData_then_LoadData_gives_back_obscured_values_2D_arrays_quests()
    {
        Save(_d =>
        {
            _d.myGunsAmmo[2, 3] = 77;
            _d.achivementsBase[5] = true;
            _d.myActiveQuests[1] = new Quest { myQType = Quest.TypeQuest.killMoto, count = 4, progress = 2, reward = 8 };
        });
        // Dropping the copy in memory makes LoadData read the file back.
        Core.myData = null;
        Core.LoadData();
        SaveDataClass d = Core.myData;
        Quest q = d.myActiveQuests[1];
        Assert.Equal("77 True killMoto 2 8 5000", $"{d.myGunsAmmo[2, 3]} {(bool)d.achivementsBase[5]} {q.myQType} {q.progress} {q.reward} {d.myMoney}");
        // An empty quest slot comes back null.
        Assert.Null(d.myActiveQuests[0]);
    }

    [Fact]
    public void Texts_fall_back_to_en_then_to_the_key()
    {
        Func<string, string> l = Localization.getLocalizedString;
        Localization.setLanguageCode("ru");
        // The Russian table has the key.
        Assert.Equal("Купить", l("buy"));
        Localization.setLanguageCode("fr");
        // French has "hello" but not "buy", which falls back to English, and a key in neither
        // comes back as the key itself.
        Assert.Equal("Bonjour ! Buy noSuchKey", l("hello") + " " + l("buy") + " " + l("noSuchKey"));
    }

    [Fact]
    public void Tut_0_starts_the_tutorial_2_removes_it_ResetTutorial_restarts_it()
    {
        Garage();
        Assert.True(Active("TutWindow1"));
        Run("click SkipBtn");
        // Skipping stores 2 in "Tut".
        Assert.Equal(2, PlayerPrefs.GetInt("Tut"));
        Load("Hungar");
        // With "Tut" at 2 the reload builds no tutorial canvas.
        Assert.Null(UnityEngine.Object.FindObjectOfType<TutCanvas_Controller>());
        Call("ResetTutorial");
        Load("Hungar", 8);
        Assert.True(Active("TutWindow1"));
    }
}
