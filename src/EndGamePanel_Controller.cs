/*
 * Shows the end-of-round results panel and applies the round's rewards to the saved data. Activate
 * stops the round and starts two coroutines: one plays each element's scale animation in turn, the
 * other fills in the stats. That second coroutine turns the round's experience into gun levels,
 * grants boxes and free points for levels gained, unlocks level achievements, adds the money
 * earned and animates the experience bar. It then saves through Core.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;
using SA.Common.Pattern;
using CodeStage.AntiCheat.Core;
using CodeStage.AntiCheat.ObscuredTypes;

public class EndGamePanel_Controller : MonoBehaviour
{
    [SerializeField]
    Text[] TankCountTxt;
    [SerializeField]
    Animation[] animatedElements;
    [SerializeField]
    Image expirienceBar;
    [SerializeField]
    Text[] statsTxt;
    [SerializeField]
    Text boxTxt;

    [SerializeField]
    Text topText;
    [SerializeField]
    Text rewVideo;

    /// <summary>
    /// Entry point for the end of a round; it flags the game as stopped and removes tanks before
    /// the panel coroutines read player stats.
    /// </summary>
    public void Activate()
    {
        Spawner_Controller.instant.gameStarted = false;
        GUI_Controller.init.ShowHideControlls(false);
        Spawner_Controller.instant.DestroyAllTanks();
        StartCoroutine(PanelAnimation());
        StartCoroutine(PanelAnimationAnim());
        topText.text = Localization.getLocalizedString("rewTT");
        rewVideo.text = Localization.getLocalizedString("rewVid");
    }
    /// <summary>
    /// Experience is (seconds lived + 50 per kill) times accuracy, divided by 10; e.g. 120 s, 4
    /// kills, accuracy 0.5 gives (120+200)*0.5/10 = 16.
    /// </summary>
    float CalculateExpirience()
    {
        float updatedScore = 0;
        updatedScore += Player_Controller.init.timeLived;
        updatedScore += ((int)Player_Controller.init.tankKilledOverAll) * 50;
            updatedScore *=  Player_Controller.init.GetAccuruty();
        updatedScore /= 10;
        if (updatedScore < 0) { Debug.LogError("OmG -Exp");}
        return updatedScore;
    }
    /// <summary>
    /// Each kill of type index i pays (i+1)*30, over the first seven types; e.g. 2 kills of index 2
    /// pay 2*90 = 180.
    /// </summary>
    int CalculateMoney()
    {
        int updatedResult = 0;
        for (int i = 0; i < 7; i++)
        {
            updatedResult += (int)Player_Controller.init.tankKilledByTypes[i] * ((i + 1) * (30));
        }
        return updatedResult;
    }

    /// <summary>
    /// Staggers the scale animation 0.1 s apart per element.
    /// </summary>
    IEnumerator PanelAnimationAnim()
    {
        for (int i = 0; i < animatedElements.Length; i++)
        {

            animatedElements[i].Play("AnimateScale");
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator PanelAnimation()
    {
        // Assumes tankKilledByTypes has at least as many entries as TankCountTxt.
        for (int i = 0; i < TankCountTxt.Length; i++)
        {
            TankCountTxt[i].text = Player_Controller.init.tankKilledByTypes[i].ToString();
            yield return null;
        }


        
        SaveDataClass currentData = Core.myData;
        statsTxt[0].text = Player_Controller.init.GetAccuruty().ToString("0.0")+" %";
        statsTxt[1].text = Player_Controller.init.tankKilledOverAll.ToString("0")+" "+Localization.getLocalizedString("pcs");
        statsTxt[2].text = ((float)Player_Controller.init.timeLived/60).ToString("0.0")+" "+Localization.getLocalizedString("min");





        // Levels come from spending experience on costs i*i*100 for i = 0, 1, 2…, so step 0 is
        // free and every gun is at least level 1; e.g. 150 exp gives level 2 with 50 left over.
        int expOne = (int)CalculateExpirience();
        int lvlOne = 0;
        int curExp = (int)currentData.myGunsProgress[(int)currentData.currentGun];

        for (int i = 0; i < 400; i++)
        {
            if (curExp >= i * i * 100)
            {
                curExp -= i * i * 100;
                lvlOne += 1;
            }
            else
            {
                break;
            }
        }
        // Levels are counted before and after adding this round's experience so the difference is
        // the number of levels gained.
        currentData.myGunsProgress[(int)currentData.currentGun] += expOne;
                
        // After this loop expTwo holds the experience left over inside the current level, which
        // the bar shows.
        int expTwo = (int)currentData.myGunsProgress[(int)currentData.currentGun];
        int lvlTwo = 0;
        for (int i = 0; i < 400; i++)
        {
            if (expTwo >= i * i * 100)
            {
                expTwo -= i * i * 100;
                lvlTwo++;
            }
            else
            {
                break;
            }
        }
        // Each level gained grants one box and one free point for the current gun.
        if (lvlTwo > lvlOne)
        {
            currentData.myBoxes += (lvlTwo - lvlOne);
            currentData.myGunsFreePoints[(int)currentData.currentGun] += (lvlTwo - lvlOne);
            StartCoroutine(SpawnBoxes(lvlTwo - lvlOne));
            Core.SaveData();
        }
        else
        {
            boxTxt.transform.parent.gameObject.SetActive(false);
        }
        // Achievement flags are set only when the unlock call is made, so a disconnected round
        // unlocks nothing and a later connected round retries.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {

            if (!currentData.achivementsBase[16])
            {
                if (lvlTwo >= 10) { 
                GooglePlayManager.Instance.UnlockAchievement("achievement_veteran");
                currentData.achivementsBase[16] = true;}
            }

            if (!currentData.achivementsBase[17])
            {
                if (lvlTwo >= 20)
                {
                    GooglePlayManager.Instance.UnlockAchievement("achievement_expert");
                    currentData.achivementsBase[17] = true;
                }
            }
            if (!currentData.achivementsBase[18])
            {
                if (lvlTwo >= 50)
                {
                    GooglePlayManager.Instance.UnlockAchievement("achievement_master");
                    currentData.achivementsBase[18] = true;
                }
            }
            if (!currentData.achivementsBase[19])
            {
                if (lvlTwo >= 200)
                {
                    GooglePlayManager.Instance.UnlockAchievement("achievement_legend");
                    currentData.achivementsBase[19] = true;
                }
            }
           
        }

        statsTxt[3].text = Localization.getLocalizedString("lv")+lvlTwo;
        statsTxt[4].text =  Localization.getLocalizedString("lv")+(lvlTwo + 1);
        statsTxt[6].text = Localization.getLocalizedString("exp")+" "+expOne.ToString("0");
        // CalculateMoney is computed once for the label and again for the balance; both read the
        // same kill counts.
        statsTxt[7].text =Localization.getLocalizedString("mon")+" "+ CalculateMoney().ToString("0");
        currentData.myMoney += CalculateMoney();


        float cur = 0f;
        float time=0f;
        // Over 0.7 s the shown value eases toward the leftover experience; the next level costs
        // lvlTwo*lvlTwo*100, which is the cost of step i = lvlTwo in the loops above.
        while (time<.7f)
        {
            cur = Mathf.Lerp(cur, expTwo, time);

            statsTxt[5].text = cur.ToString("0.0")+" / "+ (float)(lvlTwo * lvlTwo * 100);
            expirienceBar.fillAmount = cur / (float)(lvlTwo * lvlTwo * 100);
            yield return null;
            time += Time.deltaTime;
        }
        // Saves again so the added money and any achievement flags persist.
        Core.SaveData();



    }
    /// <summary>
    /// Counts the label up from x1 to the number of boxes, pulsing it every 0.25 s.
    /// </summary>
    IEnumerator SpawnBoxes(int _count)
    {
        boxTxt.transform.parent.gameObject.SetActive(true);
        for (int i = 0; i < _count; i++)
        {
            boxTxt.text = "x"+ (i+1).ToString();
            boxTxt.transform.parent.GetComponent<Animation>().Play("AnimateScale");
            yield return new WaitForSeconds(.25f);
        }
    }





}
