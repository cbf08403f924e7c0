/*
 * Runs the in-battle HUD. Awake reads a stored preference, keeps one of two control layouts and
 * wires that layout's shoot and scope buttons to Player_Controller. Other scripts then push values
 * in through the static init: hp, kills, shell counts, floating damage numbers and messages, which
 * are taken from FastPoolManager pools. Items 0 to 3 work in two steps. The button method checks
 * stock, hides the controls and flies the camera. A later Spawn or Attack call with a world
 * position spends one item, spawns from a pool, runs a cooldown fill and brings the controls back
 * after 0.3 s. The class also handles the scope zoom, pause and volume, round-end navigation with
 * an ad counter, quest rewards and the time-level countdown.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each Awake overwrites init, so if there are several instances, other scripts reach whichever one
/// woke last.
/// </summary>
public class GUI_Controller : MonoBehaviour
{
    /// <summary>
    /// Simulation-layout controls, used when controllsType is true; the arcade set below is used
    /// when it is false.
    /// </summary>
    [SerializeField] Button shootBtn;
    [SerializeField] Button scopeBtn;
    [SerializeField] Image shootBtnImg;
    [SerializeField] Image shootBtnIcon;

    [SerializeField] Button shootBtnArcade;
    [SerializeField] Button scopeBtnArcade;
    [SerializeField] Image shootBtnImgArcade;
    [SerializeField] Image shootBtnIconArcade;

    [SerializeField] Slider myScopeSlider;
    [SerializeField] GameObject dmgPanel;
    [SerializeField] Text tanksDestrTxt;
    [SerializeField] GameObject scope;
    [SerializeField] Text hpText;
    [SerializeField] GameObject pauseMenu;
    [SerializeField] Animation sidePanelAnim;
    [SerializeField] Animation leftPanelAnim;
    /// <summary>
    /// NextShellMark shows exactly one of these by index and hides the rest.
    /// </summary>
    [SerializeField] GameObject[] shellMarks;
    /// <summary>
    /// Indexed by shell slot; UpdateShellCount never writes slot 0.
    /// </summary>
    [SerializeField] Text[] shellCountText;
    [SerializeField] Sprite[] shellSprites;
    [SerializeField] Toggle pauseSoundToggle;
    [SerializeField] GameObject endGameMenu;

    [SerializeField] GameObject controls;
    [SerializeField] GameObject backFromTopBtn;
    /// <summary>
    /// The three item arrays are parallel to myCoreData.myItems: 0 air strike, 1 tank, 2 Katusha, 3
    /// mines.
    /// </summary>
    [SerializeField] Image[] itemsImages;
    [SerializeField] Button[] itemsBtns;
    [SerializeField] Text[] itemsCount;
    [SerializeField] Transform msgTransform;
    [SerializeField] GameObject questComplitePanel;
    /// <summary>
    /// Awake destroys one of these two, and Unity then reports the destroyed one as null;
    /// HideControllers checks for that.
    /// </summary>
    [SerializeField] GameObject simCon;
    [SerializeField] GameObject arcCon;

    //time level objects
    [SerializeField] GameObject timeGO;
    [SerializeField] GameObject endlessGO;

    [SerializeField] Text startTimerTxt;
    [SerializeField] Text timerTimeLevel;
    [SerializeField] Text targetsHaveDoTxt;
    [SerializeField] GameObject endTimeMenu;
    [SerializeField] GameObject extraSeconds;

    public static GUI_Controller init;

    CameraController myCamCon;
    SaveDataClass myCoreData;

    /// <summary>
    /// True selects the simulation layout; set once in Awake and read again by getShootBtnImg and
    /// UpdateShellIcon.
    /// </summary>
    bool controllsType = false;
    float dmgDealed;
    /// <summary>
    /// minZoom is kept in the range 3 to 30 by ChengeMinZoom.
    /// </summary>
    float minZoom;
    /// <summary>
    /// Zero means no scope zoom has been remembered yet; ShowHideScope replaces it with minZoom.
    /// </summary>
    float curZoom;

    public void ShowEndGameMenuTimeLevel(float _value)
    {
        endTimeMenu.SetActive(true);
        endTimeMenu.GetComponent<EndGameTime_Controller>().PushData(TimeLevelController.init.levelID, _value);
    }

    /// <summary>
    /// For example, UpdateTargets(10, 3) shows "3/10", and UpdateTargets(10) shows "0/10".
    /// </summary>
    public void UpdateTargets(int _all, int _do = 0)
    {
        targetsHaveDoTxt.text = _do.ToString("0") + "/" + _all.ToString("0");
    }

    void Awake()
    {
        init = this;
        // GetInt returns 0 for a missing key, so a fresh install gets the simulation layout.
        controllsType = PlayerPrefs.GetInt("Controller") < 1;

        //Check controllers... 
        //if type 0 => Sim
        if (controllsType)
        {
            simCon.SetActive(true);
            // Only one layout survives. Both layouts' buttons call the same GunShoot and GunScope,
            // so the rest of the class only has to choose which images to touch.
            Destroy(arcCon);
            shootBtn.onClick.AddListener(() =>
            {
                Player_Controller.init.GunShoot();
            });
            scopeBtn.onClick.AddListener(() =>
            {
                Player_Controller.init.GunScope();
            });
        }
        else//else => Arcade
        {
            arcCon.SetActive(true);
            Destroy(simCon);
            shootBtnArcade.onClick.AddListener(() =>
            {
                Player_Controller.init.GunShoot();
            });
            scopeBtnArcade.onClick.AddListener(() =>
            {
                Player_Controller.init.GunScope();
            });
        }
    }

    void Start()
    {
        // Item, shell and quest methods all read this cached data, so they need Start to have run
        // first.
        myCoreData = Core.myData;

        //first init shells imges;
        for (int i = 0; i < 4; i++)
        {
            UpdateShellCount(i);
        }

        //init items counts;
        for (int i = 0; i < itemsCount.Length; i++)
        {
            itemsCount[i].text = myCoreData.myItems[i].ToString();
        }

        // The volume is recorded at scene start so VolumeOnOff(true) can restore it after muting;
        // a scene started muted keeps the volume recorded before.
        if (AudioListener.volume > 0.01f)
        {
            PlayerPrefs.SetFloat("OldVolume", AudioListener.volume);
        }
        myCamCon = CameraController.init;
    }

    /// <summary>
    /// The value is lowered by 10 in LandscapeLeft and then clamped. For example, 15 gives 5, 8
    /// gives 3 and 40 gives 30. If the slider's max then equals the new min, there is no range left
    /// and the slider is hidden; nothing here shows it again.
    /// </summary>
    public void ChengeMinZoom(float value)
    {

        if (Screen.orientation == ScreenOrientation.LandscapeLeft)
        {
            value -= 10;
        }
        minZoom = value;
        minZoom = Mathf.Clamp(minZoom, 3, 30);
        myScopeSlider.minValue = minZoom;
        if (myScopeSlider.maxValue == myScopeSlider.minValue)
        {
            myScopeSlider.gameObject.SetActive(false);
        }
        Debug.Log("Curent Zoom3: " + minZoom);
    }


    public void ChangeZoom(float value)
    {
        CameraController.init.MoveZoom(value);
    }

    public void TouchZoom(bool _t)
    {
        if (_t)
        {
            myScopeSlider.gameObject.GetComponent<Animation>().Play("Zoom_In");
        }
        else
        {
            myScopeSlider.gameObject.GetComponent<Animation>().Play("Zoom_Out");
        }
    }

    public void HitPlayerChangeHp(int hp)
    {
        hpText.text = hp.ToString("0");
    }

    public void AddTankToDestr(int _count)
    {
        tanksDestrTxt.text = _count.ToString("0");
    }

    public void AddDmg(float _count)
    {
        dmgDealed += _count;
    }

    public void HitInfoShow(float _angle, string _state)
    {

    }

    /// <summary>
    /// Each message is a pooled object (pool 506) placed under msgTransform at its anchor origin.
    /// </summary>
    public void ShowMassage(string _text)
    {
        GameObject msgPool = FastPoolManager.GetPool(506).FastInstantiate();
        msgPool.transform.SetParent(msgTransform);
        msgPool.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        msgPool.GetComponentInChildren<Text>().text = _text;
    }

    public void LeftPanelOpenClose(bool _open)
    {
        if (_open)
        {
            leftPanelAnim.CrossFade("LeftPanelOpen");
        }
        else
        {
            leftPanelAnim.CrossFade("LeftPanelClose");
        }
    }

    // gui   buttons
    public void ReturnInterface()
    {
        // Only re-enables the controls, after the 0.3 s delay in ReturnGUI; backFromTopBtn is left
        // as it is.
        StartCoroutine(ReturnGUI());
    }

    public void AirStrike()
    {
        // First step only: nothing is spent here. The item is used later in AirSrrikeAttack, once
        // the camera flight yields a target.
        if (myCoreData.myItems[0] > 0)
        {
            backFromTopBtn.SetActive(true);
            controls.SetActive(false);
            myCamCon.CamFly(1);
        }
    }


    /// <summary>
    /// Spends one air strike. The plane from pool 1500 starts at x 0 or x 100, because the integer
    /// Random.Range(0, 2) excludes 2, and flies toward _pos.
    /// </summary>
    public void AirSrrikeAttack(Vector3 _pos)
    {
        myCoreData.myItems[0]--;

        GameObject o = FastPoolManager.GetPool(1500).FastInstantiate();
        o.transform.position = new Vector3(100 * UnityEngine.Random.Range(0, 2), 47, -40);
        o.GetComponent<Aeroplane_Controller>().Init(_pos);
        StartCoroutine(AnimateItemsIcons(0));
        StartCoroutine(ReturnGUI());
        backFromTopBtn.SetActive(false);
    }

    IEnumerator ReturnGUI()
    {
        // The short delay keeps the controls hidden briefly after the camera returns, before they
        // reappear.
        yield return new WaitForSeconds(0.3f);
        controls.SetActive(true);
    }
    /// <summary>
    /// There is no camera step. A T34 is spawned at once only if none exists or the existing one is
    /// inactive; otherwise a message is shown and no item is spent.
    /// </summary>
    public void Tank()
    {
        if (myCoreData.myItems[1] >0)
        {
            if (Spawner_Controller.instant.t34 == null)
            {
                myCoreData.myItems[1]--;
                Spawner_Controller.instant.CreateT34();
                StartCoroutine(AnimateItemsIcons(1));
            }
            else
            {
                if (!Spawner_Controller.instant.t34.activeSelf)
                {
                    myCoreData.myItems[1]--;
                    Spawner_Controller.instant.CreateT34();
                    StartCoroutine(AnimateItemsIcons(1));
                }
                else
                {
                    ShowMassage(Localization.getLocalizedString("cantSpawnt34"));
                }
            }
        }
    }

    public void Katusha()
    {
        if (myCoreData.myItems[2] > 0)
        {
            backFromTopBtn.SetActive(true);
            controls.SetActive(false);
            myCamCon.CamFly(2);
        }
    }

    public void SpawnKatusha(Vector3 _pos)
    {
        myCoreData.myItems[2]--;
        GameObject o = FastPoolManager.GetPool(1503).FastInstantiate();
        o.transform.position = _pos;
        //spawnel katyush :D
        o.GetComponent<Katusha_Controller>().InitKatusha();
        StartCoroutine(AnimateItemsIcons(2));
        StartCoroutine(ReturnGUI());
        backFromTopBtn.SetActive(false);
    }

    public void Mines()
    {
        if (myCoreData.myItems[3] > 0)
        {
            backFromTopBtn.SetActive(true);
            controls.SetActive(false);
            myCamCon.CamFly(3);
        }
    }

    public void SpawnMines(Vector3 _pos)
    {
        myCoreData.myItems[3]--;
        GameObject o = FastPoolManager.GetPool(1501).FastInstantiate();
        o.transform.position = _pos;
        // The spawner is given the mine's transform.
        Spawner_Controller.instant.AddMine(o.transform);
        StartCoroutine(AnimateItemsIcons(3));
        StartCoroutine(ReturnGUI());
        backFromTopBtn.SetActive(false);
    }



    /// <summary>
    /// Runs the item cooldown. The button is disabled while the icon fills from 0 to 1 over about
    /// delay seconds (60, 90, 120 or 40; 10 for any other index). At 60 fps, with delay 60,
    /// stepTime is about 0.0167 / 60 ≈ 0.00028, so about 3600 waits of 0.0167 s each, roughly 60 s.
    /// stepTime is fixed from the frame the cooldown starts.
    /// </summary>
    IEnumerator AnimateItemsIcons(int _num)
    {
        float delay = 10;

        switch (_num)
        {
            case 0:
                delay = 60;
                break;
            case 1:
                delay = 90;
                break;
            case 2:
                delay = 120;
                break;
            case 3:
                delay = 40;
                break;

            default:
                break;
        }
        itemsBtns[_num].interactable = false;

        float stepTime = Time.deltaTime / delay;

        // The count is refreshed at the start, after the caller has already decremented it.
        itemsCount[_num].text = myCoreData.myItems[_num].ToString();
        for (float i = 0; i < 1f; i += stepTime)
        {
            itemsImages[_num].fillAmount = i;
            yield return new WaitForSeconds(Time.deltaTime);
        }

        itemsBtns[_num].interactable = true;
    }

    public void ShowSidePanel(bool _open)
    {
        if (_open)
        {
            sidePanelAnim.CrossFade("SidePanleOpen");
        }
        else
        {
            sidePanelAnim.CrossFade("SidePanleClose");
        }
    }

    public void SwitchShellType(int _n)
    {
        Player_Controller.init.SwitchShell(_n);
    }

    /// <summary>
    /// Reads the ammo row of the current gun. Slot 0 is skipped, so its text is never set here.
    /// </summary>
    public void UpdateShellCount(int _num)
    {
        if (_num != 0)
        {
            shellCountText[_num].text = myCoreData.myGunsAmmo[(int)myCoreData.currentGun, _num].ToString();
        }
    }

    public void UpdateShellIcon(int value)
    {
        if (controllsType)
        {
            shootBtnIcon.sprite = shellSprites[value];
        }
        else
        {
            shootBtnIconArcade.sprite = shellSprites[value];
        }
    }

    public void ShowHideControlls(bool sh)
    {
        controls.SetActive(sh);
    }

    /// <summary>
    /// Hides every mark first, so exactly one stays visible.
    /// </summary>
    public void NextShellMark(int value)
    {
        foreach (GameObject o in shellMarks)
        {
            o.SetActive(false);
        }
        shellMarks[value].SetActive(true);
    }

    /// <summary>
    /// The world position is converted to screen space with the camera that is active now. The "#"
    /// format rounds and drops decimals, so 12.6 shows " -13" and 0 shows " -". The tilt is an
    /// integer from -10 to 9 degrees. Critical hits are red, others white.
    /// </summary>
    public void ShowDmgPanel(float _dmg, Vector3 _pos, bool _critical)
    {
        GameObject pPool = FastPoolManager.GetPool(502).FastInstantiate();
        pPool.transform.SetParent(transform);
        pPool.transform.position = CameraController.init.GetCurCam().WorldToScreenPoint(_pos);
        Text t = pPool.GetComponentInChildren<Text>();
        t.text = " -" + _dmg.ToString("#");
        t.transform.eulerAngles = Vector3.forward * UnityEngine.Random.Range(-10, 10);
        if (_critical)
        {
            t.color = Color.red;
        }
        else
        {
            t.color = Color.white;
        }
        pPool.GetComponent<Animation>().Play("Dmg_Animation");
    }

    /// <summary>
    /// Like ShowDmgPanel, but it uses pool 503, Camera.main and the default text color.
    /// </summary>
    public void ShowBreakArmorPanel(float _amount, Vector3 _pos)
    {
        GameObject pPool = FastPoolManager.GetPool(503).FastInstantiate();
        pPool.transform.SetParent(transform);
        pPool.transform.position = Camera.main.WorldToScreenPoint(_pos);
        Text t = pPool.GetComponentInChildren<Text>();
        t.text = " -" + _amount.ToString("#");
        t.transform.eulerAngles = Vector3.forward * UnityEngine.Random.Range(-10, 10);
        pPool.GetComponent<Animation>().Play("Dmg_Animation");
    }

    /// <summary>
    /// Shows the hit module _m at the hit point and a countdown of _t seconds; Repaired returns the
    /// object to pool 503 when the countdown ends.
    /// </summary>
    public void HitShells(int _m, Vector3 _pos, float _t)
    {
        GameObject hm = FastPoolManager.GetPool(503).FastInstantiate();
        hm.GetComponent<HitModule>().Hit(_m);
        hm.transform.SetParent(transform);
        hm.transform.position = Camera.main.WorldToScreenPoint(_pos);
        StartCoroutine(Repaired(hm, _t));
    }

    /// <summary>
    /// Counts down once per frame. For example, 2.34 shows "2.3 sec.". When the time reaches 0 or
    /// below, the text is hidden and the icon goes back to the pool.
    /// </summary>
    IEnumerator Repaired(GameObject _icon, float _time)
    {
        Text _t = _icon.GetComponentInChildren<Text>();
        _t.gameObject.SetActive(true);
        float currTmr = _time;
        while (currTmr > 0)
        {
            _t.text = currTmr.ToString("#.#") + " sec.";
            yield return null;
            currTmr -= Time.deltaTime;
        }
        _t.gameObject.SetActive(false);
        FastPoolManager.GetPool(503).FastDestroy(_icon);
    }

    /// <summary>
    /// Returns the shoot button image of the layout chosen in Awake.
    /// </summary>
    public Image getShootBtnImg()
    {
        if (controllsType)
        {
            return shootBtnImg;
        }
        else
        {
            return shootBtnImgArcade;
        }

    }

    /// <summary>
    /// Zoom is remembered across scope use. Suppose minZoom is 5: the first show uses 5; if the
    /// player slides to 12 and hides, curZoom becomes 12 and the next show restores 12.
    /// </summary>
    public void ShowHideScope(bool _show)
    {
        scope.SetActive(_show);

        if (_show)
        {
            if (curZoom == 0)
            {
                curZoom = minZoom;
            }
            Debug.Log("CurZoom: " + curZoom);
            myScopeSlider.value = curZoom;

            CameraController.init.MoveZoom(curZoom);
        }
        else
        {
            curZoom = myScopeSlider.value;
        }

    }

    public void EndRoundAndGetReward()
    {
        // Restores normal time in case a pause had frozen it.
        Time.timeScale = 1;
        endGameMenu.SetActive(true);
        endGameMenu.GetComponent<EndGamePanel_Controller>().Activate();

        // An ad is shown only when the shared counter is exactly 4, and the counter then goes back
        // to 0.
        if (Core.playCountAds == 4)
        {
            Core.playCountAds = 0;
            Ads_Controller.init.ShowAd();
        }
    }

    /// <summary>
    /// The panel texts are built first. The reward is then added once for each of the first five
    /// active slots that hold this quest, and each matching slot is cleared.
    /// </summary>
    public void CompliteQuest(Quest _q)
    {
        string[] _txts = new string[2];
        _txts[0] = Localization.getLocalizedString("questComplite");
        _txts[1] = Localization.getLocalizedString("youGet") + " " + _q.reward.ToString() + " " + Localization.getLocalizedString("gold");

        StartCoroutine(AnimateQuestPanel(_txts));

        for (int i = 0; i < 5; i++)
        {
            if (myCoreData.myActiveQuests[i] == _q)
            {
                myCoreData.myGold += _q.reward;
                myCoreData.myActiveQuests[i] = null;
            }
        }
    }

    /// <summary>
    /// Shows the first text for 2 s and the second for 1 s, then hides the panel.
    /// </summary>
    IEnumerator AnimateQuestPanel(string[] _txts)
    {
        questComplitePanel.SetActive(true);
        questComplitePanel.GetComponent<Animation>().Play("CompliteQuestAnimation");
        questComplitePanel.GetComponentInChildren<Text>().text = _txts[0];
        yield return new WaitForSeconds(2f);
        questComplitePanel.GetComponentInChildren<Text>().text = _txts[1];
        yield return new WaitForSeconds(1f);
        questComplitePanel.SetActive(false);
    }

    public void RestartRound()
    {
        // Time scale is reset before loading, so the reloaded scene does not start frozen. The ad
        // check below still runs, because LoadScene completes on the next frame.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        if (Core.playCountAds == 4)
        {
            Core.playCountAds = 0;
            Ads_Controller.init.ShowAd();
        }
    }

    public void GoMainMenu()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Hungar");

        if (Core.playCountAds == 4)
        {
            Core.playCountAds = 0;
            Ads_Controller.init.ShowAd();
        }
    }

    /// <summary>
    /// Restores the volume Start saved. GetFloat returns 0 if nothing was ever saved, so unmuting
    /// would then leave the volume at 0.
    /// </summary>
    public void VolumeOnOff(bool value)
    {
        if (value)
        {
            AudioListener.volume = PlayerPrefs.GetFloat("OldVolume");
        }
        else
        {
            AudioListener.volume = 0;
        }
    }

    public void GamePause(bool _show)
    {
        pauseMenu.SetActive(_show);
        Player_Controller.init.Pause(_show);
        // The toggle follows the current volume, using the same 0.01 threshold as Start.
        pauseSoundToggle.isOn = AudioListener.volume > 0.01f;
    }

    public void ShowAdWithReward()
    {
        Ads_Controller.init.ShowRewardedAd(Ads_Controller.RType.gold);
    }

    /// <summary>
    /// The default false hides both layouts and true shows them. The null checks skip the layout
    /// destroyed in Awake.
    /// </summary>
    public void HideControllers(bool _n = false)
    {
        if (simCon != null)
        {
            simCon.SetActive(_n);
        }
        if (arcCon != null)
        {
            arcCon.SetActive(_n);
        }
    }

    public void LoadTimeLevel()
    {
        endlessGO.SetActive(false);
        timeGO.SetActive(true);
        StartCoroutine(StartTimerAnimation());
    }

    public void LoadEndLessLevel()
    {
        endlessGO.SetActive(true);
        timeGO.SetActive(false);
    }

    /// <summary>
    /// Counts down 3, 2, 1. Each number grows from scale 1 to 2 at 3 per second (about 0.33 s),
    /// holds for 0.2 s, then shrinks to 0 at 7 per second (about 0.29 s). "GO!" brings the
    /// controllers back during its hold, and the time level starts only after the text is hidden.
    /// </summary>
    IEnumerator StartTimerAnimation()
    {
        startTimerTxt.gameObject.SetActive(true);
        for (int i = 3; i > 0; i--)
        {
            startTimerTxt.text = i.ToString("0");

            for (float k = 1; k < 2f; k += Time.deltaTime * 3)
            {
                startTimerTxt.transform.localScale = Vector3.one * k;
                yield return null;
            }
            yield return new WaitForSeconds(0.2f);
            for (float k = 2f; k > 0; k -= Time.deltaTime * 7)
            {
                startTimerTxt.transform.localScale = Vector3.one * k;
                yield return null;
            }
        }
        startTimerTxt.text = "GO!";
        for (float k = 1; k < 2f; k += Time.deltaTime * 3)
        {

            startTimerTxt.transform.localScale = Vector3.one * k;
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);
        HideControllers(true);
        for (float k = 2f; k > 0; k -= Time.deltaTime * 7)
        {
            startTimerTxt.transform.localScale = Vector3.one * k;
            yield return null;
        }
        startTimerTxt.gameObject.SetActive(false);

        TimeLevelController.init.StartGame();
    }

    /// <summary>
    /// For example, 12.34 shows "12.3" followed by a space and the localized word.
    /// </summary>
    public void UpdateTimer(float _timer)
    {
        timerTimeLevel.text = _timer.ToString("0.0") + " " + Localization.getLocalizedString("seconds");
    }

    /// <summary>
    /// A gain is shown red with a "+", and a loss green with its own minus sign from formatting.
    /// For example, 5 shows "+5.0" in red and -3 shows "-3.0" in green; there is no space before
    /// the localized word.
    /// </summary>
    public void AddExtraSeconds(float _t)
    {
        Color _c = Color.white;
        string _m = string.Empty;
        if (_t > 0)
        {
            _m = "+";
            _c = Color.red;
        }
        else
        {
            _c = Color.green;
        }
        extraSeconds.GetComponent<Text>().text = _m + _t.ToString("0.0") + Localization.getLocalizedString("seconds");
        extraSeconds.GetComponent<Text>().color = _c;
        extraSeconds.SetActive(true);
        StartCoroutine(HideText());
    }

    /// <summary>
    /// Grows from scale 0.5 to 1 at 4 per second (about 0.125 s), holds 1 s, shrinks back to 0.5 at
    /// 7 per second, then hides. Calls that overlap each start their own coroutine on the same
    /// object.
    /// </summary>
    IEnumerator HideText()
    {
        for (float i = 0.5f; i < 1; i += Time.deltaTime * 4)
        {
            extraSeconds.transform.localScale = Vector3.one * i;
            yield return null;
        }

        yield return new WaitForSeconds(1);

        for (float i = 1f; i > 0.5f; i -= Time.deltaTime * 7)
        {
            extraSeconds.transform.localScale = Vector3.one * i;
            yield return null;
        }
        extraSeconds.SetActive(false);
    }
}
