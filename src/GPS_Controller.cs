using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Google Play sign-in and the saved games: the save file kept as snapshots.
/// </summary>
public class GPS_Controller : MonoBehaviour
{
    public static GPS_Controller init;

    void Awake()
    {
        init = this;
    }

    void Start()
    {
        GooglePlayConnection.Instance.Connect();
    }

    /// <summary>
    /// Saves, then keeps the save file as a new snapshot.
    /// </summary>
    public void CreateNewSnapshot()
    {
        Core.SaveData();
        GooglePlaySavedGamesManager.Instance.CreateNewSnapshot("Save " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), File.ReadAllBytes(Core.dataPath));
    }

    /// <summary>
    /// Lists the five newest snapshots.
    /// </summary>
    public void ShowSavedGamesUI()
    {
        GooglePlaySavedGamesManager.Instance.ShowSavedGamesUI("Saved games", 5);
    }

    /// <summary>
    /// Writes the newest snapshot over the save file and loads it; the scene is loaded again so
    /// that everything reads the loaded data.
    /// </summary>
    public void LoadSavedGames()
    {
        GP_Snapshot[] snapshots = GooglePlaySavedGamesManager.Instance.LoadAvailableSavedGames();
        if (snapshots.Length == 0)
        {
            return;
        }
        GP_Snapshot newest = snapshots[0];
        foreach (GP_Snapshot snapshot in snapshots)
        {
            if (snapshot.Time > newest.Time)
            {
                newest = snapshot;
            }
        }
        File.WriteAllBytes(Core.dataPath, newest.bytes);
        Core.LoadData();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
