/*
 * Keeps a player's progress in step across PlayFab (reached through a Facebook login), Google Play
 * Games and a local PlayerRepository, and reports each outcome through an optional listener. Init
 * goes straight to Play Games sign-in. FacebookLogin runs a callback chain: SDK init, login,
 * profile fetch, PlayFab LoginWithFacebook, then SyncPlayFabData. The sync fetches PlayFab
 * statistics into static caches once, then compares last_update timestamps to upload or download
 * coins, lives and power-ups. Best score and best stage are reconciled three ways, with the higher
 * value copied to the lower side. While autologin is true, the Facebook and PlayFab end states
 * fall back to GameSocialConnect.
 */
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using Facebook.Unity;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class PlayerCloudUseCase
{
    /// <summary>
    /// Receives every outcome and may be null; each call on it is guarded, so the use case also
    /// runs without one.
    /// </summary>
    private PlayerCloudUseCaseListener listener;

    /// <summary>
    /// Local store for names, coins, lives, power-up counts, best score, best level, the
    /// Facebook-logged flag and the last_update stamp that the sync compares against the cloud.
    /// </summary>
    private PlayerRepository playerRepository = new PlayerRepository();
    /// <summary>
    /// True until the player logs in by hand; it gates every fallback call to GameSocialConnect.
    /// </summary>
    private bool autologin = true;

    public PlayerCloudUseCase(PlayerCloudUseCaseListener listener)
    {
        this.listener = listener;
    }

    /// <summary>
    /// Starts with Google Play Games only; the Facebook and PlayFab login waits for FacebookLogin.
    /// autologin stays true.
    /// </summary>
    public void Init()
    {
        Debug.Log("PlayerCloudUseCase - Init");
        GameSocialConnect();
    }

    /// <summary>
    /// Clears autologin before connecting. Failures on this path then report to the listener
    /// without falling back to Play Games, and OnPlayerCloudConnected receives false. Nothing in
    /// this class sets autologin back to true.
    /// </summary>
    public void FacebookLogin()
    {
        autologin = false;
        FacebookConnect();
    }

    /// <summary>
    /// Acts only when the repository flags Facebook as logged. FB.LogOut is skipped if the SDK
    /// session has already ended, but the flag is still cleared and the listener is told. The
    /// PlayFab client session is not touched here.
    /// </summary>
    public void FacebookLogout()
    {
        if (playerRepository.IsFacebookLogged())
        {
            if (FB.IsLoggedIn)
            {
                FB.LogOut();
            }
            playerRepository.SetFacebookIsLogged(false);

            if (listener != null)
            {
                listener.OnPlayerCloudDisconnect();
            }
        }
    }

    /// <summary>
    /// Refreshes the local last_update stamp through the repository before syncing. If that stamp
    /// ends up later than the remote one, PlayFabGetUserData takes the upload branch. If PlayFab is
    /// not logged in, only the autologin fallback runs.
    /// </summary>
    public void ForceSync()
    {
        playerRepository.UpdatePlayFabLastUpdate();
        SyncPlayFabData();
    }

    /// <summary>
    /// Takes two round trips. This call gets the friend list, and GetFriendsStatistics fetches it
    /// again with statistics and copies the Facebook name and id from this first result onto the
    /// second.
    /// </summary>
    public void GetFriendsList()
    {
        var request = new GetFriendsListRequest();
        PlayFabClientAPI.GetFriendsList(request, (result) =>
        {
            GetFriendsStatistics(result.Friends);
        }, (error) =>
        {
            if (listener != null)
            {
                listener.OnGetFriendsListFailure();
            }
        });
    }

    /// <summary>
    /// Matches friends by PlayFab id in a nested loop over both lists. The listener receives the
    /// second response, not the first. When the listener is null, the request still runs but its
    /// result is dropped.
    /// </summary>
    private void GetFriendsStatistics(List<FriendInfo> fbFriends)
    {
        var request = new GetFriendsListRequest();
        // Asks PlayFab to fill each friend's Profile.Statistics, which the log below counts and
        // the listener reads for leaderboards.
        request.ProfileConstraints = new PlayerProfileViewConstraints();
        request.ProfileConstraints.ShowStatistics = true;

        PlayFabClientAPI.GetFriendsList(request, (result) =>
        {
            if (listener != null)
            {
                foreach (FriendInfo friend in result.Friends)
                {
                    foreach (FriendInfo fbFriend in fbFriends)
                    {
                        if (friend.FriendPlayFabId == fbFriend.FriendPlayFabId)
                        {
                            // Uses a new UserFacebookInfo, so only the name and id are carried
                            // over from the first response.
                            friend.FacebookInfo = new UserFacebookInfo();
                            friend.FacebookInfo.FullName = fbFriend.FacebookInfo.FullName;
                            friend.FacebookInfo.FacebookId = fbFriend.FacebookInfo.FacebookId;
                            Debug.Log("PlayerCloudUseCase - GetFriendsStatistics found: " + friend.FacebookInfo.FullName + " with " + friend.Profile.Statistics.Count + " leaderboards");
                        }
                    }
                }
                listener.OnGetFriendsListCompleted(result);
            }
        }, (error) =>
       {
           if (listener != null)
           {
               listener.OnGetFriendsListFailure();
           }
       });
    }

    /// <summary>
    /// Handles three states. If the SDK is not initialised, it runs Init and continues in
    /// OnFacebookInitialized. If the SDK is initialised but logged out, it goes straight to
    /// OnFacebookInitialized. If already logged in, it starts no login and only falls back to Play
    /// Games when autologin is set.
    /// </summary>
    private void FacebookConnect()
    {
        Debug.Log("PlayerCloudUseCase - FacebookConnect");

        if (!FB.IsInitialized)
        {
            Debug.Log("PlayerCloudUseCase - FacebookConnect - inited");
            FB.Init(OnFacebookInitialized);
        }
        else if (!FB.IsLoggedIn)
        {
            Debug.Log("PlayerCloudUseCase - FacebookConnect - not connected");
            OnFacebookInitialized();
        }
        else
        {
            Debug.Log("PlayerCloudUseCase - FacebookConnect - already connected");
            if (autologin)
            {
                Debug.Log("PlayerCloudUseCase - FacebookConnect - autologin");
                GameSocialConnect();
            }
        }
    }

    /// <summary>
    /// When logged out, it requests public_profile and user_friends and continues in
    /// OnFacebookLoggedIn. When logged in, it refreshes the token and goes to PlayFab without
    /// fetching the profile, so Firstname and Lastname are not updated on that path.
    /// </summary>
    private void OnFacebookInitialized()
    {
        Debug.Log("PlayerCloudUseCase - OnFacebookInitialized");
        if (!FB.IsLoggedIn)
        {
            FB.LogInWithReadPermissions(new List<string>() { "public_profile", "user_friends" }, OnFacebookLoggedIn);
        }
        else
        {
            FB.Mobile.RefreshCurrentAccessToken(OnFacebookRefreshToken);

        }
    }

    /// <summary>
    /// Decides by FB.IsLoggedIn and does not inspect the refresh result. The SUCCESS log means the
    /// PlayFab request was sent, not that it was accepted.
    /// </summary>
    private void OnFacebookRefreshToken(IAccessTokenRefreshResult result)
    {
        Debug.Log("PlayerCloudUseCase - OnFacebookRefreshToken");

        if (FB.IsLoggedIn)
        {
            PlayFabClientAPI.LoginWithFacebook(new LoginWithFacebookRequest() { CreateAccount = true, AccessToken = AccessToken.CurrentAccessToken.TokenString }, OnPlayfabFacebookAuthComplete, OnPlayfabFacebookAuthFailed);
            Debug.Log("PlayerCloudUseCase - OnFacebookRefreshToken SUCCESS");
        }
        else
        {
            Debug.Log("PlayerCloudUseCase - OnFacebookRefreshToken FAILURE");
            if (listener != null)
            {
                listener.OnPlayerCloudConnectionFailure();
            }

            if (autologin)
            {
                GameSocialConnect();
            }
        }
    }

    /// <summary>
    /// When there is no error string, it goes on to the Graph profile request. When there is one,
    /// it reports failure and falls back to Play Games while autologin is set.
    /// </summary>
    private void OnFacebookLoggedIn(ILoginResult result)
    {
        if (result == null || string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("PlayerCloudUseCase - OnFacebookLoggedIn success");
            FB.API("/me?fields=first_name,last_name", HttpMethod.GET, OnFacebookGetProfile);
        }
        else
        {
            Debug.Log("PlayerCloudUseCase - OnFacebookLoggedIn failure: " + result.Error);

            if (listener != null)
            {
                listener.OnPlayerCloudConnectionFailure();
            }

            if (autologin)
            {
                GameSocialConnect();
            }
        }
    }

    /// <summary>
    /// Indexes first_name and last_name directly in the result dictionary, so the fields query in
    /// FB.API must keep requesting both keys or the lookup throws.
    /// </summary>
    private void OnFacebookGetProfile(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("PlayerCloudUseCase - OnFacebookGetProfile failure: " + result.Error);
            if (listener != null)
            {
                listener.OnPlayerCloudConnectionFailure();
            }
            if (autologin)
            {
                GameSocialConnect();
            }
        }
        else
        {
            Dictionary<string, object> profile = (Dictionary<string, object>)result.ResultDictionary;
            playerRepository.Firstname = profile["first_name"].ToString();
            playerRepository.Lastname = profile["last_name"].ToString();

            Debug.Log("Profile: first name: " + playerRepository.Firstname);
            Debug.Log("Profile: last name: " + playerRepository.Lastname);

            // Sends the same PlayFab login as OnFacebookRefreshToken, but only after the names are
            // stored, so OnPlayfabFacebookAuthComplete can pass Firstname on.
            PlayFabClientAPI.LoginWithFacebook(new LoginWithFacebookRequest() { CreateAccount = true, AccessToken = AccessToken.CurrentAccessToken.TokenString }, OnPlayfabFacebookAuthComplete, OnPlayfabFacebookAuthFailed);
        }
    }

    /// <summary>
    /// CreateAccount = true makes a first Facebook login create a PlayFab account. The method marks
    /// Facebook as logged, passes autologin and whatever Firstname the repository holds, and then
    /// syncs.
    /// </summary>
    private void OnPlayfabFacebookAuthComplete(LoginResult result)
    {
        Debug.Log("PlayerCloudUseCase - OnPlayfabFacebookAuthComplete success");
        playerRepository.SetFacebookIsLogged(true);

        if (listener != null)
        {
            listener.OnPlayerCloudConnected(autologin, playerRepository.Firstname);
        }
        SyncPlayFabData();
    }

    /// <summary>
    /// Mirrors the other Facebook failure paths: the listener is told, then Play Games is tried
    /// only while autologin is set.
    /// </summary>
    private void OnPlayfabFacebookAuthFailed(PlayFabError error)
    {
        Debug.Log("PlayerCloudUseCase - OnPlayfabFacebookAuthComplete failure");
        if (listener != null)
        {
            listener.OnPlayerCloudConnectionFailure();
        }

        if (autologin)
        {
            GameSocialConnect();
        }
    }

    /// <summary>
    /// Both static caches start at -1. While either is still -1, statistics are fetched first and
    /// OnPlayFabGetStatistics goes on to user data. A statistic missing from the response leaves
    /// its cache at -1, so the fetch repeats on every sync.
    /// </summary>
    private void SyncPlayFabData()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            Debug.Log("PlayerCloudUseCase - SyncData: user connected");
            if (playFabBestScore == -1 || playFabBestStage == -1)
            {
                Debug.Log("PlayerCloudUseCase - SyncPlayFabData: playfab leaderboards don't exists, get it..");
                PlayFabGetLeaderboards();
            }
            else
            {
                Debug.Log("PlayerCloudUseCase - SyncPlayFabData: playfab leaderboards already exists, get user data");
                PlayFabGetUserData();
            }
        }
        else
        {
            Debug.Log("PlayerCloudUseCase - SyncData: user not logged");

            if (autologin)
            {
                GameSocialConnect();
            }
        }
    }

    /// <summary>
    /// On success it continues in OnPlayFabGetStatistics. On failure the sync ends with false and
    /// user data is not read.
    /// </summary>
    private void PlayFabGetLeaderboards()
    {
        PlayFabClientAPI.GetPlayerStatistics(
               new GetPlayerStatisticsRequest(),
               OnPlayFabGetStatistics,
               error =>
               {
                   Debug.Log("PlayerCloudUseCase - GetPlayerStatistics error");
                   if (listener != null)
                   {
                       listener.OnPlayerCloudSyncCompleted(false);
                   }

                   if (autologin)
                   {
                       GameSocialConnect();
                   }
               }
           );
    }

    /// <summary>
    /// Null Keys asks PlayFab for all user data keys. The result is decided by comparing the local
    /// and remote last_update stamps.
    /// </summary>
    private void PlayFabGetUserData()
    {
        PlayFabClientAPI.GetUserData(new GetUserDataRequest()
        {
            Keys = null

        }, result =>
        {
            Debug.Log("PlayerCloudUseCase - GetUserData: success");
            System.DateTime localDate = playerRepository.GetPlayFabLastUpdate();

            // With no remote data or no last_update key, the cloud counts as empty and the local
            // values are uploaded.
            if (result.Data == null || !result.Data.ContainsKey("last_update"))
            {
                Debug.Log("PlayerCloudUseCase - no data for last_update");
                SaveUserData();
            }
            else
            {
                // Parses the remote value as a decimal Int64 and decodes it with
                // DateTime.FromBinary, so the stamp SaveUserData writes must be in that form.
                System.DateTime remoteDate = System.DateTime.FromBinary(System.Convert.ToInt64(result.Data["last_update"].Value));
                Debug.Log("PlayerCloudUseCase - last update: " + remoteDate.ToLongDateString());
                // Example: local 10:00:05 and remote 10:00:00 give +5 s, so local values are
                // uploaded. Swapping them gives −5 s, so remote values are copied down. Equal
                // stamps do nothing.
                System.TimeSpan diff = localDate.Subtract(remoteDate);
                if (diff.TotalSeconds > 0)
                {
                    Debug.Log("PlayFabUseCase - local > remote - UPDATE REMOTE");
                    SaveUserData();
                }
                else if (diff.TotalSeconds < 0)
                {
                    Debug.Log("PlayerCloudUseCase - local < remote - UPDATE LOCAL");
                    // Adopts the remote stamp string first, so the next sync sees equal stamps and
                    // does nothing.
                    playerRepository.SetPlayFabLastUpdate(result.Data["last_update"].Value);

                    // Each key is optional, and a missing one keeps its local value. int.Parse
                    // throws on a non-numeric value.
                    if (result.Data.ContainsKey("coins"))
                    {
                        playerRepository.SetCoins(int.Parse(result.Data["coins"].Value));
                    }
                    if (result.Data.ContainsKey("lives"))
                    {
                        playerRepository.SetLife(int.Parse(result.Data["lives"].Value));
                    }
                    if (result.Data.ContainsKey("bomb"))
                    {
                        playerRepository.SetNumBomb(int.Parse(result.Data["bomb"].Value));
                    }
                    if (result.Data.ContainsKey("combopower"))
                    {
                        playerRepository.SetNumComboPower(int.Parse(result.Data["combopower"].Value));
                    }
                    if (result.Data.ContainsKey("slowpower"))
                    {
                        playerRepository.SetNumSlowPower(int.Parse(result.Data["slowpower"].Value));
                    }
                    if (listener != null)
                    {
                        listener.OnPlayerCloudSyncCompleted(true);
                    }

                    if (autologin)
                    {
                        GameSocialConnect();
                    }
                }
                else
                {
                    Debug.Log("PlayerCloudUseCase - local == remote - DO NOTHINGS");
                    if (listener != null)
                    {
                        listener.OnPlayerCloudSyncCompleted(true);
                    }

                    if (autologin)
                    {
                        GameSocialConnect();
                    }
                }
            }

        }, error =>
        {
            Debug.Log("PlayerCloudUseCase - Got error retrieving user data: " + error.GenerateErrorReport());
            if (listener != null)
            {
                listener.OnPlayerCloudSyncCompleted(false);
            }
            if (autologin)
            {
                GameSocialConnect();
            }
        }
       );
    }

    /// <summary>
    /// Sends the string returned by the repository's stamp refresh as last_update, together with
    /// the five counters the download branch reads back. These key names must match those in
    /// PlayFabGetUserData.
    /// </summary>
    private void SaveUserData()
    {
        Debug.Log("PlayerCloudUseCase - SaveUserData");
        string lastUpdate = playerRepository.UpdatePlayFabLastUpdate();
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest()
        {
            Data = new Dictionary<string, string>()
          {
              {"last_update", lastUpdate},
              {"coins", playerRepository.GetCoins().ToString()},
              {"lives", playerRepository.GetLife().ToString()},
              {"bomb", playerRepository.GetNumBomb().ToString()},
              {"combopower", playerRepository.GetNumComboPower().ToString()},
              {"slowpower", playerRepository.GetNumSlowPower().ToString()},
          }
        }, result =>
        {
            Debug.Log("PlayerCloudUseCase - SaveUserData success");
            if (listener != null)
            {
                listener.OnPlayerCloudSyncCompleted(true);
            }
            if (autologin)
            {
                GameSocialConnect();
            }
        }, error =>
        {
            Debug.Log("PlayerCloudUseCase - SaveUserData error: " + error.GenerateErrorReport());
            if (listener != null)
            {
                listener.OnPlayerCloudSyncCompleted(false);
            }
            if (autologin)
            {
                GameSocialConnect();
            }
        }
          );
    }

    /// <summary>
    /// Only statistics named exactly "Best Score" and "Best Stage" are cached, which are the names
    /// SendPlayFabBestScore and SendPlayFabBestStage write. Others are only logged. User data is
    /// read afterwards in every case.
    /// </summary>
    private void OnPlayFabGetStatistics(GetPlayerStatisticsResult result)
    {
        Debug.Log("PlayerCloudUseCase - OnPlayFabGetStatistics");
        foreach (StatisticValue eachStat in result.Statistics)
        {
            Debug.Log("PlayerCloudUseCase - Statistic (" + eachStat.StatisticName + "): " + eachStat.Value);
            if (eachStat.StatisticName == "Best Score")
            {
                playFabBestScore = eachStat.Value;
            }
            else if (eachStat.StatisticName == "Best Stage")
            {
                playFabBestStage = eachStat.Value;
            }
        }
        PlayFabGetUserData();
    }

    #region gamesocial
    #region signIn / out

    /// <summary>
    /// Cached PlayFab statistic values; -1 means not yet loaded. Because they are static, every
    /// instance shares them. Before a successful load, -1 is below any non-negative local best, so
    /// SyncBestScore uploads it. For example, a local score of 0 gives -1 &lt; 0, which sends 0.
    /// </summary>
    private static int playFabBestScore = -1;
    private static int playFabBestStage = -1;

    /// <summary>
    /// Google Play Games leaderboard ids, used both to report and to load. Score and stage go to
    /// separate boards.
    /// </summary>
    private static string BEST_SCORE_ID = "YOUR_BEST_SCORE_LEADERBOARD_ID";
    private static string BEST_LEVEL_ID = "YOUR_BEST_LEVEL_LEADERBOARD_ID";
    /// <summary>
    /// Public entry point, and also the fallback target of the Facebook and PlayFab paths while
    /// autologin is set. Each call builds a default config, activates the platform again, and then
    /// authenticates.
    /// </summary>
    public void GameSocialConnect()
    {
        Debug.Log("PlayerCloudUseCase - GameSocialConnect");
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        Debug.Log("PlayerCloudUseCase - GameSocial Activated");
        GameSocialSignup();
    }
    /// <summary>
    /// On success it starts the score-then-stage sync and stores 1 under the PlayerPrefs key
    /// GameSocialConnect. On failure it reports sync false and leaves the key unchanged.
    /// </summary>
    private void GameSocialSignup()
    {
        Debug.Log("PlayerCloudUseCase - GameSocialSignup");
        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log("PlayerCloudUseCase - GameSocialSignup result: " + success.ToString());
            // handle success or failure
            if (success)
            {
                GameSocialSyncBestScore();
                PlayerPrefs.SetInt("GameSocialConnect", 1);
            }
            else
            {
                //player on failure to login.
                //chance of internet being off.
                if (listener != null)
                {
                    listener.OnPlayerCloudSyncCompleted(false);
                }
            }
        });
    }

    /// <summary>
    /// Clearing the PlayerPrefs key stops SendGameSocialBestScore and SendGameSocialBestStage from
    /// reporting.
    /// </summary>
    public void GameSocialSignout()
    {
        Debug.Log("PlayerCloudUseCase - GameSocialSignout");
        PlayGamesPlatform.Instance.SignOut();
        PlayerPrefs.SetInt("GameSocialConnect", 0);
    }

    /// <summary>
    /// Reads the persisted key, not the live platform state. A fresh install defaults to 0, which
    /// means not connected.
    /// </summary>
    public bool GameSocialIsConnect()
    {
        if (PlayerPrefs.GetInt("GameSocialConnect", 0) > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion
    #region leaderboard

    public void ShowGameSocialLeaderboards()
    {
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Reports the given value to both services with no local comparison. Each side skips silently
    /// when it is not connected.
    /// </summary>
    public void SendBestScore(int score)
    {
        SendGameSocialBestScore(score);
        SendPlayFabBestScore(score);
    }

    private void SendGameSocialBestScore(int score)
    {
        if (GameSocialIsConnect())
        {
            Social.ReportScore(score, BEST_SCORE_ID, (bool success) =>
            {
                Debug.Log("PlayerCloudUseCase - SendBestScore to GameSocial result: " + success.ToString());
            });
        }
    }
    private void SendPlayFabBestScore(int score)
    {
        if (PlayFab.PlayFabClientAPI.IsClientLoggedIn())
        {
            var statistics = new List<StatisticUpdate> {
                new StatisticUpdate { StatisticName = "Best Score", Value = score}};
            PlayFab.PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest
            {
                // request.Statistics is a list, so multiple StatisticUpdate objects can be defined if required.
                Statistics = statistics
            },
            result =>
            {
                Debug.Log("PlayerCloudUseCase - SendBestScore to PlayFabStatistics success");
                // Updates the cache only after PlayFab confirms, so SyncBestScore compares against
                // the value the server accepted.
                playFabBestScore = score;
            },
            error =>
            {
                Debug.Log("PlayerCloudUseCase - SendBestScore to PlayFabStatistics failure: " + error.GenerateErrorReport());
            });
        }
    }

    public void SendBestStage(int stage)
    {
        SendGameSocialBestStage(stage);
        SendPlayFabBestStage(stage);
    }

    private void SendGameSocialBestStage(int stage)
    {
        if (GameSocialIsConnect())
        {
            Social.ReportScore(stage, BEST_LEVEL_ID, (bool success) =>
            {
                Debug.Log("PlayerCloudUseCase - SendBestStage result: " + success.ToString());
            });
        }
    }

    private void SendPlayFabBestStage(int stage)
    {
        if (PlayFab.PlayFabClientAPI.IsClientLoggedIn())
        {
            var statistics = new List<StatisticUpdate> {
                new StatisticUpdate { StatisticName = "Best Stage", Value = stage}};
            PlayFab.PlayFabClientAPI.UpdatePlayerStatistics(new UpdatePlayerStatisticsRequest
            {
                // request.Statistics is a list, so multiple StatisticUpdate objects can be defined if required.
                Statistics = statistics
            },
            result =>
            {
                Debug.Log("PlayerCloudUseCase - SendBestStage to PlayFabStatistics success");
                playFabBestStage = stage;
            },
            error =>
            {
                Debug.Log("PlayerCloudUseCase - SendBestStage to PlayFabStatistics failure: " + error.GenerateErrorReport());
            });
        }
    }

    /// <summary>
    /// Loads one player-centred entry from the public all-time board, which is the player's own
    /// score. It then chains into the stage sync, so the listener hears once, after the stage is
    /// done.
    /// </summary>
    private void GameSocialSyncBestScore()
    {
        Debug.Log("PlayerCloudUseCase - GameSocialSyncBestScore");
        PlayGamesPlatform.Instance.LoadScores(
            BEST_SCORE_ID,
            LeaderboardStart.PlayerCentered,
            1,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.AllTime,
            (data) => {
                // PlayerScore.value is a long; the int cast wraps any value outside the int range. A
                // player who never posted a score has no PlayerScore, which counts as 0.
                int socialBestScore = data.PlayerScore != null ? (int)data.PlayerScore.value : 0;
                SyncBestScore(socialBestScore);
                GameSocialSyncBestStage();
            });
    }

    private void GameSocialSyncBestStage()
    {
        Debug.Log("PlayerCloudUseCase - GameSocialSyncBestStage");
        PlayGamesPlatform.Instance.LoadScores(
            BEST_LEVEL_ID,
            LeaderboardStart.PlayerCentered,
            1,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.AllTime,
            (data) => {
                int socialBestLevel = data.PlayerScore != null ? (int)data.PlayerScore.value : 0;
                SyncBestLevel(socialBestLevel);
                // Reports true once the load callback runs, whether or not any report or upload
                // made during reconciliation succeeds.
                if (listener != null)
                {
                    listener.OnPlayerCloudSyncCompleted(true);
                }
            });
    }

    /// <summary>
    /// Runs two passes around the local score. First, Play Games is compared with local. Then the
    /// PlayFab cache is compared with the possibly updated local score. Example: social 120, local
    /// 100, PlayFab 150 makes local 120, then 150, and 150 is reported to Play Games. Social 120,
    /// local 100, PlayFab -1 makes local 120, which is uploaded to PlayFab.
    /// </summary>
    private void SyncBestScore(int socialBestScore)
    {
        Debug.Log("PlayerCloudUseCase - SyncBestScore - game social : " + socialBestScore + ", local score: " + playerRepository.GetScore() + ", playfab: " + playFabBestScore);

        if (socialBestScore < playerRepository.GetScore())
        {
            SendGameSocialBestScore(playerRepository.GetScore());
        }
        else if (socialBestScore > playerRepository.GetScore())
        {
            playerRepository.SetScore(socialBestScore);
        }

        if (playFabBestScore < playerRepository.GetScore())
        {
            SendPlayFabBestScore(playerRepository.GetScore());
        }
        else if (playFabBestScore > playerRepository.GetScore())
        {
            playerRepository.SetScore(playFabBestScore);
            SendGameSocialBestScore(playFabBestScore);
        }
    }

    /// <summary>
    /// Applies the same two-pass rule as SyncBestScore, using the best level and the stage caches
    /// and board.
    /// </summary>
    private void SyncBestLevel(int socialBestLevel)
    {
        Debug.Log("PlayerCloudUseCase - SyncBestLevel - game social: " + socialBestLevel + ", local stage: " + playerRepository.GetBestLevel() + ", playfab: " + playFabBestStage);
        if (socialBestLevel < playerRepository.GetBestLevel())
        {
            SendGameSocialBestStage(playerRepository.GetBestLevel());
        }
        else if (socialBestLevel > playerRepository.GetBestLevel())
        {
            playerRepository.SetBestLevel(socialBestLevel);
        }

        if (playFabBestStage < playerRepository.GetBestLevel())
        {
            SendPlayFabBestStage(playerRepository.GetBestLevel());
        }
        else if (playFabBestStage > playerRepository.GetBestLevel())
        {
            playerRepository.SetBestLevel(playFabBestStage);
            SendGameSocialBestStage(playFabBestStage);
        }
    }
    #endregion
    #endregion
}
