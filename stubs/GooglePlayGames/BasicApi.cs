// Stand-in for the Google Play Games plugin's basic API: the client configuration, the leaderboard
// query options and the loaded score data.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }

    public enum LeaderboardStart
    {
        TopScores,
        PlayerCentered
    }

    public enum LeaderboardCollection
    {
        Public,
        Social
    }

    public enum LeaderboardTimeSpan
    {
        Daily,
        Weekly,
        AllTime
    }

    public class LeaderboardScoreData
    {
        public IScore PlayerScore { get; internal set; }
    }
}
