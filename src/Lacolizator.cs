using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the garage's fixed labels: texts[i] gets the localized string of keys[i].
/// </summary>
public class Lacolizator : MonoBehaviour
{
    public static Lacolizator init;

    [SerializeField] private Text[] texts;
    [SerializeField] private string[] keys;

    void Awake()
    {
        init = this;
    }

    void Start()
    {
        LoadLocalization();
    }

    public void LoadLocalization()
    {
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].text = Localization.getLocalizedString(keys[i]);
        }
    }
}
