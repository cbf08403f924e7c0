/*
 * Builds the garage, the loading screen and the localization demo entirely from code, and supplies
 * two builders the battle scenes reuse: the gun prefab and the tutorial overlay. Each builder
 * creates objects with Build, wires buttons, toggles and sliders straight to methods of the
 * controllers it just created (mostly Hungar_Camera), and hands references over with Build.Set.
 * Build.Fill runs after a component's own Sets, so it only fills the serialized fields still left
 * null with blank placeholders. Gun prefabs go under the inactive Prefabs holder, so the garage's
 * four guns and the battles' pools 1000..1003 all start dormant.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Builders of the scenes "Loading", "Hungar" (the garage) and "Localization", and of the guns and the
/// tutorial overlay the battles share. Values the scripts do not give, picked once: guns cost 0, 10000,
/// 25000 and 50000, deal 100/150/200/300 damage with 1000/1200/1500/2000 hp and reload in 3/2.8/2.6/
/// 2.4 s, skins cost 0, 10, 20, 30, 50 gold; shells 30, 60 and 90 money each; time-level star
/// limits 30/60/90, 45/90/135 and 60/120/180 s; preview tanks 0..4 (the battle's tank ids) of size 3..7;
/// six tutorial windows. The camera starts at z -35 so the intro runs about six seconds; the house stands
/// at (0, 2, 10), the wheel at (3, 0.5, 0). Buttons and toggles are named for the host's `click`.
/// </summary>
public static class GarageScenes
{
    /// <summary>Gun names, damage, hp and price, by ID.</summary>
    private static readonly string[] gunNames = { "45mm", "ZiS-2", "ZiS-3", "BS-3" };
    /// <summary>
    /// These arrays and gunNames are read with the same index in Gun, so a gun ID outside 0..3
    /// throws IndexOutOfRangeException.
    /// </summary>
    private static readonly int[] gunDmg = { 100, 150, 200, 300 };
    private static readonly int[] gunHp = { 1000, 1200, 1500, 2000 };
    private static readonly int[] gunPrice = { 0, 10000, 25000, 50000 };
    /// <summary>
    /// Five prices for the five skin buttons and the five skin materials built per gun.
    /// </summary>
    private static readonly int[] skinPrices = { 0, 10, 20, 30, 50 };
    /// <summary>The game's store page, opened by the rate-app panel's RateBtn.</summary>
    private const string StoreLink = "https://store.example/apps/tank-gun";

    /// <summary>The loading screen: StartGame, its permission window (AllowBtn) and language panel.</summary>
    public static void Loading()
    {
        // Nothing is shown on this canvas until StartGame or a button acts; the permission window
        // below starts hidden.
        Transform canvas = Build.Add<Canvas>("Canvas").transform;
        StartGame start = Build.Add<StartGame>("StartGame", canvas);
        GameObject window = Build.Go("window", canvas);
        window.SetActive(false);
        // The allow button first calls GetWrite, then hides its own window.
        Build.Button("AllowBtn", window.transform, () =>
        {
            start.GetWrite();
            window.SetActive(false);
        });
        // Set before Fill, so Fill keeps window and languageSelect and blanks only the remaining
        // null fields.
        Build.Set(start, "window", window);
        GameObject lang = Build.Go("languageSelect", canvas);
        // Languages are passed as lowercase codes, one button each.
        Build.Button("LangEn", lang.transform, () => start.SelectLanguage("en"));
        Build.Button("LangRu", lang.transform, () => start.SelectLanguage("ru"));
        Build.Set(start, "languageSelect", lang);
        Build.Fill(start);
    }

    /// <summary>The localization example: the greeting and its language buttons (OnGUI).</summary>
    public static void Localization()
    {
        // A single object; its component draws its own UI.
        Build.Add<LocalizationUseExample>("LocalizationExample");
    }

    /// <summary>The garage.</summary>
    public static void Hungar()
    {
        // Adds an Ads_Controller only while the static init is null, so a garage rebuilt while one
        // is still referenced gets no second one; GPS_Controller below has no such check.
        if (Ads_Controller.init == null)
        {
            Build.Add<Ads_Controller>("Ads_Controller");
        }
        Build.Add<GPS_Controller>("GPS_Controller");
        Transform canvas = Build.Add<Canvas>("Canvas").transform;

        // The camera and what it drives.
        GameObject camGo = Build.Go("Main Camera");
        camGo.tag = "MainCamera";
        // The doors at z -20 lie between this start and Position0 at z -5.
        camGo.transform.position = new Vector3(0, 3, -35);
        camGo.transform.rotation = Quaternion.Euler(15, 0, 0);
        camGo.AddComponent<Camera>();
        camGo.AddComponent<Animation>();
        Hungar_Camera cam = camGo.AddComponent<Hungar_Camera>();

        Transform target = Build.Go("Target").transform;
        // The target is (0, 1, 0), the same point every preset position looks at, so each preset
        // view faces it.
        target.position = Vector3.up;
        Build.Set(cam, "targetTR", target);
        Transform[] positions = new Transform[4];
        // Four presets: front (5 back), left and right (6 to the side), and a high view 8 up and 8
        // back.
        Vector3[] points = { new Vector3(0, 3, -5), new Vector3(-6, 3, 0), new Vector3(6, 3, 0), new Vector3(0, 8, -8) };
        for (int i = 0; i < positions.Length; i++)
        {
            positions[i] = Build.Go("Position" + i).transform;
            positions[i].position = points[i];
            positions[i].LookAt(Vector3.up);
        }
        Build.Set(cam, "positions", positions);

        // Each Gun(i) lives under the inactive Prefabs holder, so these guns begin inactive in the
        // hierarchy.
        GameObject[] guns = new GameObject[4];
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i] = Gun(i);
        }
        Build.Set(cam, "myGuns", guns);

        GunMark[] marks = new GunMark[4];
        for (int i = 0; i < marks.Length; i++)
        {
            // A fresh copy per pass: the lambda would otherwise capture the shared loop variable
            // and every button would see 4.
            int id = i;
            Button b = Build.Button("Gun" + i + "Btn", canvas, () => cam.SelectGun(id));
            // The mark goes on its button's object; Fill then blanks the mark's unset fields.
            marks[i] = b.gameObject.AddComponent<GunMark>();
            Build.Fill(marks[i]);
        }
        Build.Set(cam, "marks", marks);
        // Index 0 is the left arrow, 1 the right; the two colours are white and gray.
        Build.Set(cam, "arrows", new[] { Build.Add<Image>("ArrowLeft", canvas), Build.Add<Image>("ArrowRight", canvas) });
        Build.Set(cam, "arrowColors", new[] { Color.white, Color.gray });

        Transform doors = Build.Go("Doors").transform;
        doors.position = new Vector3(0, 0, -20);
        // Only the left door carries an AudioSource; both hang under Doors at z -20.
        Build.Set(cam, "leftDoor", Build.Add<AudioSource>("LeftDoor", doors).transform);
        Build.Set(cam, "rightDoor", Build.Go("RightDoor", doors).transform);

        // Gun panel, buy window, upgrades, skins and ammunition.
        GUIPanel_Controller panel = Build.Add<GUIPanel_Controller>("GUIPanel", canvas);
        // Many names them ShellCount0..2 and GunInfo0..5: three shell counts and six info lines.
        Build.Set(panel, "shellTexts", Build.Many<Text>("ShellCount", 3, panel.transform));
        Build.Set(panel, "infoTexts", Build.Many<Text>("GunInfo", 6, panel.transform));
        Build.Set(panel, "buyBtn", Build.Button("OpenBuyBtn", panel.transform, () => cam.OpenBuyWindow()).gameObject);
        Build.Set(cam, "myPanel", panel);
        GameObject moduls = Build.Go("modulsMenu", canvas);
        Build.Set(cam, "modulsMenu", moduls);
        // Called with no argument, unlike the per-gun buttons above, which pass an id.
        Build.Button("SelectGunBtn", moduls.transform, () => cam.SelectGun());

        BuyPanel buy = Build.Add<BuyPanel>("BuyWindow", canvas);
        // Hidden at start; the close button only deactivates it again.
        buy.gameObject.SetActive(false);
        Build.Button("BuyGunBtn", buy.transform, () => cam.BuyGun());
        Build.Button("BuyCloseBtn", buy.transform, () => buy.gameObject.SetActive(false));
        Build.Set(buy, "nameTxt", Build.Add<Text>("BuyGunName", buy.transform));
        Build.Set(buy, "priceTxt", Build.Add<Text>("BuyGunPrice", buy.transform));
        Build.Set(cam, "buyWindow", buy);

        UpgradesPanel upgrades = Build.Add<UpgradesPanel>("updatePanel", moduls.transform);
        upgrades.gameObject.SetActive(false);
        // Three upgrade buttons, three level texts and three rows, matched by index.
        for (int i = 0; i < 3; i++)
        {
            int id = i;
            Build.Button("Upgrade" + i + "Btn", upgrades.transform, () => cam.UpgradeSkill(id));
        }
        Build.Set(upgrades, "levelTexts", Build.Many<Text>("UpgradeLevel", 3, upgrades.transform));
        Build.Set(upgrades, "rows", Build.Many<Animation>("UpgradeRow", 3, upgrades.transform));
        Build.Set(upgrades, "freePointsTxt", Build.Add<Text>("FreePoints", upgrades.transform));
        Build.Set(cam, "updatePanel", upgrades.gameObject);

        Camuflage_Controller skins = Build.Add<Camuflage_Controller>("skinPanel", moduls.transform);
        skins.gameObject.SetActive(false);
        // Five skin buttons, matching the five skin prices and materials.
        for (int i = 0; i < 5; i++)
        {
            int id = i;
            Build.Button("Skin" + i + "Btn", skins.transform, () => cam.SelectSkin(id));
        }
        Build.Set(skins, "skinTexts", Build.Many<Text>("SkinState", 5, skins.transform));
        GameObject buySkin = Build.Go("buySkinPanel", canvas);
        buySkin.SetActive(false);
        Build.Button("BuySkinBtn", buySkin.transform, () => cam.BuySkin());
        Build.Button("BuySkinCloseBtn", buySkin.transform, () => cam.SelectSkin(99));
        Build.Set(cam, "buySkinPanel", buySkin);

        Ammunition ammo = Build.Add<Ammunition>("ammoPanel", moduls.transform);
        ammo.gameObject.SetActive(false);
        // One price per shell kind, three in all.
        Build.Set(ammo, "prices", new[] { 30, 60, 90 });
        Slider fugas = Build.Add<Slider>("fugasSLider", ammo.transform);
        fugas.onValueChanged.AddListener(ammo.SelectFugasCount);
        Slider podkal = Build.Add<Slider>("podkalSLider", ammo.transform);
        podkal.onValueChanged.AddListener(ammo.SelectpodkalCount);
        Slider comul = Build.Add<Slider>("comullSLider", ammo.transform);
        comul.onValueChanged.AddListener(ammo.SelectComulCount);
        Build.Set(ammo, "fugasSLider", fugas);
        Build.Set(ammo, "podkalSLider", podkal);
        Build.Set(ammo, "comullSLider", comul);
        Build.Button("BuyFugasBtn", ammo.transform, () => ammo.BuyFugas());
        Build.Button("BuyPodkalBtn", ammo.transform, () => ammo.BuyPodkal());
        Build.Button("BuyComulBtn", ammo.transform, () => ammo.BuyComul());
        // Fill comes after the sliders are set, so they stay as built.
        Build.Fill(ammo);
        Build.Set(cam, "ammoPanel", ammo.gameObject);

        AmmunitionPanel ammoBuy = Build.Add<AmmunitionPanel>("ammoBuyWindow", canvas);
        ammoBuy.gameObject.AddComponent<RectTransform>();
        ammoBuy.gameObject.SetActive(false);
        Build.Set(ammoBuy, "countTxt", Build.Add<Text>("AmmoBuyCount", ammoBuy.transform));
        // The first animation is the window's own, then those of the Buy10 and Buy100 buttons.
        Build.Set(ammoBuy, "btnAnims", new[]
        {
            ammoBuy.gameObject.AddComponent<Animation>(),
            Build.Button("Buy10Btn", ammoBuy.transform, () => ammoBuy.Buy10()).gameObject.AddComponent<Animation>(),
            Build.Button("Buy100Btn", ammoBuy.transform, () => ammoBuy.Buy100()).gameObject.AddComponent<Animation>()
        });
        Build.Button("AmmoBuyCloseBtn", ammoBuy.transform, () => ammoBuy.gameObject.SetActive(false));
        Build.Set(cam, "ammoBuyWindow", ammoBuy.gameObject);
        RectTransform[] shellBtns = new RectTransform[3];
        for (int i = 0; i < shellBtns.Length; i++)
        {
            int id = i;
            // Shell buttons sit on the gun panel and pass their index 0..2 to OpenAmmoBuyWindow.
            Button b = Build.Button("Shell" + i + "Btn", panel.transform, () => cam.OpenAmmoBuyWindow(id));
            shellBtns[i] = b.gameObject.AddComponent<RectTransform>();
        }
        Build.Set(cam, "btnsRectPos", shellBtns);

        Toggle upd = Build.Add<Toggle>("updToggle", moduls.transform);
        // Each module toggle shows or hides its sub-panel directly; the sub-panels start inactive.
        upd.onValueChanged.AddListener(_on => upgrades.gameObject.SetActive(_on));
        Toggle skin = Build.Add<Toggle>("skinToggle", moduls.transform);
        skin.onValueChanged.AddListener(_on => skins.gameObject.SetActive(_on));
        Toggle amo = Build.Add<Toggle>("amoToggle", moduls.transform);
        amo.onValueChanged.AddListener(_on => ammo.gameObject.SetActive(_on));
        // The boxes toggle lives on the canvas, not in the modules menu, and is routed to the
        // camera.
        Toggle boxes = Build.Add<Toggle>("myBoxesToggle", canvas);
        boxes.onValueChanged.AddListener(cam.SwitchCanToBoxe);
        Build.Set(cam, "updToggle", upd);
        Build.Set(cam, "skinToggle", skin);
        Build.Set(cam, "amoToggle", amo);
        Build.Set(cam, "myBoxesToggle", boxes);

        // Side panels (each under a holder with its slide animation and toggle), boxes, the reward window.
        Animation sideHolder = Build.Add<Animation>("SidePanel", canvas);
        Build.Add<Toggle>("SidePanelToggle", sideHolder.transform).onValueChanged.AddListener(cam.ShowHideSidePanel);
        GameObject side = Build.Go("mySidePanel", sideHolder.transform);
        for (int i = 0; i < 5; i++)
        {
            int id = i;
            Build.Button("BuyItem" + i + "Btn", side.transform, () => cam.BuyItem(id));
        }
        Build.Set(cam, "mySidePanel", side);
        Build.Set(cam, "mySidePanelAnim", sideHolder);
        Animation leftHolder = Build.Add<Animation>("LeftSidePanel", canvas);
        Build.Add<Toggle>("LeftSidePanelToggle", leftHolder.transform).onValueChanged.AddListener(cam.ShowHideSidePanelLeft);
        GameObject leftSide = Build.Go("mySideLeftPanel", leftHolder.transform);
        // The scene names match the battle builders: Level, then TimeLevel0..2.
        Build.Button("PlayBtn", leftSide.transform, () => cam.LoadLevel("Level"));
        for (int i = 0; i < 3; i++)
        {
            // Declared inside the loop, so each lambda keeps its own scene name.
            string level = "TimeLevel" + i;
            Build.Button(level + "Btn", leftSide.transform, () => cam.LoadLevel(level));
        }
        Build.Set(cam, "mySideLeftPanel", leftSide);
        Build.Set(cam, "myLeftSidePanel", leftHolder);
        Build.Button("OpenBoxBtn", canvas, () => cam.OpenBoxBtn());

        BoxRewardWindow reward = Build.Add<BoxRewardWindow>("rewardWindow", canvas);
        reward.gameObject.SetActive(false);
        // The OK button hides the reward window before asking the camera for a new box.
        Build.Button("RewardOkBtn", reward.transform, () =>
        {
            reward.gameObject.SetActive(false);
            cam.SpawnNewBox();
        });
        // Twenty-two blank sprites named Reward0..Reward21.
        Sprite[] icons = new Sprite[22];
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i] = new Sprite { name = "Reward" + i };
        }
        Build.Set(reward, "sprites", icons);
        Build.Set(reward, "icon", Build.Add<Image>("RewardIcon", reward.transform));
        Build.Set(reward, "countTxt", Build.Add<Text>("RewardCount", reward.transform));
        Build.Set(reward, "infoTxt", Build.Add<Text>("RewardInfo", reward.transform));
        Build.Set(cam, "rewardWindow", reward.gameObject);
        // The box prefab is dormant under the Prefabs holder and pooled as 3000.
        GameObject box = Build.Prefab("Box");
        box.AddComponent<Animation>();
        Build.Pool(3000, box);

        // Exit, rate and news panels.
        GameObject exit = Build.Go("exitPanel", canvas);
        exit.SetActive(false);
        Build.Button("ExitYesBtn", exit.transform, () => cam.Exit());
        Build.Button("ExitNoBtn", exit.transform, () => exit.SetActive(false));
        Build.Set(cam, "exitPanel", exit);
        GameObject rate = Build.Go("rateAppPanel", canvas);
        rate.SetActive(false);
        // The rated flag is set before SaveData, so the saved data already carries it; then the
        // panel hides.
        Build.Button("RateBtn", rate.transform, () =>
        {
            cam.OpenUrl(StoreLink);
            Core.myData.settings.rated = true;
            Core.SaveData();
            rate.SetActive(false);
        });
        Build.Button("RateLaterBtn", rate.transform, () => rate.SetActive(false));
        Build.Set(cam, "rateAppPanel", rate);
        GameObject news = Build.Go("newsGO", canvas);
        news.SetActive(false);
        Build.Set(cam, "newsText", Build.Add<Text>("newsText", news.transform));
        // The link button is hidden and gets no listener here.
        Button link = Build.Add<Button>("linkBtn", news.transform);
        link.gameObject.SetActive(false);
        Build.Set(cam, "linkBtn", link);
        Build.Set(cam, "newsGO", news);

        // Comes after every Set on the camera; boxGo and currentGun are left null, everything else
        // still null gets a blank.
        Build.Fill(cam, "boxGo", "currentGun");

        // The world: the house (a gift on a tap), the wheel (a drag turns the camera), preview tanks.
        GameObject house = Build.Go("House");
        house.tag = "House";
        house.transform.position = new Vector3(0, 2, 10);
        // A 4-wide cube centred at y 2 spans y 0..4, resting on the ground plane.
        house.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        house.AddComponent<DOTweenAnimation>();
        GameObject wheel = Build.Go("Wheel");
        wheel.tag = "Wheel";
        wheel.transform.position = new Vector3(3, 0.5f, 0);
        // The wheel keeps the default 1-unit collider.
        wheel.AddComponent<BoxCollider>();
        for (int i = 0; i < 5; i++)
        {
            // Pools 0..4 with size 3 + i: pool 0 gets 3, pool 4 gets 7.
            GameObject tank = Build.Prefab("PreviewTank" + i);
            Build.Set(tank.AddComponent<HungarTank_Controller>(), "size", 3f + i);
            Build.Pool(i, tank);
        }

        // Menus and helpers found through init or FindObjectOfType.
        RewardSystem daily = Build.Add<RewardSystem>("RewardSystem");
        // The daily reward window starts hidden and its OK button just hides it.
        GameObject dailyWindow = Build.Go("DailyRewardWindow", canvas);
        dailyWindow.SetActive(false);
        Build.Set(daily, "rewardWindow", dailyWindow);
        Build.Set(daily, "rewardTxt", Build.Add<Text>("DailyRewardText", dailyWindow.transform));
        Build.Button("DailyRewardOkBtn", dailyWindow.transform, () => dailyWindow.SetActive(false));
        Lacolizator labels = Build.Add<Lacolizator>("Lacolizator", canvas);
        // Keys and label texts share an order: "buy" goes with buyLabel, and so on.
        string[] keys = { "buy", "boxes", "gold", "rewVid", "skip" };
        Text[] texts = new Text[keys.Length];
        for (int i = 0; i < keys.Length; i++)
        {
            texts[i] = Build.Add<Text>(keys[i] + "Label", labels.transform);
        }
        Build.Set(labels, "texts", texts);
        Build.Set(labels, "keys", keys);
        // TimeMode puts its opening button into the left side panel.
        TimeMode(canvas, leftSide.transform);
        // Six window names, TutWindow0..TutWindow5.
        string[] windows = new string[6];
        for (int i = 0; i < windows.Length; i++)
        {
            windows[i] = "TutWindow" + i;
        }
        // The garage passes three real panels; the battle passes a one-slot array whose only entry
        // is null.
        Tutorial(windows, new[] { sideHolder.gameObject, leftHolder.gameObject, moduls }, "SkipBtn");
    }

    /// <summary>Gun _id's prefab (the garage's myGuns, the battles' pool 1000 + _id): Gun_Controller,
    /// BakeToOnce baking its two parts with five skins, Player_Controller (its shots skip the gun's
    /// layer 9), and a sphere collider tagged "Player" whose top, 1.5 high, is below the line enemies
    /// check their sight along (1.7 over the gun).</summary>
    internal static GameObject Gun(int _id)
    {
        // Tag Player and layer 9 go on the root; the shot mask below skips layer 9.
        GameObject gun = Build.Prefab("Gun" + _id);
        gun.tag = "Player";
        gun.layer = 9;
        SphereCollider sphere = gun.AddComponent<SphereCollider>();
        // Centre 0.5 with radius 1 spans y -0.5..1.5.
        sphere.center = new Vector3(0, 0.5f, 0);
        sphere.radius = 1;
        Gun_Controller g = gun.AddComponent<Gun_Controller>();
        g.ID = _id;
        g.gName = gunNames[_id];
        g.dmg = gunDmg[_id];
        g.hp = gunHp[_id];
        g.price = gunPrice[_id];
        // Cloned, so each gun's Gun_Controller owns a separate array.
        g.skinPrices = (int[])skinPrices.Clone();
        BakeToOnce bake = gun.AddComponent<BakeToOnce>();
        Build.Set(bake, "myMB", gun.AddComponent<MB3_MeshBaker>());
        GameObject[] parts = { Build.Go("Body", gun.transform), Build.Go("Barrel", gun.transform) };
        parts[0].AddComponent<MeshRenderer>();
        parts[1].AddComponent<MeshRenderer>();
        Build.Set(bake, "bakeParts", parts);
        Material[] mats = new Material[5];
        for (int i = 0; i < mats.Length; i++)
        {
            // Named by gun and skin, e.g. gun 2's last skin is Skin2_4.
            mats[i] = new Material { name = "Skin" + _id + "_" + i };
        }
        Build.Set(bake, "mySkins", mats);
        Build.Set(bake, "resultToParent", true);
        Player_Controller player = gun.AddComponent<Player_Controller>();
        // 3 - 0.2 × id: id 0 gives 3 s, id 3 gives about 2.4 s (float rounding).
        Build.Set(player, "reloadTime", 3f - 0.2f * _id);
        // 1 << 9 is 512; clearing that bit keeps the default raycast layers minus the gun's own.
        Build.Set(player, "shootMask", Physics.DefaultRaycastLayers & ~(1 << 9));
        return gun;
    }

    /// <summary>The time-mode menu (opened by TimeModeBtn) and the score client.</summary>
    private static void TimeMode(Transform _canvas, Transform _menu)
    {
        // The garage gets its own BD_Controller; the timed battle adds another, named BD.
        Build.Add<BD_Controller>("BD_Controller");
        TimeModeGUI gui = Build.Add<TimeModeGUI>("TimeModePanel", _canvas);
        gui.gameObject.SetActive(false);
        // Four star sprites, shown on three images (easy, medium, hard).
        Sprite[] stars = new Sprite[4];
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = new Sprite { name = "Stars" + i };
        }
        Build.Set(gui, "sprites", stars);
        Build.Set(gui, "imgs", new[] { Build.Add<Image>("EasyStars", gui.transform), Build.Add<Image>("MedStars", gui.transform), Build.Add<Image>("HardStars", gui.transform) });
        // Each difficulty's three limits ascend; the hard ones double the easy ones.
        Build.Set(gui, "easyTimes", new[] { 30f, 60f, 90f });
        Build.Set(gui, "medTimes", new[] { 45f, 90f, 135f });
        Build.Set(gui, "hardTimes", new[] { 60f, 120f, 180f });
        // Fill after the Sets, so only fields still null get blanks.
        Build.Fill(gui);
        // The opening button goes under _menu, the left side panel in the garage.
        Build.Button("TimeModeBtn", _menu, () => gui.gameObject.SetActive(true));
        Build.Button("ScoresBtn", gui.transform, () => gui.LoadScore());
        Build.Button("TimeModeCloseBtn", gui.transform, () => gui.gameObject.SetActive(false));
    }

    /// <summary>The tutorial overlay and its driver: the hidden windows _windows, the panels it hides
    /// (a null first one: hiding them starts the battle's tanks), the skip button _skip and NextStageBtn.</summary>
    internal static TutCanvas_Controller Tutorial(string[] _windows, GameObject[] _panels, string _skip)
    {
        // Shared by the garage and the endless battle; the battle activates windows[0] on the
        // returned object.
        TutCanvas_Controller tut = Build.Add<TutCanvas_Controller>("TutCanvas");
        tut.windows = new GameObject[_windows.Length];
        for (int i = 0; i < _windows.Length; i++)
        {
            tut.windows[i] = Build.Go(_windows[i], tut.transform);
            tut.windows[i].SetActive(false);
        }
        tut.panelsTOHide = _panels;
        tut.helper = Build.Go("helper", tut.transform);
        tut.helper.AddComponent<Animation>();
        // The button name comes from the caller: SkipBtn in the garage, SkipTutBtn in the battle.
        tut.skipBtn = Build.Button(_skip, tut.transform, () => tut.SkipTutorial()).gameObject;
        Build.Add<Text>("SkipText", tut.skipBtn.transform);
        tut.nextStageBtn = Build.Button("NextStageBtn", tut.transform, () => tut.NextStage()).gameObject;
        Build.Add<Text>("NextStageText", tut.nextStageBtn.transform);
        Build.Fill(tut);
        // global:: is needed because the method name Tutorial hides the type here; it is added
        // last, so when Unity runs its Awake on an active object, the overlay's fields are already
        // set.
        tut.gameObject.AddComponent<global::Tutorial>();
        return tut;
    }
}
