/*
 * Exercises the game's social layer end to end: Facebook connect and logout from the main menu,
 * PlayFab cloud sync of saved values, the friends list, and merging best score and best stage
 * across PlayerPrefs, Play Games leaderboards and PlayFab statistics. Tests drive the running game
 * with GameRun scripts of "call", "wait" and "key" steps, then read widgets, PlayerPrefs and
 * remote state. Remote seeds the PlayFab account, and RemoteData, Statistic and Leaderboard read
 * it back. Because PlayerCloudUseCase keeps its statistics cache in static fields, the cache is
 * reset around every test and again at the start of each Merge run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

public class SocialTests : IDisposable
{
    /// <summary>
    /// Leaderboard ids used both to report scores through Social and to read them back through
    /// PlayGamesPlatform, so reports and reads must name the same board.
    /// </summary>
    private const string ScoreBoard = "YOUR_BEST_SCORE_LEADERBOARD_ID";
    private const string StageBoard = "YOUR_BEST_LEVEL_LEADERBOARD_ID";

    /// <summary>
    /// Records only the sync outcome. Synced stays null until OnPlayerCloudSyncCompleted runs, so
    /// Assert.True(listener.Synced) fails both on a failed sync and on a sync that never reported.
    /// </summary>
    private class Listener : PlayerCloudUseCaseListener
    {
        public bool? Synced;

        public void OnPlayerCloudSyncCompleted(bool success)
        {
            Synced = success;
        }

        public void OnPlayerCloudConnected(bool autoLogin, string name)
        {
        }

        public void OnPlayerCloudConnectionFailure()
        {
        }

        public void OnPlayerCloudDisconnect()
        {
        }

        public void OnGetFriendsListCompleted(GetFriendsListResult friends)
        {
        }

        public void OnGetFriendsListFailure()
        {
        }
    }

    /// <summary>Each test starts and ends with the PlayFab statistics cache unread.</summary>
    public SocialTests()
    {
        // xUnit builds a new instance for each test and disposes it afterwards, so the reset here
        // and in Dispose brackets every test.
        ResetPlayFabCache();
    }

    public void Dispose()
    {
        ResetPlayFabCache();
    }

    /// <summary>The static PlayFab statistics cache back to "not read yet".</summary>
    private static void ResetPlayFabCache()
    {
        foreach (var name in new[] { "playFabBestScore", "playFabBestStage" })
        {
            // Static fields take a null target. If either field is renamed, GetField returns null
            // and SetValue throws, which fails every test in the class.
            typeof(PlayerCloudUseCase).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
        }
    }

    /// <summary>Writes the stand-in user's PlayFab account, then leaves Facebook logged out as the game finds it.</summary>
    private static void Remote(Dictionary<string, string> data, int bestScore, int bestStage)
    {
        // Order matters: Facebook must be logged in to supply the access token, and PlayFab must
        // be logged in before user data and statistics can be written. CreateAccount lets the
        // first login make the account.
        FB.Init(null);
        FB.LogInWithReadPermissions(null, null);
        PlayFabClientAPI.LoginWithFacebook(new LoginWithFacebookRequest { CreateAccount = true, AccessToken = AccessToken.CurrentAccessToken.TokenString }, null, null);
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = data }, null, null);
        // These statistic names must match the names Statistic reads and the names the game's sync
        // writes.
        PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate>
            {
                new StatisticUpdate { StatisticName = "Best Score", Value = bestScore },
                new StatisticUpdate { StatisticName = "Best Stage", Value = bestStage },
            },
        }, null, null);
        // Logging Facebook out at the end makes the game's own connect flow start from a
        // logged-out state.
        FB.LogOut();
    }

    private static string RemoteData(string key)
    {
        string value = null;
        // The value is set inside the callback, so the helper returns null unless the callback ran
        // before GetUserData returned. A missing key also gives null.
        PlayFabClientAPI.GetUserData(new GetUserDataRequest(), r => value = r.Data.ContainsKey(key) ? r.Data[key].Value : null, null);
        return value;
    }

    private static int Statistic(string name)
    {
        int value = -1;
        // Single throws if the statistic is missing or appears twice. If the callback has not run,
        // the helper returns -1.
        PlayFabClientAPI.GetPlayerStatistics(new GetPlayerStatisticsRequest(), r => value = r.Statistics.Single(s => s.StatisticName == name).Value, null);
        return value;
    }

    private static long Leaderboard(string board)
    {
        long value = -1;
        // A player-centred page of one all-time public entry. PlayerScore is the signed-in
        // player's own row.
        PlayGamesPlatform.Instance.LoadScores(board, LeaderboardStart.PlayerCentered, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, d => value = d.PlayerScore.value);
        // Advances one frame before the value is read. The helper returns -1 if the callback has
        // still not run.
        Engine.Frame(Host.FrameTime);
        return value;
    }

    private static void Connect(GameRun run)
    {
        // The full connect sequence: open the Facebook box, wait for the confirm dialog, confirm,
        // then allow one second for login and sync.
        run.Run("call MainController.ActionFacebookBox", "wait 0.5", "call MainController.ActionFacebookConnect", "wait 1");
    }

    [Fact]
    public void FacebookConnectAsksLogsInSyncsAndGreetsThePlayer()
    {
        using (var run = new GameRun())
        {
            run.Run("call MainController.ActionFacebookBox", "wait 0.5");
            Assert.True(run.Shown("MainController/fbConnectConfirmDialog"));

            run.Run("call MainController.ActionFacebookConnect", "wait 1");
            Assert.False(run.Shown("MainController/fbConnectConfirmDialog"));
            // The success dialog greets the player by the Facebook account name.
            Assert.Equal("Robin", run.Text("MainController/fbConnectSuccessDialog/nameText"));
            Assert.Equal(1, PlayerPrefs.GetInt("facebook_logged"));
            Assert.True(PlayFabClientAPI.IsClientLoggedIn());
            // The remote coins reading "20" shows that connecting uploaded the local save.
            Assert.Equal("20", RemoteData("coins"));
        }
    }

    [Fact]
    public void CloudSyncDownloadsNewerDataAndMergesTheBestScores()
    {
        // This setup runs before the game starts, so the main menu shows a best score of 500 and a
        // best stage of 4 from the leaderboards.
        using (var run = new GameRun(() =>
        {
            Social.localUser.Authenticate(null);
            Social.ReportScore(500, ScoreBoard, null);
            Social.ReportScore(4, StageBoard, null);
        }))
        {
            run.Run("wait 0.1");
            Assert.Equal("500", run.Text("MainController/scoreText"));
            Assert.Equal("4", run.Text("MainController/bestLevelText"));

            // The remote last_update is the current time, which is newer than the local save, so
            // connecting downloads these values. The remote best score of 700 beats 500, while the
            // remote stage of 3 loses to 4.
            Remote(new Dictionary<string, string>
            {
                { "last_update", DateTime.Now.ToBinary().ToString() },
                { "coins", "321" }, { "lives", "6" }, { "bomb", "7" }, { "combopower", "8" }, { "slowpower", "9" },
            }, 700, 3);
            Connect(run);
            Assert.Equal("321", run.Text("MainController/goCoinsLabel"));
            Assert.Equal("6", run.Text("MainController/goLifeLabel"));
            Assert.Equal("7", run.Text("MainController/goBombLabel"));
            Assert.Equal("8", run.Text("MainController/goComboPowerLabel"));
            Assert.Equal("9", run.Text("MainController/goSlowPowerLabel"));

            // Going to the cast scene and back reloads Main, which redraws the best labels. The
            // returned log must show that scene load.
            Assert.Contains("[scene] Main", run.Run("call MainController.ActionOpenCast", "wait 1", "call CastController.CloseAction", "wait 1"));
            Assert.Equal("700", run.Text("MainController/scoreText"));
            Assert.Equal("4", run.Text("MainController/bestLevelText"));
        }
    }

    [Fact]
    public void FriendsListShowsBestStageAndScoreThenTheInviteRow()
    {
        using (var run = new GameRun())
        {
            Connect(run);
            run.Run("call MainController.ActionFacebookBox", "wait 0.5", "call MainController.ActionFacebookBox", "wait 0.5");
            var content = run.At("MainController/fbFriendsDialog/scrollViewContent").transform;
            var rows = Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).gameObject).ToList();
            // Three friend cells come first and the invite row is the last child.
            Assert.Equal(new[] { "cell(Clone)", "cell(Clone)", "cell(Clone)", "InviteFriendsItem(Clone)" }, rows.Select(r => r.name));
            var cells = rows.Take(3).Select(r => r.GetComponent<FBFriendItem>());
            // Each row joins username, "lv." with the best stage, and score. The expected order
            // has scores falling from 4200 to 800.
            Assert.Equal(new[] { "CASEY EXAMPLE lv.12 4200", "JORDAN PLACEHOLDER lv.5 1350", "MORGAN DEMO lv.0 800" },
                cells.Select(c => c.username.text + " " + c.level.text + " " + c.score.text));
        }
        using (var run = new GameRun())
        {
            // With the game server's session gone the request fails, and the loading view closes.
            Connect(run);
            PlayFabClientAPI.Reset();
            run.Run("call MainController.ActionFacebookBox", "wait 0.5");
            Assert.False(run.Shown("MainController/loading"));
        }
    }

    [Fact]
    public void FacebookLogoutFromTheSettingsLogsTheUserOut()
    {
        using (var run = new GameRun())
        {
            Connect(run);
            run.Run("call SettingsController.TogglePanel");
            Assert.True(run.Shown("MainController/settingsController/facebookLogoutButton"));

            run.Run("call MainController.ActionConfirmFacebookLogout", "wait 0.5");
            // The logout confirm dialog replaces the settings panel.
            Assert.False(run.Shown("MainController/settingsController/settingsPanel"));
            Assert.True(run.Shown("MainController/fbLogoutConfirmDialog"));

            run.Run("call MainController.ActionFacebookLogout", "wait 1");
            Assert.False(run.Shown("MainController/fbLogoutConfirmDialog"));
            Assert.Equal(0, PlayerPrefs.GetInt("facebook_logged"));
            Assert.False(FB.IsLoggedIn);
            // After logout, the box again asks to connect, as it did before the first login.
            run.Run("call MainController.ActionFacebookBox", "wait 0.5");
            Assert.True(run.Shown("MainController/fbConnectConfirmDialog"));
        }
    }

    [Fact]
    public void LeaderboardsSignInFirstThenShowTheBoard()
    {
        // The local best score of 900 is seeded before the game starts.
        using (var run = new GameRun(() => PlayerPrefs.SetInt("player_score", 900)))
        {
            PlayGamesPlatform.Instance.SignOut();
            PlayerPrefs.SetInt("GameSocialConnect", 0);
            // When signed out with GameSocialConnect at 0, the first press signs in instead of
            // showing a board and sets the flag to 1.
            Assert.DoesNotContain("[stub] leaderboard", run.Run("call MainController.ActionShowLeaderboards"));
            Assert.Equal(1, PlayerPrefs.GetInt("GameSocialConnect"));
            // After 0.1 s the second press shows the board, and the log line shows 900 reported to
            // the score board.
            Assert.Contains(ScoreBoard + "=900", run.Run("wait 0.1", "call MainController.ActionShowLeaderboards"));
        }
    }

    [Fact]
    public void SyncGoesFromTheNewerSideAndNotAtAllWhenEqual()
    {
        // Cases: when local is newer, the local 42 coins are uploaded and both sides hold 42. When
        // remote is newer, 500 is downloaded to both sides. When the times are equal, nothing
        // moves, so local keeps 42 and remote keeps 500.
        var now = DateTime.Now;
        var hourAgo = now.AddHours(-1);
        // local time, remote time, coins expected locally, coins expected remotely
        var cases = new[]
        {
            Tuple.Create(now, hourAgo, 42, "42"),
            Tuple.Create(hourAgo, now, 500, "500"),
            Tuple.Create(now, now, 42, "500"),
        };
        foreach (var c in cases)
        {
            using (var run = new GameRun())
            {
                PlayerPrefs.SetInt("player_coins", 42);
                PlayerPrefs.SetString("playfab_last_update", c.Item1.ToBinary().ToString());
                Remote(new Dictionary<string, string>
                {
                    { "last_update", c.Item2.ToBinary().ToString() }, { "coins", "500" }, { "lives", "5" },
                }, 0, 0);
                var listener = new Listener();
                // Calls the use case directly, without the UI. The listener shows that the sync
                // reported back.
                new PlayerCloudUseCase(listener).FacebookLogin();

                Assert.True(listener.Synced);
                Assert.Equal(c.Item3, PlayerPrefs.GetInt("player_coins"));
                Assert.Equal(c.Item4, RemoteData("coins"));
                // Whichever way the sync went, the local last_update ends equal to the remote one.
                Assert.Equal(RemoteData("last_update"), PlayerPrefs.GetString("playfab_last_update"));
                // Remote lives of 5 arrive only on download. Otherwise player_life is expected to
                // be 1, which is also GetInt's default when the key was never written.
                Assert.Equal(c.Item3 == 500 ? 5 : 1, PlayerPrefs.GetInt("player_life", 1));
            }
        }
    }

    [Fact]
    public void BestScoreAndStageTakeTheHighestOfLocalLeaderboardAndPlayFab()
    {
        // score: local, leaderboard, PlayFab; stage: local, leaderboard, PlayFab
        Merge(new[] { 100, 120, 150 }, new[] { 9, 3, 5 });
        // Each source wins somewhere. In the first case the PlayFab score 150 and the local stage
        // 9 win. Here the local score 300 and the leaderboard stage 8 win. In the last case the
        // leaderboard score 400 and the PlayFab stage 11 win.
        Merge(new[] { 300, 120, 150 }, new[] { 2, 8, 5 });
        Merge(new[] { 100, 400, 150 }, new[] { 2, 3, 11 });
    }

    private static void Merge(int[] score, int[] stage)
    {
        // Each Merge call is a separate run inside one test, so the cache is reset again as setup
        // before the game starts.
        using (var run = new GameRun(ResetPlayFabCache))
        {
            PlayerPrefs.SetInt("player_score", score[0]);
            PlayerPrefs.SetInt("player_best_level", stage[0]);
            Social.ReportScore(score[1], ScoreBoard, null);
            Social.ReportScore(stage[1], StageBoard, null);
            Remote(new Dictionary<string, string>(), score[2], stage[2]);

            var listener = new Listener();
            new PlayerCloudUseCase(listener).ForceSync();
            // Lets the game run 0.1 s after ForceSync before results are checked.
            run.Run("wait 0.1");

            Assert.True(listener.Synced);
            // All three sources must end at the highest value, so the winner is written back to
            // the two sources that lost.
            Assert.Equal(score.Max(), PlayerPrefs.GetInt("player_score"));
            Assert.Equal(score.Max(), Leaderboard(ScoreBoard));
            Assert.Equal(score.Max(), Statistic("Best Score"));
            Assert.Equal(stage.Max(), PlayerPrefs.GetInt("player_best_level"));
            Assert.Equal(stage.Max(), Leaderboard(StageBoard));
            Assert.Equal(stage.Max(), Statistic("Best Stage"));
        }
    }
}
