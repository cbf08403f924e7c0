using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The window that buys the gun previewed in the garage.
/// </summary>
public class BuyPanel : MonoBehaviour
{
    [SerializeField] private Text nameTxt;
    [SerializeField] private Text priceTxt;

    public void LoadData()
    {
        Gun_Controller gun = Hungar_Camera.init.currentGun;
        nameTxt.text = gun.gName;
        priceTxt.text = Localization.getLocalizedString("bFor") + " " + gun.price;
    }

    public void Succesfull()
    {
        gameObject.SetActive(false);
    }

    public void Error()
    {
        priceTxt.text = Localization.getLocalizedString("noMoney");
    }
}
