using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The upgrade panel: the current gun's three upgrade levels (of 20) and its free points.
/// </summary>
public class UpgradesPanel : MonoBehaviour
{
    [SerializeField] private Text[] levelTexts;
    [SerializeField] private Animation[] rows;
    [SerializeField] private Text freePointsTxt;

    void OnEnable()
    {
        Activate(true);
    }

    /// <summary>
    /// _animation plays "AnimateScale" on every row.
    /// </summary>
    public void Activate(bool _animation)
    {
        int gun = Hungar_Camera.init.currentGun.ID;
        for (int i = 0; i < levelTexts.Length; i++)
        {
            levelTexts[i].text = Core.myData.myGunsUpgrades[gun, i] + " / 20";
            if (_animation)
            {
                rows[i].Play("AnimateScale");
            }
        }
        freePointsTxt.text = Localization.getLocalizedString("freeP") + " " + Core.myData.myGunsFreePoints[gun];
    }

    public void AnimateOneSkill(int _n)
    {
        rows[_n].Play("AnimateScale");
    }
}
