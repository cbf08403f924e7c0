using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The garage's gun info panel: the shell counts of ammo columns 1..3, the gun's info and its buy
/// button.
/// </summary>
public class GUIPanel_Controller : MonoBehaviour
{
    /// <summary>
    /// Three counts, slot i for ammo column i + 1.
    /// </summary>
    [SerializeField] private Text[] shellTexts;
    /// <summary>
    /// Six texts: labels 0..2, values 3..5.
    /// </summary>
    [SerializeField] private Text[] infoTexts;
    [SerializeField] private GameObject buyBtn;

    public void UpdateShellPanel(string[] _counts)
    {
        for (int i = 0; i < shellTexts.Length; i++)
        {
            shellTexts[i].text = _counts[i];
        }
    }

    public void UpdateShellPanel(string _count, int _slot)
    {
        shellTexts[_slot].text = _count;
    }

    /// <summary>
    /// Shows the info (labels 0..2, values 3..5); the buy button shows when _owned is 0.
    /// </summary>
    public void LoadDATA(int _owned, string[] _info)
    {
        for (int i = 0; i < infoTexts.Length; i++)
        {
            infoTexts[i].text = _info[i];
        }
        buyBtn.SetActive(_owned == 0);
    }
}
