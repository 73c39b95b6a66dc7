// Stand-in for the PlayFab client SDK: an in-memory game server. Log-in takes the Facebook
// stand-in's current token and opens that user's account; user data and player statistics are
// kept per account; friends come from stubs/PlayFab/friends.json. Callbacks run at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using PlayFab.ClientModels;

namespace PlayFab
{
    public class PlayFabError
    {
        private readonly string message;

        internal PlayFabError(string message)
        {
            this.message = message;
        }

        public string GenerateErrorReport()
        {
            return message;
        }
    }

    public static class PlayFabClientAPI
    {
        private class Account
        {
            public Dictionary<string, string> Data = new Dictionary<string, string>();
            public Dictionary<string, int> Statistics = new Dictionary<string, int>();
        }

        /// <summary>
        /// Accounts by Facebook user id.
        /// </summary>
        private static Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private static Account current;

        /// <summary>
        /// Test reset: no accounts and nobody logged in.
        /// </summary>
        public static void Reset()
        {
            accounts = new Dictionary<string, Account>();
            current = null;
        }

        public static bool IsClientLoggedIn()
        {
            return current != null;
        }

        public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Facebook.Unity.AccessToken token = Facebook.Unity.AccessToken.CurrentAccessToken;
            if (token == null || request.AccessToken != token.TokenString)
            {
                errorCallback?.Invoke(new PlayFabError("InvalidFacebookToken: the Facebook access token is not valid"));
                return;
            }
            Account account;
            if (!accounts.TryGetValue(token.UserId, out account))
            {
                if (request.CreateAccount != true)
                {
                    errorCallback?.Invoke(new PlayFabError("AccountNotFound: no account for this Facebook user"));
                    return;
                }
                account = new Account();
                accounts[token.UserId] = account;
            }
            current = account;
            resultCallback?.Invoke(new LoginResult());
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (NotLoggedIn(errorCallback))
            {
                return;
            }
            var data = new Dictionary<string, UserDataRecord>();
            foreach (KeyValuePair<string, string> pair in current.Data)
            {
                if (request.Keys == null || request.Keys.Contains(pair.Key))
                {
                    data[pair.Key] = new UserDataRecord { Value = pair.Value };
                }
            }
            resultCallback?.Invoke(new GetUserDataResult { Data = data });
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (NotLoggedIn(errorCallback))
            {
                return;
            }
            if (request.Data != null)
            {
                foreach (KeyValuePair<string, string> pair in request.Data)
                {
                    current.Data[pair.Key] = pair.Value;
                }
            }
            resultCallback?.Invoke(new UpdateUserDataResult());
        }

        public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (NotLoggedIn(errorCallback))
            {
                return;
            }
            var statistics = new List<StatisticValue>();
            foreach (KeyValuePair<string, int> pair in current.Statistics)
            {
                statistics.Add(new StatisticValue { StatisticName = pair.Key, Value = pair.Value });
            }
            resultCallback?.Invoke(new GetPlayerStatisticsResult { Statistics = statistics });
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (NotLoggedIn(errorCallback))
            {
                return;
            }
            if (request.Statistics != null)
            {
                foreach (StatisticUpdate update in request.Statistics)
                {
                    // Each value simply replaces the stored one; the real service applies the
                    // aggregation method set for the statistic (last, max, min or sum).
                    current.Statistics[update.StatisticName] = update.Value;
                }
            }
            resultCallback?.Invoke(new UpdatePlayerStatisticsResult());
        }

        /// <summary>
        /// Profile is filled only when ProfileConstraints are given, and its Statistics only when
        /// ShowStatistics is set.
        /// </summary>
        public static void GetFriendsList(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (NotLoggedIn(errorCallback))
            {
                return;
            }
            var friends = new List<FriendInfo>();
            // Every account gets the same friends, read again from this file on each call; the
            // real list belongs to the logged-in player.
            string path = Path.Combine(AppContext.BaseDirectory, "stubs", "PlayFab", "friends.json");
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonElement item in document.RootElement.EnumerateArray())
                {
                    var friend = new FriendInfo();
                    friend.FriendPlayFabId = item.GetProperty("playFabId").GetString();
                    friend.FacebookInfo = new UserFacebookInfo
                    {
                        FullName = item.GetProperty("fullName").GetString(),
                        FacebookId = item.GetProperty("facebookId").GetString(),
                    };
                    if (request.ProfileConstraints != null)
                    {
                        friend.Profile = new PlayerProfileModel();
                        if (request.ProfileConstraints.ShowStatistics)
                        {
                            friend.Profile.Statistics = new List<StatisticModel>();
                            foreach (JsonProperty statistic in item.GetProperty("statistics").EnumerateObject())
                            {
                                friend.Profile.Statistics.Add(new StatisticModel { Name = statistic.Name, Value = statistic.Value.GetInt32() });
                            }
                        }
                    }
                    friends.Add(friend);
                }
            }
            resultCallback?.Invoke(new GetFriendsListResult { Friends = friends });
        }

        private static bool NotLoggedIn(Action<PlayFabError> errorCallback)
        {
            if (current != null)
            {
                return false;
            }
            errorCallback?.Invoke(new PlayFabError("NotAuthenticated: the client is not logged in"));
            return true;
        }
    }
}
