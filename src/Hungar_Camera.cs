/*
 * Runs the garage scene from the camera. It flies the camera in through opening doors and orbits
 * the shown gun under touch. It also serves the UI handlers for buying guns, skins, items, ammo
 * and boxes, opening loot boxes, upgrading skills and showing news. Purchases change the shared
 * save object Core.myData (cached as myCoreData in Start), then call Core.SaveData and
 * SuccesfullBuy, which animates the money, gold or box counter from its old value to the new one.
 * Camera input is gated by readyToMove, set when the intro coroutine ends and cleared in box view,
 * and by onPosition, set while SmoothSwitchPosition drives the camera to a viewpoint.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Advertisements;
using SA.Common.Pattern;

public class Hungar_Camera : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach this component; if several instances exist, the last
    /// to awake wins.
    /// </summary>
    public static Hungar_Camera init;

    /// <summary>
    /// UpdateMarks uses index 0 for an owned gun's arrow and index 1 for an unowned one.
    /// </summary>
    [SerializeField] private Color[] arrowColors;
    [SerializeField] private Image[] arrows;
    [SerializeField] private Transform targetTR;
    /// <summary>
    /// Camera viewpoints for SwitchToSide; index 0 is never read, because viewpoint 0 is computed
    /// from the gun's position.
    /// </summary>
    [SerializeField] private Transform[] positions;
    /// <summary>
    /// Gun prefabs indexed by gun ID, as used by Start and SelectGun.
    /// </summary>
    [SerializeField] private GameObject[] myGuns;
    [SerializeField] private Transform gunBtnsPanel;
    [SerializeField] private GameObject gunBtn;
    [SerializeField] private GameObject modulsMenu;
    [SerializeField] private GameObject gunSelector;
    [SerializeField] private BuyPanel buyWindow;
    [SerializeField] private GameObject updatePanel;
    [SerializeField] private GameObject ammoPanel;
    [SerializeField] private GameObject ammoBuyWindow;
    [SerializeField] private Canvas myCanvas;
    /// <summary>
    /// Screen anchors, one per shell button, where OpenAmmoBuyWindow places the ammo buy window.
    /// </summary>
    [SerializeField] private RectTransform[] btnsRectPos;
    [SerializeField] private GameObject blockCollider;
    [SerializeField] private GUIPanel_Controller myPanel;
    [SerializeField] private Animation moneyAnimation;
    [SerializeField] private Text moneyTxt;
    [SerializeField] private Animation goldAnimation;
    [SerializeField] private Text goldTxt;
    [SerializeField] private Animation boxAnimation;
    [SerializeField] private Text boxTxt;
    /// <summary>
    /// The box shown in box view. While it is non-null, SelectGun returns early, and OpenBoxBtn
    /// needs it to be set.
    /// </summary>
    [SerializeField] private GameObject boxGo;
    [SerializeField] private Toggle updToggle;
    [SerializeField] private Toggle skinToggle;
    [SerializeField] private Toggle amoToggle;
    /// <summary>
    /// One mark per gun; UpdateMarks moves the selected mark and sets the owned-state mark on the
    /// first four.
    /// </summary>
    [SerializeField] private GunMark[] marks;
    [SerializeField] private Transform leftDoor;
    [SerializeField] private Transform rightDoor;
    [SerializeField] private GameObject outsideBoxes;
    [SerializeField] private Animation mySidePanelAnim;
    [SerializeField] private Animation myLeftSidePanel;
    [SerializeField] private GameObject mySidePanel;
    [SerializeField] private GameObject mySideLeftPanel;
    [SerializeField] private Toggle myBoxesToggle;
    [SerializeField] private GameObject rewardWindow;
    [SerializeField] private GameObject buySkinPanel;
    [SerializeField] private Text skinBuyInfoText;
    [SerializeField] private Text msgTxt;
    /// <summary>
    /// Toggles whose rects GetBtnRect hands out by index.
    /// </summary>
    [SerializeField] private Toggle[] myButtons;

    [SerializeField] private GameObject rateAppPanel;
    [SerializeField] private GameObject exitPanel;
    [SerializeField] private GameObject newsGO;
    [SerializeField] private Text newsText;
    [SerializeField] private GameObject boxesWithGifts;

    [SerializeField] private GameObject massageGifts;
    [SerializeField] private Button linkBtn;

    public Text logText;
    /// <summary>
    /// The display instance of the gun on show; SelectGun destroys and replaces it, and most shop
    /// methods read its ID.
    /// </summary>
    public Gun_Controller currentGun;

    private SaveDataClass myCoreData;
    /// <summary>
    /// True while SmoothSwitchPosition runs or the camera is parked at a side viewpoint; while set,
    /// Update neither auto-rotates nor drags the camera.
    /// </summary>
    public bool onPosition = false;
    /// <summary>
    /// Set when a touch begins on a collider tagged Wheel and cleared in any frame with no touches.
    /// It switches the orbit from slow automatic rotation to finger drag.
    /// </summary>
    public bool clicked = false;
    /// <summary>
    /// Axis used by RotateAround for the orbit around targetTR.
    /// </summary>
    private Vector3 dir = Vector3.up;
    private float oldPosition;
    /// <summary>
    /// Degrees of orbit per pixel of horizontal drag: with Sense 1, a finger moving 20 pixels in a
    /// frame turns the camera 20 degrees.
    /// </summary>
    [SerializeField] private float Sense = 1;
    /// <summary>
    /// Kept so SwitchToSide can stop a running move before starting the next one.
    /// </summary>
    private Coroutine myMoveCor;
    [SerializeField] private Transform boxCameraPoint;
    private Vector3 gunPos = new Vector3(0f, 2f, -5f);
    private Quaternion gunRot = new Quaternion(0f, 0f, 0f, 1f);

    public RectTransform GetBtnRect(int _id)
    {
        // An _id outside myButtons throws IndexOutOfRangeException.
        return myButtons[_id].GetComponent<RectTransform>();
    }

    void Awake()
    {
        init = this;
    }

    /// <summary>
    /// Run through Invoke one second after Start. A "Tut" pref below 1 means the tutorial has not
    /// been finished.
    /// </summary>
    private void LoadTutorialOrNot()
    {
        if(PlayerPrefs.GetInt("Tut") < 1)
        {
            Tutorial.init.LoadTutorialHungar();
            Debug.Log("Start Tutorial");
        }
    }

	void Start () {
        myCoreData = Core.myData;
        UpdateMarks();
        // Invoke finds the method by its name string, so renaming LoadTutorialOrNot stops this
        // call without a compile error.
        Invoke("LoadTutorialOrNot", 1f);
        // The cast turns the stored gun selection into an index into myGuns; the instance becomes
        // currentGun.
        GameObject temp = Instantiate(myGuns[(int)myCoreData.currentGun]);
        temp.GetComponent<Gun_Controller>().enabled = true;
        // The garage copy loses its Player_Controller and gets its sphere collider enabled. It
        // sits at the world origin, the point that ShowTank's preview also uses.
        Destroy(temp.GetComponent<Player_Controller>());
        temp.GetComponent<SphereCollider>().enabled = true;
        temp.transform.position = Vector3.zero;
        currentGun = temp.GetComponent<Gun_Controller>();
        StartCoroutine(StartGameCameraMove());
        // The "0,0" format adds group separators and shows at least two digits: 5 becomes "05" and
        // 12345 becomes "12,345" (the separator follows the current culture).
        moneyTxt.text = myCoreData.myMoney.ToString("0,0");
        goldTxt.text = myCoreData.myGold.ToString("0,0");
        boxTxt.text = myCoreData.myBoxes.ToString("0,0");
        // The rate panel opens only if the player has not rated, Core.playCountAds is above 1 and
        // Ads_Controller.init.playTime is above 240.
        if (!myCoreData.settings.rated && !rateAppPanel.activeSelf && Core.playCountAds > 1 && Ads_Controller.init.playTime > 240)
        {
            rateAppPanel.SetActive(true);
        }
        // Ads_Controller.init.loadNews is set when loadNews finishes, so news is fetched at most
        // once for as long as that controller keeps the flag.
        if(!Ads_Controller.init.loadNews)
        {
            StartCoroutine(loadNews());
        }
        // FindObjectOfType returns null when no RewardSystem is in the scene, and this call would
        // then throw.
        FindObjectOfType<RewardSystem>().ActivateRS();
    }

    /// <summary>
    /// Fetches news in two steps. A status request must answer with exactly "ok"; only then is the
    /// news for the current language code fetched. The news is shown only when its full text
    /// differs from the one stored under "PrevNews", so the same news is not shown twice.
    /// </summary>
    IEnumerator loadNews()
    {
        WWW www = new WWW("http://news-server.example/OneWarrior2/News/Info.php");
        yield return www;
        Debug.Log(www.text);
        if (www.text == "ok")
        {
            Debug.Log("Current Language = "+Localization.langCode);
            WWW news = new WWW("http://news-server.example/OneWarrior2/News/"+ Localization.langCode + "/News.php");
            yield return news;
            if(PlayerPrefs.GetString("PrevNews") != news.text)
            {
                newsGO.SetActive(true);
                string _link = string.Empty;
                string parseNews = news.text;
                // The news text is split on '^'. For example, "Title^Body^" gives "Title", "Body"
                // and an empty last segment, which the loop skips.
                string[] textsNews = parseNews.Split(new string[] { "^" }, System.StringSplitOptions.None);
                foreach (string element in textsNews)
                {
                    // Each non-empty segment, the first included, makes the link button visible.
                    // Only segments that IsWebLink accepts get a click listener.
                    if (element.Length > 0)
                    {
                        linkBtn.gameObject.SetActive(true);
                        _link = element;
                        Debug.Log(element);
                        if (IsWebLink(element))
                        {
                            // Since C# 5 the foreach variable is new on each pass, so each
                            // listener opens its own segment.
                            linkBtn.onClick.AddListener(() => {
                                OpenUrl(element);
                            });
                        }
                    }
                }

                // Split always returns at least one element, so index 0 exists even when the text
                // holds no '^'.
                newsText.text = textsNews[0];
                PlayerPrefs.SetString("PrevNews", news.text);
            }
        }
        // Set on every path, including a status reply other than "ok", so a failed check is not
        // retried while the flag holds.
        Ads_Controller.init.loadNews = true;
    }

    /// <summary>
    /// Accepts only absolute URIs with the http or https scheme, after trimming whitespace.
    /// Relative paths and other schemes give false.
    /// </summary>
    private static bool IsWebLink(string _value)
    {
        System.Uri uri;
        return System.Uri.TryCreate(_value.Trim(), System.UriKind.Absolute, out uri)
            && (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
    }

    public void OpenUrl(string _value)
    {
        Application.OpenURL(_value);
    }

    /// <summary>
    /// The garage's play buttons: saves, then loads the level scene _scene.
    /// </summary>
    public void LoadLevel(string _scene)
    {
        // Saving first keeps purchases made in the garage when the scene is replaced.
        Core.SaveData();
        SceneManager.LoadScene(_scene);
    }

    /// <summary>
    /// Grows the message toward full scale, holds it for two seconds, then shrinks it toward zero.
    /// At 60 fps the grow step is about 0.05 a frame, so it lasts about 20 frames (a third of a
    /// second). Each Lerp starts from the current scale, so the change speeds up as i rises.
    /// </summary>
    IEnumerator ShowMsg(string _msg)
    {
        msgTxt.text = _msg;
        for(float i = 0; i < 1; i += Time.deltaTime * 3)
        {
            msgTxt.gameObject.transform.localScale = Vector3.Lerp(msgTxt.gameObject.transform.localScale, Vector3.one, i);
            yield return null;
        }
        yield return new WaitForSeconds(2f);
        // The shrink factor 1-i runs from 0 to 1 over about one second.
        for (float i = 1; i > 0; i -= Time.deltaTime)
        {
            msgTxt.gameObject.transform.localScale = Vector3.Lerp(msgTxt.gameObject.transform.localScale, Vector3.zero, 1-i);
            yield return null;
        }
    }

    /// <summary>
    /// _num picks the counter: 0 money, 1 gold, 2 boxes. The caller must have changed myCoreData
    /// already and passes the value from before the change, which the animation starts from.
    /// </summary>
    public void SuccesfullBuy(int oldMoney, int _num = 0)
    {
        StartCoroutine(UpdatePlayerAnimation(oldMoney, _num));
    }

    public void ErrorBuy(int _num = 0)
    {
        StartCoroutine(ErrorBuyPlayerPanelAnimation(_num));
    }

    /// <summary>
    /// Each frame lerps the shown value from its last shown value toward the stored total, with t
    /// rising from 0 over half a second, then snaps to the exact total. For example, from 1000
    /// toward 500 with j = 0.1 the display shows 950. Any other _num does nothing.
    /// </summary>
    IEnumerator UpdatePlayerAnimation(float oldMoney, int _num)
    {
        switch (_num)
        {
            case 0:
                moneyAnimation.Play("AnimateScale");
                yield return new WaitForSeconds(0.1f);
                for (float j = 0; j < 0.5f; j += Time.deltaTime)
                {
                    oldMoney = Mathf.Lerp(oldMoney, myCoreData.myMoney, j);
                    moneyTxt.text = oldMoney.ToString("0,0");
                    yield return null;
                }
                oldMoney = myCoreData.myMoney;
                moneyTxt.text = oldMoney.ToString("0,0");
                break;
            case 1:
                goldAnimation.Play("AnimateScale");
                yield return new WaitForSeconds(0.1f);
                for (float j = 0; j < 0.5f; j += Time.deltaTime)
                {
                    oldMoney = Mathf.Lerp(oldMoney, myCoreData.myGold, j);
                    goldTxt.text = oldMoney.ToString("0,0");
                    yield return null;
                }
                oldMoney = myCoreData.myGold;
                goldTxt.text = oldMoney.ToString("0,0");
                break;
            case 2:
                boxAnimation.Play("AnimateScale");
                yield return new WaitForSeconds(0.1f);
                for (float j = 0; j < 0.5f; j += Time.deltaTime)
                {
                    oldMoney = Mathf.Lerp(oldMoney, myCoreData.myBoxes, j);
                    // Boxes are shown with the plain "0" format, so no separators and no leading
                    // zero.
                    boxTxt.text = oldMoney.ToString("0");
                    yield return null;
                }
                oldMoney = myCoreData.myBoxes;
                boxTxt.text = oldMoney.ToString("0");
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Flashes the counter red and back every 0.1 s, ten times, for one second. The last pass (i =
    /// 9) is odd, so the original color is restored. Only money (0) and gold (1) flash; other
    /// values do nothing.
    /// </summary>
    IEnumerator ErrorBuyPlayerPanelAnimation(int _num)
    {
        if(_num == 0)
        {
            Color stColor = moneyTxt.color;
            moneyAnimation.Play("AnimateRotate");
            for (int i = 0; i < 10; i++)
            {
                if (i % 2 == 0)
                {
                    moneyTxt.color = Color.red;
                    yield return new WaitForSeconds(0.1f);
                }
                else
                {
                    moneyTxt.color = stColor;
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
        else if(_num == 1)
        {
            Color stColor = goldTxt.color;
            goldAnimation.Play("AnimateRotate");
            for (int i = 0; i < 10; i++)
            {
                if (i % 2 == 0)
                {
                    goldTxt.color = Color.red;
                    yield return new WaitForSeconds(0.1f);
                }
                else
                {
                    goldTxt.color = stColor;
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }

    }

    /// <summary>
    /// StopAllCoroutines stops every coroutine on this component, including the intro move, news
    /// loading, counter animations and the box reward delay; back in box view, a reward so cut off
    /// is rolled at once. readyToMove is cleared in box view. No box is spawned when the player has
    /// none.
    /// </summary>
    public void SwitchCanToBoxe(bool value)
    {
        StopAllCoroutines();
        string switchValue = value ? "Box" : "Gun";
        // Cross-fades this object's Animation between the "Box" and "Gun" clips.
        GetComponent<Animation>().CrossFade(switchValue);
        readyToMove = !value;
        if (value)
        {
            // A box opened before the last switch gets the reward that StopAllCoroutines cut off.
            if (openingBoxStage && !rewardWindow.activeSelf)
            {
                StartCoroutine(BoxAnimationDelay(0));
            }
            if (myCoreData.myBoxes <= 0)
            {
                return;
            }
            // The box comes from the FastPoolManager pool keyed 3000, at a fixed spot and turned
            // -90 degrees about Y. SpawnNewBox uses the same placement, so the two must change
            // together.
            boxGo = FastPoolManager.GetPool(3000).FastInstantiate();
            boxGo.transform.position = new Vector3(-7.818f, 0, -3.428f);
            boxGo.transform.eulerAngles = Vector3.up * -90f;
        }
        else
        {
            if (boxGo != null)
            {
                Destroy(boxGo);
            }
        }
    }

    public void ResetTutorial()
    {
        // With "Tut" at 0, the next LoadTutorialOrNot and the end of the intro move start the
        // tutorial again.
        PlayerPrefs.SetInt("Tut",0);
    }

    public void OpenBoxBtn()
    {
        // No box is on show, or a box is already being opened, so the tap is ignored.
        if(boxGo == null || openingBoxStage)
        {
            return;
        }
        openingBoxStage = true;
        // The box is spent and saved before the reward is rolled. The counter animates from the
        // pre-spend count (current + 1).
        myCoreData.myBoxes--;
        Core.SaveData();
        SuccesfullBuy(myCoreData.myBoxes + 1, 2);
        Animation _boxAnim = boxGo.GetComponent<Animation>();
        _boxAnim.Play();
        // The reward is rolled 2.3 s later. openingBoxStage stays true until SpawnNewBox clears
        // it.
        StartCoroutine(BoxAnimationDelay(2.3f));
    }

    /// <summary>
    /// Ends the opening stage, removes the opened box, and shows the next one only if boxes remain.
    /// </summary>
    public void SpawnNewBox()
    {
        openingBoxStage = false;
        Destroy(boxGo);
        if (myCoreData.myBoxes > 0)
        {
            boxGo = FastPoolManager.GetPool(3000).FastInstantiate();
            boxGo.transform.position = new Vector3(-7.818f, 0, -3.428f);
            boxGo.transform.eulerAngles = Vector3.up * -90f;
        }
    }

    /// <summary>
    /// Rolls one reward, adds it to the save data, saves, and opens the reward window. rew is the
    /// reward ID handed to the window, s is the amount, and inf is the localized text.
    /// </summary>
    IEnumerator BoxAnimationDelay(float _t)
    {
        yield return new WaitForSeconds(_t);
        // rnd falls in [0,100]. The bands give: money up to 31 (about 31%), gold to 56 (25%), item
        // 0 to 66, item 1 to 76, item 2 to 86 (10% each), a skin to 90 (4%), and item 3 above 90
        // (10%).
        float rnd = Random.Range(0, 100f);
        int rew = Random.Range(0, 10);
        float s = Random.Range(0, 100);
        var dublicat = false;
        string inf = string.Empty;
        if (rnd <= 31f)
        {
            rew = 0;
            int oldMoney = myCoreData.myMoney;
            // Integer Random.Range excludes its maximum, so money runs from 2000 to 19999. The
            // item and gold ranges below likewise stop one short, for example 3 to 29.
            s = Random.Range(2000, 20000);
            myCoreData.myMoney += (int)s;
            SuccesfullBuy(oldMoney, 0);
            inf = Localization.getLocalizedString("get_money");
        }
        else if(rnd > 31f && rnd <= 56f)
        {
            rew = 1;
            int oldMoney = myCoreData.myGold;
            s = Random.Range(2, 20);
            myCoreData.myGold += (int)s;
            SuccesfullBuy(oldMoney, 1);
            inf = Localization.getLocalizedString("get_gold");
        }
        else if(rnd > 56f && rnd <= 66f)
        {
            rew = 2;
            s = Random.Range(3, 30);
            myCoreData.myItems[0] += (int)s;
            inf = Localization.getLocalizedString("get_as");
        }
        else if (rnd > 66f && rnd <= 76f)
        {
            rew = 3;
            s = Random.Range(3, 30);
            myCoreData.myItems[1] += (int)s;
            inf = Localization.getLocalizedString("get_tank");
        }
        else if (rnd > 76f && rnd <= 86f)
        {
            rew = 4;
            s = Random.Range(2, 20);
            myCoreData.myItems[2] += (int)s;
            inf = Localization.getLocalizedString("get_kat");
        }
        else if (rnd > 86f && rnd <= 90f)
        {
            s = 0;
            // _1 (0 to 3) picks the gun and _2 (1 to 4) the skin slot, so slot 0 is never rolled.
            // The ID follows rew = 5 + 4*_1 + (_2-1); for example, _1 = 2 and _2 = 3 give 15. The
            // slot number is appended to the localized text.
            int _1 = Random.Range(0, 4);
            int _2 = Random.Range(1, 5);
            if(_1==0&&_2==1){rew = 5; inf = Localization.getLocalizedString("get_skin_45")+"1";}
            if(_1==0&&_2==2){rew = 6; inf = Localization.getLocalizedString("get_skin_45")+"2";}
            if(_1==0&&_2==3){rew = 7; inf = Localization.getLocalizedString("get_skin_45")+"3";}
            if(_1==0&&_2==4){rew = 8; inf = Localization.getLocalizedString("get_skin_45")+"4";}

            if(_1==1&&_2==1){rew = 9; inf = Localization.getLocalizedString("get_skin_zis2")+"1";}
            if(_1==1&&_2==2){rew = 10; inf = Localization.getLocalizedString("get_skin_zis2")+"2";}
            if(_1==1&&_2==3){rew = 11; inf = Localization.getLocalizedString("get_skin_zis2")+"3";}
            if(_1==1&&_2==4){rew = 12; inf = Localization.getLocalizedString("get_skin_zis2")+"4";}

            if(_1==2&&_2==1){rew = 13; inf = Localization.getLocalizedString("get_skin_zis3")+"1";}
            if(_1==2&&_2==2){rew = 14; inf = Localization.getLocalizedString("get_skin_zis3")+"2";}
            if(_1==2&&_2==3){rew = 15; inf = Localization.getLocalizedString("get_skin_zis3")+"3";}
            if(_1==2&&_2==4){rew = 16; inf = Localization.getLocalizedString("get_skin_zis3")+"4";}

            if(_1==3&&_2==1){rew = 17; inf = Localization.getLocalizedString("get_skin_bs3")+"1";}
            if(_1==3&&_2==2){rew = 18; inf = Localization.getLocalizedString("get_skin_bs3")+"2";}
            if(_1==3&&_2==3){rew = 19; inf = Localization.getLocalizedString("get_skin_bs3")+"3";}
            if(_1==3&&_2==4){rew = 20; inf = Localization.getLocalizedString("get_skin_bs3")+"4";}

            // A skin value above 0 means owned (1) or equipped (2). A duplicate is paid out as 20
            // gold, and the window shows the duplicate text.
            if (myCoreData.myGunSkins[_1, _2] > 0)
            {
                inf = Localization.getLocalizedString("dublicat");
                int oldMoney = myCoreData.myGold;
                myCoreData.myGold += 20;
                SuccesfullBuy(oldMoney, 1);
                dublicat = true;
            }
            else
            {
                myCoreData.myGunSkins[_1, _2] = 1;
            }
        }
        else if (rnd > 90f)
        {
            rew = 21;
            s = Random.Range(2, 20);
            myCoreData.myItems[3] += (int)s;
            inf = Localization.getLocalizedString("get_mine");
        }
        // Saved before the window opens. For a skin, s is 0.
        Core.SaveData();
        rewardWindow.SetActive(true);
        rewardWindow.GetComponent<BoxRewardWindow>().LoadRewardWindow(rew, (int)s, dublicat, inf);
    }

    public void BuySkin()
    {
        // The price is in gold, read from the gun's skinPrices at the slot last picked in
        // SelectSkin.
        int moneyPrice = currentGun.skinPrices[selectedSkin];
        // Gold is read before Core.BuyGold so the counter can animate from the pre-purchase value.
        int playerMoney = myCoreData.myGold;
        bool playerBuy = Core.BuyGold(moneyPrice);
        if (playerBuy)
        {
            // Skin states are 0 not owned, 1 owned and 2 equipped. Any equipped skin among the
            // first five slots goes back to owned, so at most one of them is equipped after the
            // new one is set.
            for(int i = 0; i < 5; i++)
            {
                if (myCoreData.myGunSkins[currentGun.ID, i] == 2)
                {
                    myCoreData.myGunSkins[currentGun.ID, i] = 1;
                }
            }
            myCoreData.myGunSkins[currentGun.ID, selectedSkin] = 2;
            Core.SaveData();
            SuccesfullBuy(playerMoney, 1);
            buySkinPanel.SetActive(false);
            FindObjectOfType<Camuflage_Controller>().UpdInfo();
        }
        else
        {
            ErrorBuy(1);
        }
    }
    
    /// <summary>
    /// Prices in money: item 0 costs 1500, item 1 costs 2000, item 2 costs 3000, item 3 costs 1000.
    /// Case 4 swaps 20 gold for one box and animates both counters. Other values are ignored. The
    /// balance is checked here, not through Core.Buy.
    /// </summary>
    public void BuyItem(int _num)
    {
        switch (_num)
        {
            case 0:
                if (myCoreData.myMoney >= 1500)
                {
                    int oldMoney = myCoreData.myMoney;
                    myCoreData.myMoney -= 1500;
                    myCoreData.myItems[_num]++;
                    Core.SaveData();
                    SuccesfullBuy(oldMoney, 0);
                }
                else
                {
                    ErrorBuy(0);
                }
                break;
            case 1:
                if (myCoreData.myMoney >= 2000)
                {
                    int oldMoney = myCoreData.myMoney;
                    myCoreData.myMoney -= 2000;
                    myCoreData.myItems[_num]++;
                    Core.SaveData();
                    SuccesfullBuy(oldMoney, 0);
                }
                else
                {
                    ErrorBuy(0);
                }
                break;
            case 2:

                if (myCoreData.myMoney >= 3000)
                {
                    int oldMoney = myCoreData.myMoney;
                    myCoreData.myMoney -= 3000;
                    myCoreData.myItems[_num]++;
                    Core.SaveData();
                    SuccesfullBuy(oldMoney, 0);
                }
                else
                {
                    ErrorBuy(0);
                }
                break;
            case 3:
                if (myCoreData.myMoney >= 1000)
                {
                    int oldMoney = myCoreData.myMoney;
                    myCoreData.myMoney -= 1000;
                    myCoreData.myItems[_num]++;
                    Core.SaveData();
                    SuccesfullBuy(oldMoney, 0);
                }
                else
                {
                    ErrorBuy(0);
                }
                break;
            case 4:
                if (myCoreData.myGold >= 20)
                {
                    int oldMoney = myCoreData.myGold;
                    int oldBoxes = myCoreData.myBoxes;
                    myCoreData.myGold -= 20;
                    myCoreData.myBoxes ++;
                    Core.SaveData();
                    SuccesfullBuy(oldMoney, 1);
                    SuccesfullBuy(oldBoxes, 2);
                }
                else
                {
                    ErrorBuy(1);
                }
                break;
            default: break;
        }
    }
    /// <summary>
    /// The code goes into settings and is written out by the next Core.SaveData. Localization
    /// switches at once and Lacolizator reloads the texts.
    /// </summary>
    public void SelectLanguage( string _lang)
    {
        myCoreData.settings.languageSelected = _lang;
        Localization.setLanguageCode(_lang);
        Lacolizator.init.LoadLocalization();
    }
    /// <summary>
    /// The intro runs in three phases at 5 units per second along world Z. First the camera drives
    /// until z reaches -30. Then it plays the door sound and slides the doors apart at 1 unit per
    /// second until the left door's local x is at most -0.02, after which both doors are set to the
    /// world origin. Finally it drives on to z -5, then enables camera input, starts tutorial stage
    /// 1 if needed, and hides outsideBoxes.
    /// </summary>
    IEnumerator StartGameCameraMove()
    {
        while(transform.position.z < -30)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * 5, Space.World);
            yield return null;
        }
        leftDoor.GetComponent<AudioSource>().Play();
        while (leftDoor.localPosition.x > -0.02f)
        {
            leftDoor.Translate(Vector3.left * Time.deltaTime, Space.Self);
            rightDoor.Translate(Vector3.right * Time.deltaTime, Space.Self);
            transform.Translate(Vector3.forward * Time.deltaTime * 5, Space.World);
            yield return null;
        }
        rightDoor.position = leftDoor.position = Vector3.zero;
        while (transform.position.z < -5)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * 5, Space.World);
            yield return null;
        }
        readyToMove = true;
        if (PlayerPrefs.GetInt("Tut") < 1)
        {
            Tutorial.init.TutStage(1);
            Debug.Log("Start TUturial");
        }
        outsideBoxes.SetActive(false);
    }

    void Update()
    {
        // The side panels are hidden whenever the boxes toggle is on, re-checked every frame.
        mySidePanel.SetActive(!myBoxesToggle.isOn);
        mySideLeftPanel.SetActive(!myBoxesToggle.isOn);

        // Escape, which the Android back button also sends in Unity, toggles the exit panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!exitPanel.activeSelf)
            {
                exitPanel.SetActive(true);
            }
            else
            {
                exitPanel.SetActive(false);
            }
        }

        // GetKey is true on every frame the key is held, so holding Home or Menu saves each frame.
        if (Input.GetKey(KeyCode.Home))
        {
            Core.SaveData();
        }

        if (Input.GetKey(KeyCode.Menu))
        {
            Core.SaveData();
        }
        // Nothing below runs during the intro or in box view.
        if (!readyToMove)
        {
            return;
        }
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                RaycastHit hit;
                Ray ray = GetComponent<Camera>().ScreenPointToRay((Vector3)Input.GetTouch(0).position);
                if (Physics.Raycast(ray, out hit))
                {
                    // A touch beginning on a Wheel collider starts a drag.
                    if (hit.collider.tag == "Wheel")
                    {
                        clicked = true;
                    }
                    else if (hit.collider.tag == "House")
                    {
                        // The House gift of 3 boxes, 50 gold and 10000 money is given once per
                        // install, guarded by the "GettedGift" pref. The tween plays and the
                        // collider is disabled on every hit, so the house reacts once per scene
                        // load.
                        if (PlayerPrefs.GetString("GettedGift") == string.Empty)
                        {
                            int oldBoxes = myCoreData.myBoxes;
                            myCoreData.myBoxes += 3;
                            SuccesfullBuy(oldBoxes, 2);

                            int oldGold = myCoreData.myGold;
                            myCoreData.myGold += 50;
                            SuccesfullBuy(oldGold, 1);

                            int oldMoney = myCoreData.myMoney;
                            myCoreData.myMoney += 10000;
                            // One save covers all three changes, and the gift flag is written
                            // after it.
                            Core.SaveData();
                            SuccesfullBuy(oldMoney, 0);
                            PlayerPrefs.SetString("GettedGift", "Getted");
                        }
                        hit.collider.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlay();
                        hit.collider.enabled = false;
                    }                    
                }
            }
        }
        else
        {
            clicked = false;
        }

        // With no drag, the camera turns one degree per second around targetTR, because
        // RotateAround takes degrees and the step is Time.deltaTime.
        if (!onPosition)
        {
            if (!clicked)
            {
                transform.RotateAround(targetTR.position, dir, Time.deltaTime);
            }
            else if (clicked)
            {
                // clicked can only be true in a frame with at least one touch, since it is cleared
                // otherwise, so GetTouch(0) is valid here.
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                { 
                    transform.RotateAround(targetTR.position, dir, Input.touches[0].deltaPosition.x * Sense);
                }
            }
        }

    }

    /// <summary>
    /// Scales the box up from 1 to 2, then down to about 0, stepping 10 units per second: roughly
    /// 0.1 s up and 0.2 s down.
    /// </summary>
    IEnumerator UseBoxes(Transform _box)
    {
        for(float i = 1; i < 2; i += (Time.deltaTime * 10))
        {
            _box.localScale = Vector3.one * i;
            yield return null;
        }
        for (float i = 2; i > 0; i -= (Time.deltaTime * 10))
        {
            _box.localScale = Vector3.one * i;
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Shows gun _n. It returns any pooled tank preview to its pool, and refuses while a box is on
    /// show. For an unowned gun (guns[_n] == 0) the upgrade, skin and ammo toggles are disabled.
    /// The old instance's baked mesh is cleared before it is destroyed, and the new instance goes
    /// to the origin. The GUI is then refreshed and the camera moved to viewpoint 0. The saved
    /// selection is not changed here.
    /// </summary>
    public void SelectGun(int _n)
    {
        if(tempTankShow != null)
        {
            FastPoolManager.GetPool(tempTankShow).FastDestroy(tempTankShow);
        }
        if (boxGo != null)
        {
            return;
        }
        if (_n == 99)
        {
            modulsMenu.SetActive(false);
        }
        if (_n > myGuns.Length)
        {
            return;
        }
        if(myCoreData.guns[_n] == 0)
        {
            updToggle.interactable = false;
            skinToggle.interactable = false;
            amoToggle.interactable = false;
        }
        else
        {
            updToggle.interactable = true;
            skinToggle.interactable = true;
            amoToggle.interactable = true;
        }
        if (currentGun != null)
        {
            currentGun.GetComponent<BakeToOnce>().ClearMesh();
            Destroy(currentGun.gameObject);
        }
        GameObject temp = Instantiate(myGuns[_n]);
        Destroy(temp.GetComponent<Player_Controller>());
        temp.GetComponent<SphereCollider>().enabled = true;
        temp.transform.position = Vector3.zero;
        currentGun = temp.GetComponent<Gun_Controller>();
        modulsMenu.SetActive(true);
        UpdateGui();
        SwitchToSide(0);
    }

    private int selectedSkin;
    /// <summary>
    /// 99 closes the buy panel. Otherwise the texture is previewed even when the skin is not owned.
    /// Not owned opens the buy panel with the price. Owned equips the skin, putting the previously
    /// equipped one back to owned; this change is not saved here. An already equipped skin does
    /// nothing more.
    /// </summary>
    public void SelectSkin(int _num)
    {
        if (_num == 99)
        {
            buySkinPanel.SetActive(false);
            return;
        }
        selectedSkin = _num;
        currentGun.gameObject.GetComponent<BakeToOnce>().SwitchTexture(_num);
        if (myCoreData.myGunSkins[currentGun.ID, _num] == 0)
        {
            buySkinPanel.SetActive(true);
            skinBuyInfoText.text = Localization.getLocalizedString("bFor")+currentGun.skinPrices[_num];
        }
        else if(myCoreData.myGunSkins[currentGun.ID, _num] == 1)
        {
            for (int i = 0; i < 5; i++)
            {
                if (myCoreData.myGunSkins[currentGun.ID, i] == 2)
                {
                    myCoreData.myGunSkins[currentGun.ID, i] = 1;
                }
            }
            myCoreData.myGunSkins[currentGun.ID, _num] = 2;
            FindObjectOfType<Camuflage_Controller>().UpdInfo();
            buySkinPanel.SetActive(false);
        }
        else
        {
            return;
        }
    }

    private void UpdateGui()
    {
        // Indices 0 to 2 hold labels and 3 to 5 the matching values of the current gun.
        string[] passedInfo = new string[6];
        passedInfo[0] = "Name: ";
        passedInfo[1] = "Dmg: ";
        passedInfo[2] = "HP: ";
        passedInfo[3] = currentGun.gName;
        passedInfo[4] = currentGun.dmg.ToString();
        passedInfo[5] = currentGun.hp.ToString();

        // Switching the toggles off closes the upgrade and ammo panels when they are open.
        if (updatePanel.activeSelf)
        {
            updToggle.isOn = false;
        }
        if (ammoPanel.activeSelf)
        {
            amoToggle.isOn = false;
        }
        string[] sendShells = new string[3];
        // Only ammo columns 1 to 3 are shown; BuyAmmunition fills the same columns.
        sendShells[0] = Core.myData.myGunsAmmo[currentGun.ID, 1].ToString();
        sendShells[1] = Core.myData.myGunsAmmo[currentGun.ID, 2].ToString();
        sendShells[2] = Core.myData.myGunsAmmo[currentGun.ID, 3].ToString();
        myPanel.UpdateShellPanel(sendShells);
        myPanel.LoadDATA(myCoreData.guns[currentGun.ID], passedInfo);
    }

    public void OpenBuyWindow()
    {
        buyWindow.gameObject.SetActive(true);
        buyWindow.LoadData();
    }

    /// <summary>
    /// Moves the selected mark to the saved gun. For guns 0 to 3 the "buyed" mark is shown exactly
    /// when guns[i] is 0, meaning not owned. Arrows 0 and 1 take their color from whether guns 1
    /// and 2 are owned.
    /// </summary>
    private void UpdateMarks()
    {
        for(int i = 0; i < marks.Length; i++)
        {
            marks[i].ShowHideSelectedMark(false);
        }
        marks[myCoreData.currentGun].ShowHideSelectedMark(true);
        for(int i = 0; i < 4; i++)
        {
            marks[i].ShowHideBuyedMark(false);
            if (myCoreData.guns[i] == 0)
            {
                marks[i].ShowHideBuyedMark(true);
            }
        }
        arrows[0].color = myCoreData.guns[1] >= 1 ? arrowColors[0] : arrowColors[1];
        arrows[1].color = myCoreData.guns[2] >= 1 ? arrowColors[0] : arrowColors[1];
    }

    public void BuyGun()
    {
        // An owned gun cannot be bought again. Buying needs the gun with the previous ID to be
        // owned; otherwise the "buyPrev" message is shown.
        if (myCoreData.guns[currentGun.ID]>0)
        {
            return;
        }
        int oldMoney = myCoreData.myMoney;
        if (myCoreData.guns[currentGun.ID-1]>0)
        {
            bool buyed = Core.Buy(currentGun.price);
            if (buyed)
            {
                myCoreData.guns[currentGun.ID] = 1;
                // SelectGun() first saves the new gun as the current one and refreshes the marks
                // and GUI. SelectGun(ID) then rebuilds the instance, so its toggles become
                // interactable now that guns[ID] is 1.
                SelectGun();
                buyWindow.Succesfull();
                SelectGun(currentGun.ID);
                SuccesfullBuy(oldMoney, 0);
                UpdateMarks();
            }
            else
            {
                buyWindow.Error();
                ErrorBuy(0);
            }
        }
        else
        {
            StartCoroutine(ShowMsg(Localization.getLocalizedString("buyPrev")));
        }
    }
        
    /// <summary>
    /// Spends one free point of the current gun on skill _n, capped at 20 per skill, then refreshes
    /// the upgrades panel and saves. The cap and missing points show localized messages.
    /// </summary>
    public void UpgradeSkill(int _n)
    {
        if (myCoreData.myGunsFreePoints[currentGun.ID] > 0)
        {
            if (myCoreData.myGunsUpgrades[currentGun.ID, _n] >= 20)
            {
                StartCoroutine(ShowMsg(Localization.getLocalizedString("skilCap")));
                return;
            }
            myCoreData.myGunsUpgrades[currentGun.ID, _n]++;
            myCoreData.myGunsFreePoints[currentGun.ID]--;
            updatePanel.GetComponent<UpgradesPanel>().Activate(false);
            updatePanel.GetComponent<UpgradesPanel>().AnimateOneSkill(_n);
            Core.SaveData();
        }
        else
        {
            StartCoroutine(ShowMsg(Localization.getLocalizedString("noFreeP")));
        }
    }

    public void OpenAmmoBuyWindow(int _n)
    {
        // The window is moved to the world position of shell button _n and told which shell it
        // serves.
        Vector2 mPos = btnsRectPos[_n].position;
        ammoBuyWindow.GetComponent<AmmunitionPanel>().id = _n;
        ammoBuyWindow.SetActive(true);
        ammoBuyWindow.GetComponent<RectTransform>().position = mPos;
    }

    public void BuyAmmunition(int _shellNum, int _count)
    {
        // Shell numbers from the panel are 0-based and shifted to the ammo columns 1 to 3. Cost is
        // (column + 1) * 100 * count: panel shell 0 with count 10 gives column 1, so 2 * 100 * 10
        // = 2000. panelID is 1 for 10, 2 for 100, and 0 for any other count.
        ++_shellNum;
        int panelID = 0;
        if (_count == 10) panelID = 1;
        if (_count == 100) panelID = 2;
        int oldMoney = myCoreData.myMoney;
        int cost = (_shellNum + 1) * 100 * _count;
        bool buyed = Core.Buy(cost);
        if (buyed)
        {
            myCoreData.myGunsAmmo[currentGun.ID, _shellNum] += _count;
            ammoBuyWindow.GetComponent<AmmunitionPanel>().SuccesfulBuy(panelID, _shellNum);
            SuccesfullBuy(oldMoney, 0);
            Core.SaveData();
        }
        else
        {
            ammoBuyWindow.GetComponent<AmmunitionPanel>().ErrorBuy(panelID);
            ErrorBuy(0);
        }
    }

    /// <summary>
    /// Sends each of the three shown ammo counts to the panel under the same _id.
    /// </summary>
    public void UpdateShellPanel(int _id)
    {
        string[] shells = new string[3];
        shells[0] = myCoreData.myGunsAmmo[currentGun.ID, 1].ToString();
        shells[1] = myCoreData.myGunsAmmo[currentGun.ID, 2].ToString();
        shells[2] = myCoreData.myGunsAmmo[currentGun.ID, 3].ToString();
        for (int i = 0; i < shells.Length; i++)
        {
            myPanel.UpdateShellPanel(shells[i], _id);
        }
    }

    public void SelectGun()
    {
        // Makes the gun on show the saved selection, then refreshes the ammo, GUI and marks.
        Core.SelectGun(currentGun.ID);
        UpdateShellPanel(0);
        UpdateGui();
        UpdateMarks();
    }

    public void ShowHideSidePanel(bool value)
    {
        string _value = value ? "SidePanleOpen" : "SidePanleClose";
        mySidePanelAnim.CrossFade(_value);
    }

    public void ShowHideSidePanelLeft(bool value)
    {
        string _value = value ? "LeftPanelOpen" : "LeftPanelClose";
        myLeftSidePanel.CrossFade(_value);
    }

    public void SwitchToSide(int _position)
    {
        // Stopping the previous move keeps two coroutines from driving the camera at once.
        if (myMoveCor != null)
        {
            StopCoroutine(myMoveCor);
        }
        myMoveCor = StartCoroutine(SmoothSwitchPosition(_position));
    }

    private bool readyToMove;

    private bool openingBoxStage;
    /// <summary>
    /// Keeps onPosition set while moving, which turns off orbit and drag. Viewpoint 0 lies 5 units
    /// behind the gun along the camera's forward, at height 3 with pitch 25 and the current yaw;
    /// arriving there clears onPosition and resumes the orbit. Any other viewpoint moves to
    /// positions[_pos], then turns until within 1 degree, and leaves onPosition set.
    /// </summary>
    public IEnumerator SmoothSwitchPosition(int _pos)
    {
        onPosition = true;
        if (_pos == 0)
        {
            var nextPos = currentGun.transform.position + transform.forward * -5;
            nextPos.y = 3;
            var nextRot = transform.eulerAngles;
            nextRot.x = 25;
            while (Mathf.Abs((transform.position - nextPos).magnitude) > 0.01f)
            {
                // Moves at 5 units per second and ends within 0.01 units of the target.
                transform.position = Vector3.MoveTowards(transform.position, nextPos, Time.deltaTime * 5);
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(nextRot), Time.deltaTime * 5);
                yield return null;
            }
        }
        else
        {
            while (Mathf.Abs((transform.position - positions[_pos].position).magnitude) > 0.01f)
            {
                transform.position = Vector3.MoveTowards(transform.position, positions[_pos].position, Time.deltaTime * 5);
                transform.rotation = Quaternion.Slerp(transform.rotation, positions[_pos].rotation, Time.deltaTime * 5);
                yield return null;
            }
            while (Quaternion.Angle(transform.rotation, positions[_pos].rotation) > 1f)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, positions[_pos].rotation, Time.deltaTime * 5);
                yield return null;
            }
        }
        if (_pos == 0) onPosition = false;
    }

    /// <summary>
    /// Thin button handlers that forward to the ads controller and the Google Play plugin
    /// singletons.
    /// </summary>
    public void ShowRewardedVideo()
    {
        Ads_Controller.init.ShowRewardedAd(Ads_Controller.RType.gold);
    }

    public void ShowRewardedVideoAddQuest()
    {
        Ads_Controller.init.ShowRewardedAd(Ads_Controller.RType.quest);
    }

    public void ShowVideo()
    {
        Ads_Controller.init.ShowAd();
    }

    public void GetAccs()
    {
        Singleton<GooglePlayManager>.Instance.RetrieveDeviceGoogleAccounts();
    }

    public void clearDefaultAccount()
    {
        Singleton<GooglePlusAPI>.Instance.ClearDefaultAccount();
    }

    public void RetrieveToken()
    {
        Singleton<GooglePlayManager>.Instance.LoadToken();
    }

    /// <summary>
    /// Saved-game actions forwarded to GPS_Controller.
    /// </summary>
    public void CreateNewSnapshot()
    {
        GPS_Controller.init.CreateNewSnapshot();
    }

    public void ShowSavedGamesUI()
    {
        GPS_Controller.init.ShowSavedGamesUI();
    }

    public void LoadSavedGames()
    {
        GPS_Controller.init.LoadSavedGames();
    }

    public void Exit()
    {
        // Saves before quitting; OnApplicationQuit saves again, which also covers quits that do
        // not go through Exit.
        Core.SaveData();
        Application.Quit();
    }

    private void OnApplicationQuit()
    {
        Core.SaveData();
    }

    private GameObject tempTankShow;
    /// <summary>
    /// Shows the pooled object keyed _id in place of the gun, returning any earlier preview to its
    /// pool first. The value 100 brings the gun back. The camera goes to the preview's position
    /// plus its bounds along +Z (minus Vector3.back) and 3 up, then looks at (0,1,0). For example,
    /// bounds of 6 put the camera at (0,3,6).
    /// </summary>
    public void ShowTank(int _id)
    {
        if (tempTankShow != null)
        {
            FastPoolManager.GetPool(tempTankShow).FastDestroy(tempTankShow);
        }
        if (_id == 100)
        {
            currentGun.gameObject.GetComponent<BakeToOnce>().ShowGUN(true);
            return;
        }
        tempTankShow = FastPoolManager.GetPool(_id).FastInstantiate();
        tempTankShow.transform.position = Vector3.zero;
        tempTankShow.transform.rotation = Quaternion.identity;
        currentGun.gameObject.GetComponent<BakeToOnce>().ShowGUN(false);
        transform.position = tempTankShow.transform.position - Vector3.back * tempTankShow.GetComponent<HungarTank_Controller>().GetBounds() + Vector3.up * 3;
        transform.LookAt(Vector3.up);
    }

    public void OpenLink(string _link)
    {
        // Opens _link as given; no IsWebLink check happens here.
        Application.OpenURL(_link);
    }
}
