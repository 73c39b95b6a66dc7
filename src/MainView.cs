/*
 * Declares what the main menu must show: power-ups, lives, coins, scores, the resume entry, the
 * Facebook connect and logout dialogs, friends, loading, and the day and video gift boxes with
 * their times and gifts. PlayFab's client models supply the FriendInfo entries.
 */
using System.Collections.Generic;
using PlayFab.ClientModels;

/// <summary>
/// What MainPresenter asks of the main menu; MainController implements it.
/// </summary>
public interface MainView
{
    void fadeIn();

    void updatePowerUps(int bomb, int slowPower, int comboPower);

    void updateUserData(int life, int coins);

    void updateCoins(int coins);

    void UpdateScore(int score, int bestLevel);

    void UpdateBestScore(int score);

    void UpdateBestLevel(int level);

    void ShowResumeGame(int level);

    void HideResumeGame();

    void ShowPlayAlertDialog();

    void StartGame();

    void ResumeGame();

    void ShowFBConnectConfirmDialog();

    void CloseFBConnectConfirmDialog();

    void CloseFBLogoutConfirmDialog();

    void ShowFBConnectSuccess(string name);

    void ShowFriendsDialog();

    /// <summary>
    /// The overload that also takes the friends to list.
    /// </summary>
    void ShowFriendsDialog(List<FriendInfo> friends);

    void ShowLoading();

    void HideLoading();

    void setDayGiftBoxAvailable();

    void setDayGiftBoxUnavailable();

    /// <summary>
    /// The time arrives as ready-made text, as in updateVideoGiftBoxTime.
    /// </summary>
    void updateDayGiftBoxTime(string time);

    void showDayGifts(Gift gift);

    void showDayGiftNotAvailable();

    void setVideoGiftBoxAvailable();

    void setVideoGiftBoxUnavailable();

    void updateVideoGiftBoxTime(string time);

    void showVideoGifts(Gift gift);

    void showVideoGiftNotAvailable();

    void haveSale(bool haveSale);
}
