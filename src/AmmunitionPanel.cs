using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The small window that buys 10 or 100 shells of one type; id is the shell (0..2, ammo column
/// id + 1), set by Hungar_Camera.OpenAmmoBuyWindow.
/// </summary>
public class AmmunitionPanel : MonoBehaviour
{
    public int id;

    [SerializeField] private Text countTxt;
    /// <summary>
    /// By panelID: 0 other counts, 1 the 10 button, 2 the 100 button.
    /// </summary>
    [SerializeField] private Animation[] btnAnims;

    public void Buy10()
    {
        Hungar_Camera.init.BuyAmmunition(id, 10);
    }

    public void Buy100()
    {
        Hungar_Camera.init.BuyAmmunition(id, 100);
    }

    /// <summary>
    /// Shows the new count here and in the gun panel's slot for that column (slot column - 1).
    /// </summary>
    public void SuccesfulBuy(int _panelID, int _column)
    {
        string count = Core.myData.myGunsAmmo[Hungar_Camera.init.currentGun.ID, _column].ToString("0");
        countTxt.text = "X" + count;
        FindObjectOfType<GUIPanel_Controller>().UpdateShellPanel(count, _column - 1);
        btnAnims[_panelID].Play("AnimateScale");
    }

    public void ErrorBuy(int _panelID)
    {
        countTxt.text = Localization.getLocalizedString("noMoney");
        btnAnims[_panelID].Play("AnimateRotate");
    }
}
