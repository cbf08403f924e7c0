using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily reward: the first garage start of each calendar day gives one box.
/// </summary>
public class RewardSystem : MonoBehaviour
{
    [SerializeField] private GameObject rewardWindow;
    [SerializeField] private Text rewardTxt;

    /// <summary>
    /// timeLastLogin holds year, month, day, hour, minute and second of the last reward.
    /// </summary>
    public void ActivateRS()
    {
        SaveDataClass data = Core.myData;
        DateTime now = DateTime.Now;
        if (data.timeLastLogin[0] == now.Year && data.timeLastLogin[1] == now.Month && data.timeLastLogin[2] == now.Day)
        {
            return;
        }
        data.dayCountPlay++;
        int oldBoxes = data.myBoxes;
        data.myBoxes++;
        rewardWindow.SetActive(true);
        rewardTxt.text = Localization.getLocalizedString("dailyRew") + " " + data.dayCountPlay;
        data.timeLastLogin = new int[] { now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second };
        Core.SaveData();
        Hungar_Camera.init.SuccesfullBuy(oldBoxes, 2);
    }
}
