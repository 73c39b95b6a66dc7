/*
 * Drives the main menu. Start seeds the view with player counters and gift-box states from
 * PlayerRepository and GiftRepository, sets up AdMob, in-app purchases and the player cloud, and
 * shows or hides the resume button. Update runs every frame: it polls AdMob's rewarded-video flags
 * under their lock and recomputes both gift countdowns, calling the view's availability methods
 * only when a box changes state. Button requests arrive from MainController as public methods, and
 * purchase and cloud results come back through the two listener interfaces.
 */
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainPresenter : MvpPresenter<MainView>, InAppPurchaseListener, PlayerCloudUseCaseListener
{
    private InAppPurchaseUseCase inAppUseCase;

    private PlayerRepository playerRepository = new PlayerRepository();
    private GiftRepository giftRepository = new GiftRepository();
    private InAppPurchaseRepository inAppRepo = new InAppPurchaseRepository();

    private float lastDayGiftTime;
    private float lastVideoGiftTime;
    private DateTime currentDate;
    private TimeSpan dayGiftTimeSpan;
    private TimeSpan videoGiftTimeSpan;
    /// <summary>
    /// The last availability pushed to the view. Update compares against it so the view's
    /// availability methods run only on a change, not every frame.
    /// </summary>
    private bool dayGiftBoxAvailable = false;
    private bool videoGiftBoxAvailable = false;

    private PlayerCloudUseCase playerCloudUseCase;
    /// <summary>
    /// Stays null until the first friends-list fetch succeeds. After that, FacebookBoxAction reuses
    /// it instead of fetching again.
    /// </summary>
    private List<FriendInfo> friends;

    #region Start, Update, OnDestroy

    public override void Awake()
    {
        base.Awake();
        // Created in Awake with this presenter as listener, so it exists before Start calls Init.
        playerCloudUseCase = new PlayerCloudUseCase(this);
    }

    public override void Start()
    {
        base.Start();

        // Init AdMob
        AdMobUseCase.Init();
        AdMobUseCase.RequestBanner();
        AdMobUseCase.RequestVideoReward();

        // Starts the scene's fade-in before any counters are filled in.
        getView().fadeIn();

        // Force refresh GUI Elements
        getView().updatePowerUps(playerRepository.GetNumBomb(), playerRepository.GetNumSlowPower(), playerRepository.GetNumComboPower());
        getView().updateUserData(playerRepository.GetLife(), playerRepository.GetCoins());
        getView().UpdateScore(playerRepository.GetScore(), playerRepository.GetBestLevel());

        // Check if day or video gift available
        currentDate = DateTime.Now;
        // A positive span means the next gift time is still in the future. Zero or negative means
        // the gift can be taken now.
        dayGiftTimeSpan = giftRepository.GetNextDayGiftTime().Subtract(currentDate);
        videoGiftTimeSpan = giftRepository.GetNextVideoGiftTime().Subtract(currentDate);

        // DayGift
        if (dayGiftTimeSpan.TotalSeconds > 0)
        {
            // Block day gift
            getView().setDayGiftBoxUnavailable();
            dayGiftBoxAvailable = false;
        }
        else
        {
            // Allow day gift
            getView().setDayGiftBoxAvailable();
            dayGiftBoxAvailable = true;
        }

        // VideoGift
        if (videoGiftTimeSpan.TotalSeconds > 0)
        {
            // Block video gift
            getView().setVideoGiftBoxUnavailable();
            videoGiftBoxAvailable = false;
        }
        else
        {
            // Allow video gift
            getView().setVideoGiftBoxAvailable();
            videoGiftBoxAvailable = true;
        }

        // Hide Sale tag
        getView().haveSale(false);

        // Init IAP
        inAppUseCase = new InAppPurchaseUseCase(inAppRepo.Products, this);

        // Resume Game
        if (GameUseCase.HaveSavedGame())
        {
            // Show Resume Button
            getView().ShowResumeGame(GameUseCase.GetSavedStage() + 1);
        }
        else
        {
            // Hide Resume Button
            getView().HideResumeGame();
        }

        // Init player cloud
        playerCloudUseCase.Init();
    }

    public override void Update()
    {
        base.Update();
        // Check reward
        lock (AdMobUseCase.ThreadLock)
        {
            // The flags are shared under AdMobUseCase.ThreadLock. Clearing the flag before
            // ShowVideoGift makes one completed video grant exactly one gift.
            if (AdMobUseCase.VideoRewardCompleted)
            {
                AdMobUseCase.VideoRewardCompleted = false;
                ShowVideoGift();
            }

            // A cancelled video is only acknowledged: no gift is given and the box stays
            // available.
            if (AdMobUseCase.VideoRewardCancelled)
            {
                AdMobUseCase.VideoRewardCancelled = false;
            }
        }
        
        // Calculate day gift time
        currentDate = DateTime.Now;
        // Recomputed every frame from DateTime.Now, so the countdown text and the availability
        // switch follow the clock without a separate timer.
        dayGiftTimeSpan = giftRepository.GetNextDayGiftTime().Subtract(currentDate);
        videoGiftTimeSpan = giftRepository.GetNextVideoGiftTime().Subtract(currentDate);

        // DayGift
        if (dayGiftTimeSpan.TotalSeconds > 0)
        {
            // Hours, Minutes and Seconds are TimeSpan components, so whole days are dropped. For
            // example, a wait of 1 day 2 h 3 min 4 s shows as 02:03:04, and D2 pads single digits.
            if (dayGiftBoxAvailable)
            {
                // Allow to change available state only in first time
                getView().setDayGiftBoxUnavailable();
                dayGiftBoxAvailable = false;
            }

            // Update time
            getView().updateDayGiftBoxTime(String.Format("{0:D2}:{1:D2}:{2:D2}", dayGiftTimeSpan.Hours, dayGiftTimeSpan.Minutes, dayGiftTimeSpan.Seconds));
        }
        else
        {
            if (!dayGiftBoxAvailable)
            {
                // Allow to change available state only in first time
                getView().setDayGiftBoxAvailable();
                dayGiftBoxAvailable = true;
            }
        }

        // VideoGift
        if (videoGiftTimeSpan.TotalSeconds > 0)
        {
            // Same transition rule as the day gift, applied to the video box.
            if (videoGiftBoxAvailable)
            {
                // Allow to change available state only in first time
                getView().setVideoGiftBoxUnavailable();
                videoGiftBoxAvailable = false;
            }

            // Update time
            getView().updateVideoGiftBoxTime(String.Format("{0:D2}:{1:D2}:{2:D2}", videoGiftTimeSpan.Hours, videoGiftTimeSpan.Minutes, videoGiftTimeSpan.Seconds));
        }
        else
        {
            if (!videoGiftBoxAvailable)
            {
                // Allow to change available state only in first time
                getView().setVideoGiftBoxAvailable();
                videoGiftBoxAvailable = true;
            }
        }
    }

    public override void OnDestroy()
    {
        AdMobUseCase.DestroyBanner();
    }

    #endregion

    #region FACEBOOK

    public void FacebookBoxAction()
    {
        // Logged-out players get the connect confirmation instead of the friends list.
        if (playerRepository.IsFacebookLogged())
        {
            // The friends list is fetched once and kept for the rest of the scene; the loading
            // view stays up until OnGetFriendsListCompleted or OnGetFriendsListFailure hides it.
            if (friends != null)
            {
                getView().ShowFriendsDialog();
                getView().HideLoading();
            }
            else
            {
                getView().ShowLoading();
                playerCloudUseCase.GetFriendsList();
            }
        }
        else
        {
            getView().ShowFBConnectConfirmDialog();
        }
    }

    /// <summary>
    /// Login results come back later through OnPlayerCloudConnected or
    /// OnPlayerCloudConnectionFailure.
    /// </summary>
    public void FacebookConnect()
    {
        // Close confirm dialog
        getView().CloseFBConnectConfirmDialog();

        // Connect to facebook
        playerCloudUseCase.FacebookLogin();
    }

    public void FacebookLogout()
    {
        getView().CloseFBLogoutConfirmDialog();

        playerCloudUseCase.FacebookLogout();
    }

    #endregion

    #region GIFT BOX

    public void OpenDayGiftBox()
    {
        // Get next day gift time
        currentDate = DateTime.Now;
        // Recomputed from the current time instead of reusing Update's value, so a tap right at
        // the boundary is judged on the current time.
        dayGiftTimeSpan = giftRepository.GetNextDayGiftTime().Subtract(currentDate);

        // If available, add gift and reset timer
        if (dayGiftTimeSpan.TotalSeconds <= 0)
        {
            // Get Big Gift
            Gift bigGift = giftRepository.GetGiftBig();
            
            // Add gift to player repository
            AddGift(bigGift);

            // Reset server date
            giftRepository.ResetNextDayGiftTime();

            // Gift Bundle
            TrackingRepository.Instance.DayGift();

            // Refresh icons
            if (bigGift.type == Gift.GiftType.Coins)
            {
                // Refreshes only the counter the gift changed: coins for a Coins gift, all three
                // power-ups otherwise.
                getView().updateCoins(playerRepository.GetCoins());
            }
            else
            {
                getView().updatePowerUps(playerRepository.GetNumBomb(), playerRepository.GetNumSlowPower(), playerRepository.GetNumComboPower());
            }

            // Open dialog gift
            getView().showDayGifts(bigGift);
        }
        else
        {
            // Time to wait for next day gift
            getView().showDayGiftNotAvailable();
        }
    }

    /// <summary>
    /// Grants nothing itself. It only shows the rewarded video when one is loaded, and the medium
    /// gift follows from Update once AdMob reports completion. If the wait has ended but no video
    /// is loaded, nothing further happens.
    /// </summary>
    public void OpenVideoGiftBox()
    {
        // Get next video gift time
        currentDate = DateTime.Now;
        videoGiftTimeSpan = giftRepository.GetNextVideoGiftTime().Subtract(currentDate);

        // If available, play ads and add gift and reset video timer
        if (videoGiftTimeSpan.TotalSeconds <= 0)
        {
            if (AdMobUseCase.VideoRewardIsLoaded())
            {
                AdMobUseCase.ShowVideoReward();
            }
        }
        else
        {
            // Time to wait for next video gift
            getView().showVideoGiftNotAvailable();
        }
        
    }

    /// <summary>
    /// Adds gift.count to the matching counter. A type outside the four cases adds nothing.
    /// </summary>
    private void AddGift(Gift gift)
    {
        switch (gift.type)
        {
            case Gift.GiftType.Bomb:
                playerRepository.AddBomb(gift.count);
                break;

            case Gift.GiftType.ComboPower:
                playerRepository.AddComboPower(gift.count);
                break;

            case Gift.GiftType.SlowPower:
                playerRepository.AddSlowPower(gift.count);
                break;

            case Gift.GiftType.Coins:
                playerRepository.AddCoins(gift.count);
                break;
        }
    }

    /// <summary>
    /// Reached from Update after a completed rewarded video. It follows the same grant sequence as
    /// OpenDayGiftBox, using the medium gift and the video timer, and does no time check of its
    /// own.
    /// </summary>
    public void ShowVideoGift() 
    { 
        // Get Medium Gift
        Gift mediumGift = giftRepository.GetGiftMedium();
        
        // Add gift to player repository
        AddGift(mediumGift);

        // Reset server date
        giftRepository.ResetNextVideoGiftTime();
        
        // Gift Bundle
        TrackingRepository.Instance.VideoGift();

        // Refresh icons
        if (mediumGift.type == Gift.GiftType.Coins)
        {
            getView().updateCoins(playerRepository.GetCoins());
        }
        else
        {
            getView().updatePowerUps(playerRepository.GetNumBomb(), playerRepository.GetNumSlowPower(), playerRepository.GetNumComboPower());
        }

        // Open dialog gift
        getView().showVideoGifts(mediumGift);
    }

    #endregion
    
    #region BANNERS

    private void CloseBannerHome()
    {
        AdMobUseCase.HideBanner();
    }

    #endregion

    #region InApp Purchase

    public void OnInAppPurchaseInizializedSuccess(Dictionary<string, InAppBaseProduct> productsMap)
    {
        // Check for Sale
        bool haveSale = false;
        // Any single product on sale is enough to set the flag.
        foreach (InAppBaseProduct product in productsMap.Values) {
            if (product.IsSale()) {
                haveSale = true;
            }
        }

        // Show Sale tag
        if (haveSale && getView() != null)
        {
            getView().haveSale(true);
        }
    }

    public void OnInAppPurchaseInizializedFailure() { }

    public void OnInAppPurchaseSuccess(InAppBaseProduct product)
    {
        Debug.Log("Purchase success: " + product.ProductId);
    }

    public void OnInAppPurchaseFailed(InAppBaseProduct product)
    {
        Debug.Log("Purchase FAILED!");
    }

    public void OnInAppPurchaseRestored(InAppBaseProduct product)
    {
        Debug.Log("Purchase restored!!");

        // Restoring the full-version product unlocks it and removes the banner; other restored
        // products are only logged.
        if (product.ProductId == InAppPurchaseRepository.PRODUCT_FULL_VERSION_ID)
        {
            ApplicationRepository.SetFullVersion(true);

            // Close Banner Ad
            CloseBannerHome();
        }
    }

    #endregion
    
    #region start, resume game

    public void StartGame()
    {
        // With a saved game the player must choose in the play alert dialog, which leads to
        // StartGameAndClearReumedGame or ResumeGame.
        if (GameUseCase.HaveSavedGame())
        {
            // Show Play Alert Dialog
            getView().ShowPlayAlertDialog();
        }
        else
        {
            // Close Banner Ad
            CloseBannerHome();

            // Open GameScene
            getView().StartGame();
        }
    }

    public void StartGameAndClearReumedGame()
    {
        // Close Banner Ad
        CloseBannerHome();

        // Open GameScene
        getView().StartGame();
    }

    public void ResumeGame()
    {
        // Close Banner Ad
        CloseBannerHome();

        // Open GameScene
        getView().ResumeGame();
    }

    #endregion

    #region LEADERBOARDS

    public void ShowLeaderboards()
    {
        // When not connected, this only starts the connection; the leaderboard does not open in
        // the same call.
        if (playerCloudUseCase.GameSocialIsConnect())
        {
            TrackingRepository.Instance.OpenSocialLeaderboard();
            playerCloudUseCase.ShowGameSocialLeaderboards();
        }
        else
        {
            playerCloudUseCase.GameSocialConnect();
        }
    }

    #endregion

    #region PlayerCloudUseCaseListener

    void PlayerCloudUseCaseListener.OnPlayerCloudSyncCompleted(bool success)
    {
        // Refreshes every counter from the local repository whether or not the sync succeeded.
        if (getView() != null)
        {
            // Update data on GUI
            getView().updatePowerUps(playerRepository.GetNumBomb(), playerRepository.GetNumSlowPower(), playerRepository.GetNumComboPower());
            getView().updateUserData(playerRepository.GetLife(), playerRepository.GetCoins());
            getView().UpdateBestScore(playerRepository.GetScore());    
            getView().UpdateBestLevel(playerRepository.GetBestLevel());
        }
    }

    void PlayerCloudUseCaseListener.OnPlayerCloudConnected(bool autoLogin, string name)
    {
        // Show connect success
        if (!autoLogin)
        {
            getView().ShowFBConnectSuccess(name);
        }
    }

    void PlayerCloudUseCaseListener.OnPlayerCloudConnectionFailure()
    {
        
    }

    void PlayerCloudUseCaseListener.OnPlayerCloudDisconnect()
    {
        
    }

    void PlayerCloudUseCaseListener.OnGetFriendsListCompleted(GetFriendsListResult friends)
    {
        // Caches the list so later taps on the Facebook box skip the fetch. It then shows the list
        // and removes the loading view that FacebookBoxAction put up.
        this.friends = friends.Friends;
        Debug.Log("PlayerCloud - OnGetFriendsListCompleted - found: " + friends.Friends.Count);
        getView().ShowFriendsDialog(friends.Friends);
        getView().HideLoading();
    }

    void PlayerCloudUseCaseListener.OnGetFriendsListFailure()
    {
        getView().HideLoading();
    }
    
    #endregion
}
