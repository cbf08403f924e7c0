using UnityEngine;

/// <summary>
/// A pop-up (pool 503) that shows which module of a tank was hit.
/// </summary>
public class HitModule : MonoBehaviour
{
    /// <summary>One icon per module, indexed by the module number.</summary>
    [SerializeField] private GameObject[] icons;

    /// <summary>
    /// Shows only the icon of _module.
    /// </summary>
    public void Hit(int _module)
    {
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i].SetActive(i == _module);
        }
    }
}
