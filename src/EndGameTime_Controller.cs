/*
 * Shows a timed level's result and pays reward boxes. PushData shows one medal chosen by the time
 * against that level's limits, and stores the best tier (3 gold, 2 silver, 1 bronze) in
 * PlayerPrefs per level id. When that tier rises, the gain goes to Core.myData.myBoxes and is
 * saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGameTime_Controller : MonoBehaviour
{
    [SerializeField] private GameObject[] medals;
    [SerializeField] private Text timeTxt;
    [SerializeField] private Text topText;
    [SerializeField] private Text adsTxt;

    /// <summary>
    /// Limits in seconds are indexed by _id, so _id must be 0–2. A lower time earns a better medal.
    /// </summary>
    private readonly float[] bronzeTime = new float[3] { 50, 90, 150 };
    private readonly float[] silverTime = new float[3] { 35, 70, 120 };
    private readonly float[] goldTime = new float[3] { 25, 55, 100 };

    public void PushData(byte _id, float _time)
    {
        topText.text = Localization.getLocalizedString("rewTT");
        adsTxt.text = Localization.getLocalizedString("rewVid");
        int previousLevel = PlayerPrefs.GetInt("TimeLevelMaxLvl" + _id);

        for (int i = 0; i < this.medals.Length; i++)
        {
            medals[i].SetActive(false);
        }

        // Comparisons are strict, so a time exactly on a limit gets the next lower medal. medals
        // needs four entries, and the fourth is shown when no limit is beaten.
        if (_time < goldTime[_id])
        {
            PlayerPrefs.SetInt("TimeLevelMaxLvl" + _id, 3);
            medals[0].SetActive(true);
        }
        else if (_time < silverTime[_id])
        {
            // Mathf.Max keeps a better earlier tier, so a weaker run never lowers the stored
            // record.
            PlayerPrefs.SetInt("TimeLevelMaxLvl" + _id, Mathf.Max(previousLevel, 2));
            medals[1].SetActive(true);
        }
        else if (_time < bronzeTime[_id])
        {
            PlayerPrefs.SetInt("TimeLevelMaxLvl" + _id, Mathf.Max(previousLevel, 1));
            medals[2].SetActive(true);
        }
        else
        {
            medals[3].SetActive(true);
        }

        int newLevel = PlayerPrefs.GetInt("TimeLevelMaxLvl" + _id);
        int boxesGained = 0;
        timeTxt.text = Localization.getLocalizedString("yourtime") + " " + _time.ToString("0.0") + " " + Localization.getLocalizedString("seconds");
        // Example: level 1 at 60 s misses gold (55) but beats silver (70). With stored tier 0, the
        // new tier is 2, so the player gets 2 boxes.
        if (newLevel > previousLevel)
        {
            boxesGained = newLevel - previousLevel;
            boxesGained = Mathf.Clamp(boxesGained, 0, 3);
            timeTxt.text += "\n" + Localization.getLocalizedString("youGet") + " " + boxesGained + " " + Localization.getLocalizedString("boxes");
            Core.myData.myBoxes += boxesGained;
            Core.SaveData();
        }
    }
}
