using UnityEngine;

/// <summary>
/// The marks on a gun's button in the garage: selected (the current gun) and the one shown while
/// the gun is not bought.
/// </summary>
public class GunMark : MonoBehaviour
{
    [SerializeField] private GameObject selectedMark;
    [SerializeField] private GameObject buyedMark;

    public void ShowHideSelectedMark(bool _show)
    {
        selectedMark.SetActive(_show);
    }

    public void ShowHideBuyedMark(bool _show)
    {
        buyedMark.SetActive(_show);
    }
}
