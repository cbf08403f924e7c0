/*
 * Controls the tutorial overlay. Start publishes the instance in init, destroys it when
 * PlayerPrefs Tut is 2 or else keeps it across scene loads, and localizes the two buttons. The
 * button handlers show one window at a time, hide or show panels, and pass stage changes on to
 * Tutorial.init.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutCanvas_Controller : MonoBehaviour
{

    public static TutCanvas_Controller init;

    public GameObject[] windows;
    public GameObject[] panelsTOHide;

    public GameObject helper;

    public GameObject skipBtn, nextStageBtn;

    public Dialog_Controller myDialog, dCon;

    private Animation myAnimation;

    // Use this for initialization
    void Start()
    {
        // Destroy takes effect only after this frame, so the rest of Start still runs even when
        // the object is being removed.
        init = this;
        if (PlayerPrefs.GetInt("Tut") == 2)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }

        nextStageBtn.GetComponentInChildren<Text>().text = Localization.getLocalizedString("touchTOContinie");
        skipBtn.GetComponentInChildren<Text>().text = Localization.getLocalizedString("skip");

        myAnimation = helper.GetComponent<Animation>();
    }

    public void SwitchAnimation(string _name)
    {
        myAnimation.Play(_name);
    }

    public void HidePanels(bool _H)
    {
        // A null first entry makes this start tank spawning and ignore _H; otherwise only the
        // non-null entries are toggled. The array needs at least one entry.
        if (panelsTOHide[0] == null)
        {
            Spawner_Controller.instant.StartSpawnTanks();
            Debug.Log("Game Type Hide");
        }
        else
        {
            Debug.Log("Hungar Type Hide");
            foreach (GameObject _h in panelsTOHide)
            {
                if (_h != null)
                {
                    _h.SetActive(_H);
                }
            }
        }
    }

    public void ShowHidePanels(bool _H, int _n)
    {
        panelsTOHide[_n].SetActive(_H);
    }

    public void HideWindows()
    {
        foreach (GameObject w in windows)
        {
            w.SetActive(false);
        }
        skipBtn.SetActive(false);
    }

    /// <summary>
    /// Hides every window, then shows only windows[_n], so _n must be a valid index.
    /// </summary>
    public void SwitchWindow(int _n)
    {
        foreach (GameObject w in windows)
        {
            w.SetActive(false);
        }

        windows[_n].SetActive(true);
    }

    public void NextStage()
    {
        Tutorial.init.NextStage();
    }

    public void SwitchStage(int _stage)
    {
        Debug.Log("Switch Stage Btn: " + _stage);
        Tutorial.init.TutStage(_stage);
    }

    public void SkipTutorial()
    {

        Tutorial.init.EndTutorial();
    }

}
