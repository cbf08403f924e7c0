/*
 * Runs the startup screen. Start, as a coroutine, waits until external-storage write permission is
 * granted, then loads save data through Core. It then steps the loading bar while applying the
 * saved language, and finally loads the next scene asynchronously. SelectLanguage stores a chosen
 * language in Core.myData and saves it at once, while AnimateIcons and SelectLangSwitch are
 * endless coroutines that animate the icons and the prompt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

public class StartGame : MonoBehaviour
{

    private float loadProgress;
    [SerializeField] private Image LoadBar;
    [SerializeField] private Text LoadingText;
    [SerializeField] private GameObject languageSelect, loadingBar;
    [SerializeField] private Text selectLangText;
    [SerializeField] private Text toolTip;
    [SerializeField] private Animation[] myAnimationIcon;
    [SerializeField] private GameObject window;
    [SerializeField] private GameObject loadOldSave;

    private SaveDataClass myLocalData;
    private SaveDataClass myExternalData;

    public bool loaded;
    private bool selected;
    private bool dataLoaded;

    /// <summary>
    /// Writes the chosen code into the loaded settings and saves at once, so Core.myData must
    /// already be non-null before this runs.
    /// </summary>
    public void SelectLanguage(string _lang)
    {
        languageSelect.SetActive(false);
        Core.myData.settings.languageSelected = _lang;
        Core.SaveData();

        selected = true;
    }

    void OnAllow()
    {
    }

    void OnDeny()
    {
    }

    void OnDenyAndNeverAskAgain()
    {
    }

    /// <summary>
    /// The three callbacks do nothing; Start polls IsPermitted instead to learn the outcome.
    /// </summary>
    public void GetWrite()
    {
        UniAndroidPermission.RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE, OnAllow, OnDeny, OnDenyAndNeverAskAgain);
    }

    IEnumerator Start()
    {
        string path = "Hungar";

        // Shows the window if it is hidden, waits for as long as it stays open, then pauses a
        // second before checking again.
        while (!UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            toolTip.text = "Нет привелегий на запись\nNo write privileges";

            if (window.activeSelf == false)
            {
                window.SetActive(true);

                yield return new WaitForSeconds(1);
            }

            while (window.activeSelf)
            {
                toolTip.text = "Активируем окно\nActivate window";

                yield return new WaitForSeconds(1);
            }

            yield return new WaitForSeconds(1);
        }

        // The file checks below only change the tooltip; the loading itself goes through
        // Core.LoadData.
        if (UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            toolTip.text = "Привилегии даны ищу данные\nPrivileges are given looking for data";

            if (File.Exists("/sdcard/com.Lanrinor.OneWarrior2/data.dat"))
            {
                toolTip.text = "关注星河汉化关注xingheloc，\n发现更多好玩汉化游戏！";

                yield return new WaitForSeconds(1);
            }
        }
        else if (File.Exists(Application.persistentDataPath + "/data.dat"))
        {
            toolTip.text = "Локальные данные найдены. Начинаю загрузку.\nLocal data Found. Start Load.";

            yield return new WaitForSeconds(1);
        }

        Core.LoadData();

        // Rechecks every second until Core.myData is set; if it never is, the screen stays here.
        while (Core.myData == null)
        {
            toolTip.text = "Данные не загруженны\nLoading Data";
            yield return new WaitForSeconds(1);
        }

        yield return new WaitForSeconds(0.1f);

        // Three fixed steps fill the bar to 0.3, and the scene load's progress fills the rest.
        LoadingText.text = Localization.getLocalizedString("loading1");
        LoadBar.fillAmount = 0.1f;

        yield return new WaitForSeconds(0.2f);

        LoadingText.text = Localization.getLocalizedString("loading2");
        LoadBar.fillAmount = 0.2f;

        yield return new WaitForSeconds(0.2f);

        LoadingText.text = Localization.getLocalizedString("loading3");
        LoadBar.fillAmount = 0.3f;

        if (Core.myData != null)
        {
            toolTip.text = "Пытаюсь загрузить язык из данных.\nTry load lang from data";
            // The language is set before the toolTip string is fetched, so the tooltip comes out
            // in the saved language.
            Localization.setLanguageCode(Core.myData.settings.languageSelected);
            toolTip.text = "Загружен язык из данных.\nLang loaded from data";
        }
        else
        {
            toolTip.text = "Ошибка загрузки языка.\nError Load Lang";
        }

        toolTip.text = Localization.getLocalizedString("toolTip");

        // The bar shows the load progress offset by 0.3, so a progress of 0.5 fills it to 0.8.
        AsyncOperation LoadLevel = SceneManager.LoadSceneAsync(path);

        while (!LoadLevel.isDone)
        {
            loadProgress = LoadLevel.progress;
            LoadBar.fillAmount = loadProgress + 0.3f;

            yield return null;
        }
    }

    /// <summary>
    /// Plays AnimateScale on each icon 0.1 s apart, then rests 2 s; with three icons, one round
    /// takes about 2.3 s.
    /// </summary>
    IEnumerator AnimateIcons()
    {
        while (true)
        {
            foreach (Animation myAnim in myAnimationIcon)
            {
                myAnim.Play("AnimateScale");
                yield return new WaitForSeconds(0.1f);
            }

            yield return new WaitForSeconds(2);
        }
    }

    /// <summary>
    /// Swaps the prompt every 3 seconds: lang goes 0, then 1, then 2, which is reset to 0 before it
    /// is used.
    /// </summary>
    IEnumerator SelectLangSwitch()
    {
        int lang = 0;

        string[] langs = new string[2];

        langs[0] = "Выберите язык...";
        langs[1] = "Select language...";

        while (true)
        {
            if (lang >= langs.Length)
            {
                lang = 0;
            }

            selectLangText.text = langs[lang];

            yield return new WaitForSeconds(3);

            lang++;
        }
    }

    /// <summary>
    /// Needs loaded data; orientation codes 0 to 3 map to the four orientations, and any other
    /// value falls back to Portrait.
    /// </summary>
    void LoadSettings()
    {
        QualitySettings.SetQualityLevel(Core.myData.settings.GraphicQuality);

        AudioListener.volume = Core.myData.settings.Volume;


        switch (Core.myData.settings.ScreenOrientation)
        {
            case 0: Screen.orientation = ScreenOrientation.Portrait; break;
            case 1: Screen.orientation = ScreenOrientation.PortraitUpsideDown; break;
            case 2: Screen.orientation = ScreenOrientation.LandscapeLeft; break;
            case 3: Screen.orientation = ScreenOrientation.LandscapeRight; break;

            default: Screen.orientation = ScreenOrientation.Portrait; break;
        }
    }
}
