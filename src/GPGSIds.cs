/// <summary>
/// Holds constant string identifiers for one achievement and one leaderboard.
/// </summary>
public static class GPGSIds
{
    public const string achievement_test1 = "ACHIEVEMENT_ID_PLACEHOLDER";
    public const string leaderboard_ = "LEADERBOARD_ID_PLACEHOLDER";
}
