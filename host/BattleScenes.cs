using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builders of the battle scenes: "Level" (the endless battle) and "TimeLevel0".."TimeLevel2" (timed
/// levels). The ground is a flat box tagged "Ground" whose top is y 0; the player's gun stands at the
/// origin facing +z. Enemy tanks come from five spawn points 90 to 110 ahead (bearings 0, -11.3,
/// 11.3, -20, 20 degrees) and drive straight at the gun, so a tank keeps its bearing; a drag of
/// 10 pixels turns the gun 1 degree. Values picked here (no file gives them): the guns of
/// <see cref="GarageScenes.Gun"/>; the seven enemy types in <see cref="tanks"/>; a tank is 3 wide, 2.1
/// high, 5.2 long; timed-level targets are light tanks (2 shots of gun 0) and motorcycles (1 shot).
/// </summary>
public static class BattleScenes
{
    /// <summary>The seven enemy types, ID 1..7 (tankKilledByTypes has seven counters): kind (0 moto,
    /// 1 standart, 2 artillery), hp, armour, shooting range, damage, top speed in tenths, shell kind.</summary>
    private static readonly int[][] tanks =
    {
        new[] { 0, 100, 0, 30, 25, 50, 0 },
        new[] { 1, 160, 20, 40, 50, 35, 1 },
        new[] { 1, 250, 30, 40, 60, 30, 2 },
        new[] { 1, 350, 40, 40, 70, 25, 2 },
        new[] { 1, 450, 50, 45, 80, 20, 3 },
        new[] { 1, 550, 60, 45, 90, 18, 3 },
        new[] { 2, 220, 10, 80, 150, 15, 4 },
    };

    /// <summary>The endless battle: the spawner with its wave pools and spawn points, the GUI, the
    /// cameras, the HP-bar canvas, the tutorial overlay while "Tut" is not 2 (unless the garage's came
    /// along), and every pool.</summary>
    public static void Level()
    {
        World(true);
        Gui();
        Cameras();
        CommonPools();
        BattlePools();

        Spawner_Controller spawner = Build.Add<Spawner_Controller>("Spawner");
        Build.Set(spawner, "gunPosition", Build.Go("GunPosition").transform);
        // Easiest first: light tank, motorcycle, medium, heavier, elite, artillery, ...
        Build.Set(spawner, "tankPools", new[] { 2, 41, 3, 4, 8, 47, 5, 9, 6, 10, 11 });
        Vector3[] points =
        {
            new Vector3(0, 0, 90), new Vector3(-20, 0, 100), new Vector3(20, 0, 100),
            new Vector3(-40, 0, 110), new Vector3(40, 0, 110)
        };
        Transform[] spawns = new Transform[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            spawns[i] = Build.Go("SpawnPoint" + i).transform;
            spawns[i].position = points[i];
            spawns[i].rotation = Quaternion.Euler(0, 180, 0);
        }
        Build.Set(spawner, "spawnPoints", spawns);
        Transform t34Point = Build.Go("T34Point").transform;
        t34Point.position = new Vector3(6, 0, 5);
        Build.Set(spawner, "t34Point", t34Point);

        // The garage's overlay comes along into the battle (DontDestroyOnLoad); a second one would
        // start the tanks twice. Hiding the panels (a null first one) starts the tanks.
        if (PlayerPrefs.GetInt("Tut") != 2 && UnityEngine.Object.FindObjectOfType<TutCanvas_Controller>() == null)
        {
            GarageScenes.Tutorial(new[] { "TutAim", "TutShoot", "TutItems" }, new GameObject[1], "SkipTutBtn").windows[0].SetActive(true);
        }
    }

    /// <summary>Timed level _id (0 easy, 1 medium, 2 hard): the standing (level 2: driving) targets,
    /// TimeLevelController, the GUI in time mode with EndGameTime_Controller, cameras, the score
    /// poster and the pools.</summary>
    public static void TimeLevel(int _id)
    {
        World(false);
        Gui();
        Cameras();
        CommonPools();
        Build.Add<BD_Controller>("BD");

        TimeLevelController level = Build.Add<TimeLevelController>("TimeLevel");
        level.levelID = (byte)_id;
        Build.Fill(level);

        // Targets: x, z and type (1 motorcycle, 2 light tank); level 2's drive in and out along
        // the line from the gun, so each keeps its bearing.
        float[][] targets = _id == 0
            ? new[] { new float[] { 0, 50, 2 }, new float[] { -15, 70, 2 }, new float[] { 15, 70, 2 } }
            : _id == 1
            ? new[] { new float[] { 0, 60, 2 }, new float[] { -20, 80, 2 }, new float[] { 20, 80, 2 },
                new float[] { -10, 110, 1 }, new float[] { 10, 110, 1 } }
            : new[] { new float[] { 0, 120, 2 }, new float[] { -40, 120, 2 }, new float[] { 40, 120, 2 },
                new float[] { -20, 140, 1 }, new float[] { 20, 140, 1 }, new float[] { 0, 160, 2 } };
        for (int i = 0; i < targets.Length; i++)
        {
            Vector3 at = new Vector3(targets[i][0], 0, targets[i][1]);
            Transform root = Build.Go("Target" + i).transform;
            root.position = at;
            root.rotation = Quaternion.LookRotation(-at);
            TankObject(root, (int)targets[i][2], 0, true);
            // Every target has a path (a track hit pauses it); only level 2 plays them.
            DOTweenPath path = root.gameObject.AddComponent<DOTweenPath>();
            if (_id == 2)
            {
                path.wps = new List<Vector3> { at * 0.5f, at };
                path.duration = 60;
            }
        }
    }

    /// <summary>The flat ground: a box tagged "Ground" whose top is y 0, hit by taps and missed shots;
    /// in the endless battle also a lake (Water_Controller) and the day-time lights (Time_Controller).</summary>
    private static void World(bool _endless)
    {
        BoxCollider ground = Build.Add<BoxCollider>("Ground");
        ground.gameObject.tag = "Ground";
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(2000, 1, 2000);
        if (!_endless)
        {
            return;
        }
        Water_Controller water = Build.Add<Water_Controller>("Water");
        Build.Set(water, "myRenderer", water.gameObject.AddComponent<MeshRenderer>());
        Build.Set(water, "speed", 0.05f);
        Build.Add<Time_Controller>("DayTime");
    }

    /// <summary>The camera rig (CameraController, following the gun): the main camera 1.2 above and 3
    /// behind the gun looking level, so the centre ray meets a tank ahead at any range; the scope
    /// camera (off, 1 ahead); the top view 100 over (0, 0, 50) looking down. Also the world canvas of
    /// the HP bars.</summary>
    private static void Cameras()
    {
        CameraController cam = Build.Add<CameraController>("Cameras");
        Camera main = Build.Add<Camera>("MainCamera", cam.transform);
        main.gameObject.tag = "MainCamera";
        main.transform.localPosition = new Vector3(0, 1.2f, -3);
        Camera scope = Build.Add<Camera>("ScopeCamera", cam.transform);
        scope.transform.localPosition = new Vector3(0, 1.2f, 1);
        scope.gameObject.SetActive(false);
        Transform top = Build.Go("TopView").transform;
        top.position = new Vector3(0, 100, 50);
        top.rotation = Quaternion.Euler(90, 0, 0);
        Build.Set(cam, "mainCam", main);
        Build.Set(cam, "scopeCam", scope);
        Build.Set(cam, "topView", top);
        Build.Add<WorldCanvas_Controller>("WorldCanvas");
    }

    /// <summary>The battle canvas with GUI_Controller: both control layouts (the same button names, only
    /// one survives Awake), the pause menu, the end-of-round panel, the timed-level parts and the top
    /// view's back button; Fill makes the parts nothing reads.</summary>
    private static void Gui()
    {
        Transform canvas = Build.Add<Canvas>("Canvas").transform;
        GUI_Controller gui = Build.Add<GUI_Controller>("GUI", canvas);
        Transform g = gui.transform;

        GameObject controls = Build.Go("Controls", g);
        Build.Set(gui, "controls", controls);
        foreach (string layout in new[] { "SimCon", "ArcCon" })
        {
            GameObject con = Build.Go(layout, controls.transform);
            con.SetActive(false);
            string suffix = layout == "SimCon" ? "" : "Arcade";
            Build.Set(gui, layout == "SimCon" ? "simCon" : "arcCon", con);
            Button shoot = Build.Add<Button>("ShootBtn", con.transform);
            Build.Set(gui, "shootBtn" + suffix, shoot);
            Build.Set(gui, "scopeBtn" + suffix, Build.Add<Button>("ScopeBtn", con.transform));
            Build.Set(gui, "shootBtnImg" + suffix, Build.Add<Image>("ShootReload", shoot.transform));
            Build.Set(gui, "shootBtnIcon" + suffix, Build.Add<Image>("ShootIcon", shoot.transform));
        }
        Build.Button("PauseBtn", controls.transform, () => gui.GamePause(true));

        // Shells: a button, a mark and a count for each of the four.
        GameObject[] marks = new GameObject[4];
        Text[] counts = new Text[4];
        Sprite[] sprites = new Sprite[4];
        for (int i = 0; i < 4; i++)
        {
            int n = i;
            Button b = Build.Button("ShellBtn" + i, controls.transform, () => gui.SwitchShellType(n));
            marks[i] = Build.Go("ShellMark" + i, b.transform);
            marks[i].SetActive(i == 0);
            counts[i] = Build.Add<Text>("ShellCount" + i, b.transform);
            sprites[i] = new Sprite { name = "Shell" + i };
        }
        Build.Set(gui, "shellMarks", marks);
        Build.Set(gui, "shellCountText", counts);
        Build.Set(gui, "shellSprites", sprites);

        // Items: air strike, T34, Katusha, mines.
        string[] items = { "AirStrike", "Tank", "Katusha", "Mines" };
        Action[] uses = { gui.AirStrike, gui.Tank, gui.Katusha, gui.Mines };
        Image[] itemImgs = new Image[4];
        Button[] itemBtns = new Button[4];
        Text[] itemCounts = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            itemBtns[i] = Build.Button(items[i] + "Btn", controls.transform, uses[i]);
            itemImgs[i] = Build.Add<Image>(items[i] + "Cooldown", itemBtns[i].transform);
            itemCounts[i] = Build.Add<Text>(items[i] + "Count", itemBtns[i].transform);
        }
        Build.Set(gui, "itemsImages", itemImgs);
        Build.Set(gui, "itemsBtns", itemBtns);
        Build.Set(gui, "itemsCount", itemCounts);

        GameObject scope = Build.Go("Scope", g);
        scope.SetActive(false);
        Build.Set(gui, "scope", scope);
        Slider zoom = Build.Add<Slider>("ZoomSlider", scope.transform);
        zoom.gameObject.AddComponent<Animation>();
        zoom.maxValue = 30;
        zoom.minValue = 3;
        zoom.onValueChanged.AddListener(gui.ChangeZoom);
        Build.Set(gui, "myScopeSlider", zoom);

        Build.Set(gui, "hpText", Build.Add<Text>("HpText", g));
        Build.Set(gui, "leftPanelAnim", Build.Add<Animation>("LeftPanel", g));

        GameObject quest = Build.Go("QuestPanel", g);
        quest.AddComponent<Animation>();
        Build.Add<Text>("QuestText", quest.transform);
        quest.SetActive(false);
        Build.Set(gui, "questComplitePanel", quest);

        // Pause menu.
        GameObject pause = Build.Go("PauseMenu", g);
        Build.Button("ResumeBtn", pause.transform, () => gui.GamePause(false));
        Build.Button("RestartBtn", pause.transform, gui.RestartRound);
        Build.Button("MenuBtn", pause.transform, gui.GoMainMenu);
        Toggle sound = Build.Add<Toggle>("SoundToggle", pause.transform);
        sound.isOn = true;
        sound.onValueChanged.AddListener(gui.VolumeOnOff);
        Build.Set(gui, "pauseSoundToggle", sound);
        pause.SetActive(false);
        Build.Set(gui, "pauseMenu", pause);

        // Endless parts and the end-of-round panel; GUI_Controller shows one of them and the time parts.
        GameObject endless = Build.Go("EndlessMode", g);
        Build.Set(gui, "endlessGO", endless);
        Build.Set(gui, "tanksDestrTxt", Build.Add<Text>("TanksDestroyed", endless.transform));
        Build.Set(gui, "endGameMenu", EndGamePanel(gui, g));

        // Timed-level parts.
        GameObject time = Build.Go("TimeMode", g);
        Build.Set(gui, "timeGO", time);
        Build.Set(gui, "timerTimeLevel", Build.Add<Text>("Timer", time.transform));
        Build.Set(gui, "targetsHaveDoTxt", Build.Add<Text>("Targets", time.transform));
        Build.Set(gui, "extraSeconds", Build.Add<Text>("ExtraSeconds", time.transform).gameObject);
        Build.Set(gui, "endTimeMenu", EndTimePanel(gui, g));

        // Back from the top view (hidden until an item flies the camera up): no item is placed.
        Button back = Build.Button("backFromTopBtn", g, gui.ReturnInterface);
        back.onClick.AddListener(() => { CameraController.init.CamBack(); back.gameObject.SetActive(false); });
        back.gameObject.SetActive(false);
        Build.Set(gui, "backFromTopBtn", back.gameObject);
        Build.Fill(gui);
    }

    /// <summary>The end-of-round panel (inactive): kills by type, stats, boxes, its buttons.</summary>
    private static GameObject EndGamePanel(GUI_Controller _gui, Transform _parent)
    {
        GameObject panel = Build.Go("EndGameMenu", _parent);
        EndGamePanel_Controller end = panel.AddComponent<EndGamePanel_Controller>();
        Text[] kills = new Text[7];
        for (int i = 0; i < 7; i++)
        {
            kills[i] = Build.Add<Text>("KillsType" + (i + 1), panel.transform);
        }
        Build.Set(end, "TankCountTxt", kills);
        string[] stats = { "Accuracy", "Kills", "TimeLived", "Level", "NextLevel", "ExpProgress", "Exp", "Money" };
        Text[] statTxts = new Text[stats.Length];
        for (int i = 0; i < stats.Length; i++)
        {
            statTxts[i] = Build.Add<Text>(stats[i], panel.transform);
        }
        Build.Set(end, "statsTxt", statTxts);
        GameObject boxes = Build.Go("Boxes", panel.transform);
        boxes.AddComponent<Animation>();
        Build.Set(end, "boxTxt", Build.Add<Text>("BoxCount", boxes.transform));
        Build.Fill(end);
        return EndButtons(_gui, panel);
    }

    /// <summary>An end panel's buttons; the panel starts hidden.</summary>
    private static GameObject EndButtons(GUI_Controller _gui, GameObject _panel)
    {
        Build.Button("AgainBtn", _panel.transform, _gui.RestartRound);
        Build.Button("GarageBtn", _panel.transform, _gui.GoMainMenu);
        Build.Button("RewardAdBtn", _panel.transform, _gui.ShowAdWithReward);
        _panel.SetActive(false);
        return _panel;
    }

    /// <summary>The timed level's end panel (inactive): medals gold, silver, bronze, none.</summary>
    private static GameObject EndTimePanel(GUI_Controller _gui, Transform _parent)
    {
        GameObject panel = Build.Go("EndTimeMenu", _parent);
        EndGameTime_Controller end = panel.AddComponent<EndGameTime_Controller>();
        string[] names = { "GoldMedal", "SilverMedal", "BronzeMedal", "NoMedal" };
        GameObject[] medals = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            medals[i] = Build.Go(names[i], panel.transform);
        }
        Build.Set(end, "medals", medals);
        Build.Fill(end);
        return EndButtons(_gui, panel);
    }

    /// <summary>Pools both kinds of battle use: guns 1000..1003, effects, tracers, pop-ups, HP bars,
    /// enemy tanks and their wrecks.</summary>
    private static void CommonPools()
    {
        for (int i = 0; i < 4; i++)
        {
            Build.Pool(1000 + i, GarageScenes.Gun(i));
        }
        // Effects: 103 shell on the player, 104 explosion, 111 fire, 112 bullet on ground,
        // 113 bullet on the player, 116 stone, 117 sand, 118 ammo rack.
        foreach (int id in new[] { 103, 104, 112, 113, 116, 117, 118 })
        {
            GameObject fx = Build.Prefab("Fx" + id);
            if (id == 104 || id == 118 || id == 103)
            {
                Explosion_Controller ex = fx.AddComponent<Explosion_Controller>();
                Build.Set(ex, "myLight", fx.AddComponent<Light>());
                Build.Set(ex, "amountLight", 2f);
                Build.Add<DecalDestroyer>("Decal", fx.transform);
            }
            Build.Pool(id, fx);
        }
        GameObject fire = Build.Prefab("Fx111");
        fire.AddComponent<FireMark>();
        Build.Pool(111, fire);
        foreach (int id in new[] { 304, 305 })
        {
            GameObject tracer = Build.Prefab("Tracer" + id);
            tracer.AddComponent<TrailRenderer>();
            Build.Pool(id, tracer);
        }
        // Pop-ups: 500 HP bar, 502 damage, 503 armour and module hits, 506 message.
        GameObject bar = Build.Prefab("HpBar");
        bar.AddComponent<Image>();
        bar.AddComponent<OnDisable_Controller>();
        Build.Pool(500, bar);
        GameObject dmg = Build.Prefab("DmgPopup");
        dmg.AddComponent<Animation>();
        Build.Add<Text>("DmgText", dmg.transform);
        Build.Pool(502, dmg);
        GameObject hit = Build.Prefab("HitPopup");
        hit.AddComponent<Animation>();
        HitModule module = hit.AddComponent<HitModule>();
        // Each icon (hidden until HitModule shows it) holds the Text that Repaired counts down and
        // hides; the armour text comes after them, so a pop-up back in the pool still finds it.
        string[] icons = { "TrackIcon", "FuelIcon", "AmmoIcon", "GunIcon" };
        GameObject[] iconGos = new GameObject[icons.Length];
        for (int i = 0; i < icons.Length; i++)
        {
            iconGos[i] = Build.Add<Text>(icons[i], hit.transform).gameObject;
            iconGos[i].SetActive(false);
        }
        Build.Set(module, "icons", iconGos);
        Build.Add<Text>("HitText", hit.transform);
        Build.Pool(503, hit);
        GameObject msg = Build.Prefab("Message");
        msg.AddComponent<RectTransform>();
        Build.Add<Text>("MessageText", msg.transform);
        Build.Pool(506, msg);

        for (int id = 1; id <= tanks.Length; id++)
        {
            Build.Pool(id, TankObject(Build.Prefab("Tank" + id).transform, id, 0, false).gameObject);
            Build.Pool(id + 60, Build.Prefab("Wreck" + id));
            if (tanks[id - 1][0] != 1)
            {
                // Dead motorcycles and artillery go back to pool ID + 40.
                Build.Pool(id + 40, TankObject(Build.Prefab("Tank" + (id + 40)).transform, id, 0, false).gameObject);
            }
        }
        // Elite standart tanks (level 1) in pool ID + 5: types 3..6 (type 2 would clash with 7).
        for (int id = 3; id <= 6; id++)
        {
            Build.Pool(id + 5, TankObject(Build.Prefab("EliteTank" + id).transform, id, 1, false).gameObject);
        }
    }

    /// <summary>Pools only the endless battle uses: plane 1500, mine 1501, T34 1502 (tag T34, its
    /// collider on the object with T34_Controller), Katusha 1503.</summary>
    private static void BattlePools()
    {
        GameObject plane = Build.Prefab("Plane");
        plane.AddComponent<Aeroplane_Controller>();
        Build.Pool(1500, plane);
        Build.Pool(1501, Build.Prefab("Mine"));
        GameObject t34 = Build.Prefab("T34");
        t34.tag = "T34";
        BoxCollider box = t34.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 0.75f, 0);
        box.size = new Vector3(3, 1.5f, 5);
        t34.AddComponent<T34_Controller>();
        Build.Pool(1502, t34);
        GameObject katusha = Build.Prefab("Katusha");
        katusha.AddComponent<Katusha_Controller>();
        Build.Pool(1503, katusha);
    }

    /// <summary>Builds an enemy tank of that type and level on _root (its own object): Tank_Controller,
    /// NavMeshAgent, a disabled NavMeshObstacle, a body box collider, tracks tagged LeftTrack/RightTrack,
    /// a turret tagged Top with the gun and its muzzle flash, the fuel tank and ammo rack zones (radius
    /// 0.8), the HP-bar point and a track trail.</summary>
    private static Tank_Controller TankObject(Transform _root, int _id, int _level, bool _timeLevel)
    {
        int[] t = tanks[_id - 1];
        GameObject go = _root.gameObject;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 0.75f, 0);
        box.size = new Vector3(3, 1.5f, 5);
        NavMeshAgent agent = go.AddComponent<NavMeshAgent>();
        NavMeshObstacle obstacle = go.AddComponent<NavMeshObstacle>();
        obstacle.enabled = false;
        Tank_Controller tank = go.AddComponent<Tank_Controller>();

        Transform body0 = Build.Go("BodyLOD0", _root).transform;
        Transform body1 = Build.Go("BodyLOD1", _root).transform;
        Renderer left = Track("LeftTrack", body0, -1.35f);
        Renderer right = Track("RightTrack", body0, 1.35f);

        BoxCollider topBox = Build.Add<BoxCollider>("Top", _root);
        topBox.gameObject.tag = "Top";
        topBox.transform.localPosition = new Vector3(0, 1.8f, 0);
        topBox.size = new Vector3(1.8f, 0.6f, 1.6f);
        Transform gun = Build.Go("Gun", topBox.transform).transform;
        gun.localPosition = new Vector3(0, 0, 0.8f);
        GameObject fx = Build.Go("ShootFX", gun);
        fx.transform.localPosition = new Vector3(0, 0, 3);
        fx.SetActive(false);

        // Both zones lie behind the front plate: a frontal hit left of centre can set the fuel
        // on fire, one in the centre can blow the ammo rack.
        Transform bak = Build.Go("FuelTank", _root).transform;
        bak.localPosition = new Vector3(-1, 1, 2);
        bak.localScale = Vector3.one * 0.8f;
        Transform ammo = Build.Go("AmmoRack", _root).transform;
        ammo.localPosition = new Vector3(0, 1, 2);
        ammo.localScale = Vector3.one * 0.8f;
        Transform guiPoint = Build.Go("GuiPosition", _root).transform;
        guiPoint.localPosition = new Vector3(0, 3.5f, 0);

        GameObject trail = Build.Go("TrackTrail", _root);
        trail.AddComponent<LineRenderer>();
        trail.AddComponent<Track_Controller>();

        tank.timeLevel = _timeLevel;
        Build.Set(tank, "myTankType", t[0]);
        Build.Set(tank, "maxHP", t[1]);
        Build.Set(tank, "baseArmor", t[2]);
        Build.Set(tank, "shootDistance", t[3]);
        Build.Set(tank, "dmg", t[4]);
        Build.Set(tank, "maxSpeed", t[5] / 10f);
        Build.Set(tank, "myShellType", t[6]);
        Build.Set(tank, "ID", _id);
        Build.Set(tank, "tankLevel", _level);
        Build.Set(tank, "gun", gun);
        Build.Set(tank, "top", topBox.transform);
        Build.Set(tank, "leftTrack", left);
        Build.Set(tank, "rightTrack", right);
        Build.Set(tank, "bodyLOD0", body0);
        Build.Set(tank, "bodyLOD1", body1);
        Build.Set(tank, "scopeSpeed", 1f);
        Build.Set(tank, "turnSpeed", 1f);
        Build.Set(tank, "acceleration", 0.5f);
        Build.Set(tank, "toplivnibak", bak);
        Build.Set(tank, "boeucladka", ammo);
        Build.Set(tank, "guiPosition", guiPoint);
        Build.Set(tank, "shootFX", fx);
        Build.Set(tank, "myMask", -1);
        Build.Set(tank, "myAgent", agent);
        Build.Set(tank, "minTurnAngle", 30);
        return tank;
    }

    /// <summary>A track: a renderer (its texture scrolls) with a collider tagged by its name.</summary>
    private static Renderer Track(string _name, Transform _body, float _x)
    {
        GameObject track = Build.Go(_name, _body);
        track.tag = _name;
        track.transform.localPosition = new Vector3(_x, 0.4f, 0);
        BoxCollider box = track.AddComponent<BoxCollider>();
        box.size = new Vector3(0.5f, 0.8f, 5.2f);
        return track.AddComponent<MeshRenderer>();
    }
}
