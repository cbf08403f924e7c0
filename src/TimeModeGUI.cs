/*
 * Shows the player's stored times and world-best times for three time-mode difficulties (easy,
 * medium, hard) as localized text. Times are read from PlayerPrefs keys "TimeLevel0" to
 * "TimeLevel2", and world bests come from fields on BD_Controller.init. LoadScore also ranks each
 * stored time against three ascending thresholds to pick a star sprite. Enabling the object starts
 * BD_Controller.init.GetScores as a coroutine on this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TimeModeGUI : MonoBehaviour
{
    /// <summary>
    /// Static handle to the instance, assigned in Start.
    /// </summary>
    public static TimeModeGUI init;
    [SerializeField]
	Text easyScore,easyBest;
    [SerializeField]
	Text medScore,medBest;
    [SerializeField]
	Text hardScore, hardBest;
    /// <summary>
    /// Indexed by the star value 0 to 3, so it needs at least four entries.
    /// </summary>
    [SerializeField]
    Sprite[] sprites;
    /// <summary>
    /// One image per difficulty, in the order easy, medium, hard.
    /// </summary>
    [SerializeField]
    Image[] imgs;

    /// <summary>
    /// Ascending time thresholds; each array is read at indexes 0 to 2.
    /// </summary>
    [SerializeField] float[] easyTimes; 
    [SerializeField] float[] medTimes; 
    [SerializeField] float[] hardTimes; 
	// Use this for initialization
	void Start () {
		init = this;
	}

    void OnEnable()
    {
        // The coroutine runs on this component, so it stops if this object is disabled.
        StartCoroutine(BD_Controller.init.GetScores());
    }
	
    /// <summary>
    /// Each difficulty's block follows the same pattern. A missing PlayerPrefs key reads as 0,
    /// which passes the 9000 check.
    /// </summary>
    public void LoadScore()
    {
        float bestTime = PlayerPrefs.GetFloat("TimeLevel" + 0);
        if (bestTime < 9000f)
        {
            easyScore.text = Localization.getLocalizedString("yourbest") + "\n" + PlayerPrefs.GetFloat("TimeLevel" + 0).ToString("0.0") + " " + Localization.getLocalizedString("seconds");
            // Faster times give lower indexes. For example, with easyTimes {30, 45, 60}, a best of
            // 40 fails 40 < 30 but passes 40 < 45, so star is 1. A best of 60 or more gives 3.
            byte star = 3;
            if (bestTime < easyTimes[0])
            {
                star = 0;
            }
            else if (bestTime < easyTimes[1])
            {
                star = 1;
            }
            else if (bestTime < easyTimes[2])
            {
                star = 2;
            }
            else
            {
                star = 3;
            }

            imgs[0].sprite = sprites[star];
        }
        else
        {
            // No image is set in this branch, so imgs[0] keeps its current sprite.
            easyScore.text = Localization.getLocalizedString("yourbest") + "\n 0 " + Localization.getLocalizedString("seconds");


        }

         bestTime = PlayerPrefs.GetFloat("TimeLevel" + 1);
        if (bestTime < 9000f)
        {
            medScore.text = Localization.getLocalizedString("yourbest") + "\n" + PlayerPrefs.GetFloat("TimeLevel" + 1).ToString("0.0") + " " + Localization.getLocalizedString("seconds");
            byte star = 3;
            if (bestTime < medTimes[0])
            {
                star = 0;
            }
            else if (bestTime < medTimes[1])
            {
                star = 1;
            }
            else if (bestTime < medTimes[2])
            {
                star = 2;
            }
            else
            {
                star = 3;
            }

            imgs[1].sprite = sprites[star];
        }
        else
        {
            medScore.text = Localization.getLocalizedString("yourbest") + "\n 0 " + Localization.getLocalizedString("seconds");


        }

        
         bestTime = PlayerPrefs.GetFloat("TimeLevel" + 2);
        if (bestTime < 9000f)
        {
            hardScore.text = Localization.getLocalizedString("yourbest") + "\n" + PlayerPrefs.GetFloat("TimeLevel" + 2).ToString("0.0") + " " + Localization.getLocalizedString("seconds");
            byte star = 3;
            if (bestTime < hardTimes[0])
            {
                star = 0;
            }
            else if (bestTime < hardTimes[1])
            {
                star = 1;
            }
            else if (bestTime < hardTimes[2])
            {
                star = 2;
            }
            else
            {
                star = 3;
            }

            imgs[2].sprite = sprites[star];
        }
        else
        {
            hardScore.text = Localization.getLocalizedString("yourbest") + "\n 0 " + Localization.getLocalizedString("seconds");


        }
    }
    
    public IEnumerator LoadBestScores()
    {

        // Waits one frame before any text is written.
        yield return null;

        // Only a positive stored time is shown. Zero or a missing key shows "---".
        if (PlayerPrefs.GetFloat("TimeLevel" + 0) > 0)
            easyScore.text = Localization.getLocalizedString("yourtime") + "\n" + PlayerPrefs.GetFloat("TimeLevel" + 0).ToString("0.0") + " " + Localization.getLocalizedString("seconds");
        else
        {

            easyScore.text = Localization.getLocalizedString("yourtime") + "\n --- " + Localization.getLocalizedString("seconds");
        }

        if (PlayerPrefs.GetFloat("TimeLevel" + 1) > 0)
            medScore.text = Localization.getLocalizedString("yourtime") + "\n" + PlayerPrefs.GetFloat("TimeLevel" + 1).ToString("0.0") + " " + Localization.getLocalizedString("seconds");
        else
        {

            medScore.text = Localization.getLocalizedString("yourtime") + "\n --- " + Localization.getLocalizedString("seconds");
        }

        if (PlayerPrefs.GetFloat("TimeLevel" + 2) > 0)
            hardScore.text = Localization.getLocalizedString("yourtime") + "\n" + PlayerPrefs.GetFloat("TimeLevel" + 2).ToString("0.0") + " " + Localization.getLocalizedString("seconds");
        else
        {

            hardScore.text  = Localization.getLocalizedString("yourtime") +  "\n --- " + Localization.getLocalizedString("seconds");
        }

        // World bests are read as they are when this line runs, each formatted to one decimal
        // place like the local times.
        easyBest.text      = Localization.getLocalizedString("worldBest") + "\n" + BD_Controller.init.scoreEasy.ToString("0.0") + " " + Localization.getLocalizedString("seconds");
        medBest.text       = Localization.getLocalizedString("worldBest") + "\n" + BD_Controller.init.scoreMed.ToString("0.0") + " " + Localization.getLocalizedString("seconds");
        hardBest.text      = Localization.getLocalizedString("worldBest") + "\n" + BD_Controller.init.scoreHard.ToString("0.0") + " " + Localization.getLocalizedString("seconds");
    }
}
