// Stand-in for the Google Play Games plugin: the platform object, whose sign-in always succeeds and
// whose leaderboards keep the player's best score per leaderboard id in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        internal bool SignedIn;

        /// <summary>
        /// Best score per leaderboard id.
        /// </summary>
        internal readonly SortedDictionary<string, long> BestScores = new SortedDictionary<string, long>(StringComparer.Ordinal);

        private PlayGamesPlatform()
        {
        }

        /// <summary>
        /// Test reset: signed out, no scores.
        /// </summary>
        public static void Reset()
        {
            Instance.SignedIn = false;
            Instance.BestScores.Clear();
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public void SignOut()
        {
            SignedIn = false;
        }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            long best;
            // A player with no score on the board gets no PlayerScore.
            IScore score = BestScores.TryGetValue(leaderboardId, out best) ? new Score(best) : null;
            // The service answers in a later frame, as over the network.
            UnityEngine.Engine.Later(() => callback?.Invoke(new LeaderboardScoreData { PlayerScore = score }));
        }

        private class Score : IScore
        {
            public long value { get; private set; }

            public Score(long value)
            {
                this.value = value;
            }
        }
    }
}
