/// <summary>
/// One finished round in SaveDataClass.myLastGames; nothing is recorded in it yet.
/// </summary>
[System.Serializable]
public class LastGameStats
{
}
