using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the ads and pays for the rewarded ones; one copy lives through every scene. A finished
/// gold ad gives 10 gold; a quest ad puts a random quest (3..10 to do, twice that in gold) in the
/// first free of the five quest slots.
/// </summary>
public class Ads_Controller : MonoBehaviour
{
    public static Ads_Controller init;

    public enum RType
    {
        gold,
        quest
    }

    /// <summary>
    /// Seconds since the game started, paused or not.
    /// </summary>
    public float playTime;
    /// <summary>
    /// Set once the garage has asked for the news, so it asks once a run.
    /// </summary>
    public bool loadNews;

    [SerializeField] private string gameId = "1000000";
    [SerializeField] private string rewardedPlacement = "rewardedVideo";
    private const int goldReward = 10;

    void Awake()
    {
        init = this;
        DontDestroyOnLoad(gameObject);
        Advertisement.Initialize(gameId);
    }

    void Update()
    {
        playTime += Time.unscaledDeltaTime;
    }

    public void ShowAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    public void ShowRewardedAd(RType _type)
    {
        if (!Advertisement.IsReady(rewardedPlacement))
        {
            return;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = (ShowResult _result) =>
        {
            if (_result == ShowResult.Finished)
            {
                GiveReward(_type);
            }
        };
        Advertisement.Show(rewardedPlacement, options);
    }

    private void GiveReward(RType _type)
    {
        SaveDataClass data = Core.myData;
        if (_type == RType.gold)
        {
            int oldGold = data.myGold;
            data.myGold += goldReward;
            Core.SaveData();
            if (Hungar_Camera.init != null)
            {
                Hungar_Camera.init.SuccesfullBuy(oldGold, 1);
            }
            return;
        }
        for (int i = 0; i < 5; i++)
        {
            if (data.myActiveQuests[i] == null)
            {
                Quest quest = new Quest();
                quest.myQType = (Quest.TypeQuest)Random.Range(0, 6);
                quest.count = Random.Range(3, 11);
                quest.reward = quest.count * 2;
                data.myActiveQuests[i] = quest;
                break;
            }
        }
        Core.SaveData();
    }
}
