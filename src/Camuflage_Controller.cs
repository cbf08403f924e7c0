using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skin panel: each of the current gun's five skins shows its gold price when locked, or
/// owned, or equipped.
/// </summary>
public class Camuflage_Controller : MonoBehaviour
{
    [SerializeField] private Text[] skinTexts;

    void OnEnable()
    {
        UpdInfo();
    }

    public void UpdInfo()
    {
        Gun_Controller gun = Hungar_Camera.init.currentGun;
        for (int i = 0; i < 5; i++)
        {
            int state = Core.myData.myGunSkins[gun.ID, i];
            if (state == 0)
            {
                skinTexts[i].text = gun.skinPrices[i].ToString();
            }
            else
            {
                skinTexts[i].text = Localization.getLocalizedString(state == 2 ? "equipped" : "owned");
            }
        }
    }
}
