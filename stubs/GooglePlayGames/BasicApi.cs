// Stand-in for the Google Play Games plug-in's basic types (GooglePlayGames.BasicApi).
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }

    public enum Gravity { BOTTOM }
    public enum LeaderboardStart { TopScores }
    public enum LeaderboardCollection { Public }
    public enum LeaderboardTimeSpan { AllTime }

    public class LeaderboardScoreData
    {
        public IScore[] Scores { get; }
        internal LeaderboardScoreData(IScore[] scores) { Scores = scores; }
    }
}
