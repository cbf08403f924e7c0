/// <summary>
/// An active quest: reach count of its kind of kill (or broken tracks) to earn reward gold.
/// killTanksPerGame counts one round only, so its progress restarts each round.
/// </summary>
[System.Serializable]
public class Quest
{
    public enum TypeQuest
    {
        killTanksAll,
        killTanksPerGame,
        killEliteTank,
        killMoto,
        killArtillery,
        breakTracks
    }

    public TypeQuest myQType;
    public int progress;
    public int count;
    public int reward;
}
