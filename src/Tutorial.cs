using UnityEngine;

/// <summary>
/// Steps through the tutorial's windows on the TutCanvas_Controller overlay. It belongs on the
/// overlay's object, so it goes on with it into the battle.
/// </summary>
public class Tutorial : MonoBehaviour
{
    public static Tutorial init;

    /// <summary>
    /// The window shown now.
    /// </summary>
    private int stage;

    void Awake()
    {
        init = this;
    }

    /// <summary>
    /// Opens the overlay in the garage: its panels hidden, the first window and the skip button
    /// shown.
    /// </summary>
    public void LoadTutorialHungar()
    {
        TutCanvas_Controller.init.HidePanels(false);
        TutStage(0);
        TutCanvas_Controller.init.skipBtn.SetActive(true);
    }

    /// <summary>
    /// Shows window _n only; past the last window the tutorial ends.
    /// </summary>
    public void TutStage(int _n)
    {
        stage = _n;
        if (stage >= TutCanvas_Controller.init.windows.Length)
        {
            EndTutorial();
            return;
        }
        TutCanvas_Controller.init.SwitchWindow(stage);
    }

    public void NextStage()
    {
        TutStage(stage + 1);
    }

    /// <summary>
    /// Hides the windows, gives the panels back (in battle this starts the tanks), marks the
    /// tutorial done ("Tut" 2) and removes the overlay.
    /// </summary>
    public void EndTutorial()
    {
        TutCanvas_Controller.init.HideWindows();
        TutCanvas_Controller.init.HidePanels(true);
        PlayerPrefs.SetInt("Tut", 2);
        Destroy(TutCanvas_Controller.init.gameObject);
    }
}
