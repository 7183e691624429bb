/// <summary>
/// Holds the leaderboard id that Scoreboard uses when posting scores and requesting top entries.
/// </summary>
public static class plug_GooglePlayGames {
    public const string leaderboard_scoreboard = "YOUR_LEADERBOARD_ID";
}
