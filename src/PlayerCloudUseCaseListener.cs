using PlayFab.ClientModels;

/// <summary>
/// Results of PlayerCloudUseCase: sync, Facebook connection and the friends list.
/// </summary>
public interface PlayerCloudUseCaseListener
{
    void OnPlayerCloudSyncCompleted(bool success);

    /// <summary>
    /// autoLogin is true when the connection was restored at start rather than asked for by the
    /// player; name is the player's first name.
    /// </summary>
    void OnPlayerCloudConnected(bool autoLogin, string name);

    void OnPlayerCloudConnectionFailure();

    void OnPlayerCloudDisconnect();

    void OnGetFriendsListCompleted(GetFriendsListResult friends);

    void OnGetFriendsListFailure();
}
