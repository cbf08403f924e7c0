using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows what an opened box gave: the reward's icon, its count and its text.
/// </summary>
public class BoxRewardWindow : MonoBehaviour
{
    [SerializeField] private Image icon;
    /// <summary>
    /// By reward: 0 money, 1 gold, 2..4 items 0..2, 5..20 skins, 21 mines.
    /// </summary>
    [SerializeField] private Sprite[] sprites;
    [SerializeField] private Text countTxt;
    [SerializeField] private Text infoTxt;

    /// <summary>
    /// _dublicat is already told by _info.
    /// </summary>
    public void LoadRewardWindow(int _rew, int _count, bool _dublicat, string _info)
    {
        icon.sprite = sprites[_rew];
        countTxt.text = "x" + _count;
        infoTxt.text = _info;
    }
}
