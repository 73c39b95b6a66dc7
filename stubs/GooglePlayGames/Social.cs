// Stand-in for the engine's social API (UnityEngine.Social), served by the Play Games stand-in:
// sign-in succeeds, ReportScore keeps the best score per leaderboard, and ShowLeaderboardUI prints
// "[stub] leaderboard <id>=<best> ..." on one line of standard output.
using System;
using System.Collections.Generic;
using System.Text;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        long value { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

        /// <summary>
        /// Answers false, keeping nothing, while the player is not signed in.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            PlayGamesPlatform platform = PlayGamesPlatform.Instance;
            if (!platform.SignedIn)
            {
                callback?.Invoke(false);
                return;
            }
            long best;
            if (!platform.BestScores.TryGetValue(board, out best) || score > best)
            {
                platform.BestScores[board] = score;
            }
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI()
        {
            var line = new StringBuilder("[stub] leaderboard");
            foreach (KeyValuePair<string, long> pair in PlayGamesPlatform.Instance.BestScores)
            {
                line.Append(' ').Append(pair.Key).Append('=').Append(pair.Value);
            }
            Console.Out.WriteLine(line.ToString());
        }

        private class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                PlayGamesPlatform.Instance.SignedIn = true;
                callback?.Invoke(true);
            }
        }
    }
}
