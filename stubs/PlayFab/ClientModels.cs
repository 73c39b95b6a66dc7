// Stand-in for the PlayFab client SDK's models: the requests, results and records the game's
// cloud calls exchange with PlayFabClientAPI.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class LoginWithFacebookRequest
    {
        public bool? CreateAccount;
        public string AccessToken;
    }

    /// <summary>
    /// Empty here; the real result carries fields such as PlayFabId and SessionTicket.
    /// </summary>
    public class LoginResult
    {
    }

    public class UserDataRecord
    {
        public string Value;
    }

    public class GetUserDataRequest
    {
        public List<string> Keys;
    }

    public class GetUserDataResult
    {
        public Dictionary<string, UserDataRecord> Data;
    }

    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
    }

    public class UpdateUserDataResult
    {
    }

    public class StatisticValue
    {
        public string StatisticName;
        public int Value;
    }

    public class GetPlayerStatisticsRequest
    {
    }

    public class GetPlayerStatisticsResult
    {
        public List<StatisticValue> Statistics;
    }

    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
    }

    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics;
    }

    public class UpdatePlayerStatisticsResult
    {
    }

    public class PlayerProfileViewConstraints
    {
        public bool ShowStatistics;
    }

    public class GetFriendsListRequest
    {
        public PlayerProfileViewConstraints ProfileConstraints;
    }

    public class GetFriendsListResult
    {
        public List<FriendInfo> Friends;
    }

    public class UserFacebookInfo
    {
        public string FullName;
        public string FacebookId;
    }

    public class StatisticModel
    {
        public string Name;
        public int Value;
    }

    public class PlayerProfileModel
    {
        public List<StatisticModel> Statistics;
    }

    public class FriendInfo
    {
        public string FriendPlayFabId;
        public UserFacebookInfo FacebookInfo;
        public PlayerProfileModel Profile;
    }
}
