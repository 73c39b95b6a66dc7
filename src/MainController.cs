/*
 * Runs the main menu screen as the view half of an MVP pair. It implements MainView, so
 * MainPresenter pushes counters, gift-box states, dialogs and scene changes into it. Its Action
 * methods play a click sound and forward user input to the presenter. Every scene change first
 * fades the screen out through FadeController and loads the next scene only in the fade-out
 * callback. The two gift boxes share one gift dialog and one saved sibling index, and the
 * isDayGiftDialogShowed and isVideoGiftDialogShowed flags record which box opened it.
 */
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The presenter field used by the Action methods comes from MvpMonoBehaviour, and MonoBehaviour()
/// below hands this component back to that base.
/// </summary>
public class MainController : MvpMonoBehaviour<MainPresenter, MainView>, MainView
{
    public GameObject fadeControllerGameObject;
    [Space(10)]
    private FadeController fadeController;

    public GameObject goMainMusic;
    public MainAudioController audioController;
    public UIFXController uifxController;

    public GameObject goBombLabel;
    public GameObject goSlowPowerLabel;
    public GameObject goComboPowerLabel;

    public GameObject goLifeLabel;
    public GameObject goCoinsLabel;

    public Text scoreText;
    public Text bestLevelText;

    public GameObject goDayGiftBoxButton;
    public GameObject goDayGiftTime;

    public GameObject goVideoGiftBoxButton;
    public GameObject goVideoGiftTime;

    public GameObject goGiftDialog;
    public GameObject goGiftPanel;
    public GameObject goGiftBombImage;
    public GameObject goGiftSlowPowerImage;
    public GameObject goGiftComboPowerImage;
    public GameObject goGiftCoinsImage;
    public GameObject goSaleTag;
    /// <summary>
    /// Stays true from showDayGifts until ActionCloseDayGiftDialog. While it is set,
    /// setDayGiftBoxAvailable and setDayGiftBoxUnavailable do nothing, so the presenter's per-frame
    /// updates cannot change the timer or animation under an open dialog.
    /// </summary>
    private bool isDayGiftDialogShowed;
    private bool isVideoGiftDialogShowed;
    /// <summary>
    /// Holds the sibling index a box had before it was raised to SIBLING_INDEX_TOP. One field
    /// serves both boxes: showDayGifts or showVideoGifts writes it, and the matching close method
    /// reads it back.
    /// </summary>
    private int boxSiblingIndex;
    private Text dayGiftTimeLabel;
    private Text videoGiftTimeLabel;
    private Text giftBombLabel;
    private Text giftSlowPowerLabel;
    private Text giftComboPowerLabel;
    /// <summary>
    /// A high sibling index. Raising a box moves it toward the end of its parent's children, and
    /// later UI siblings draw over earlier ones, so the box shows above the gift dialog.
    /// </summary>
    private const int SIBLING_INDEX_TOP = 100;
    public JellyAnimation videoGiftAnimation;
    public JellyAnimation dayGiftAnimatiom;

    public SettingsController settingsController;

    public GameObject playButton;
    public GameObject resumeButton;
    public Text resumeButtonText;

    [Space(10)]
    public GameObject loading;

    [Space(10)]
    public PlayAlertDialog playAlertDialog;
    public FBConnectConfirmDialog fbConnectConfirmDialog;
    public FBConnectSuccessDialog fbConnectSuccessDialog;
    public FBLogoutConfirmDialog fbLogoutConfirmDialog;
    public FBFriendsDialog fbFriendsDialog;

    public override void Awake()
    {
        base.Awake();

        // Cached once here. fadeIn and every scene-changing action depend on it, so
        // fadeControllerGameObject must carry a FadeController.
        fadeController = fadeControllerGameObject.GetComponent<FadeController>();

        // Day Gift Label
        dayGiftTimeLabel = goDayGiftTime.transform.Find("Label").GetComponent<Text>();

        // Video Gift Label
        videoGiftTimeLabel = goVideoGiftTime.transform.Find("Label").GetComponent<Text>();

        // Applies the saved music preference at load by volume alone. A MainMusic-tagged object
        // with an AudioSource must exist in the scene, otherwise the chained GetComponent call
        // throws.
        if (ApplicationRepository.IsMusicEnabled())
        {
            GameObject.FindGameObjectWithTag("MainMusic").GetComponent<AudioSource>().volume = 1f;
        }
        else
        {
            GameObject.FindGameObjectWithTag("MainMusic").GetComponent<AudioSource>().volume = 0f;
        }
    }

    public override void Update()
    {
        base.Update();
        // Unity reports the Android back button as KeyCode.Escape, so pressing back on the main
        // menu quits the application.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void fadeIn()
    {
        fadeController.In();
    }

    public override MonoBehaviour MonoBehaviour()
    {
        return this;
    }

    #region GUI Elements refresh

    /// <summary>
    /// Called by the presenter at start, after a gift and after a cloud sync. Each Text is fetched
    /// with GetComponent on every call rather than cached.
    /// </summary>
    public void updatePowerUps(int bomb, int slowPower, int comboPower)
    {
        goBombLabel.GetComponent<Text>().text = bomb.ToString();
        goSlowPowerLabel.GetComponent<Text>().text = slowPower.ToString();
        goComboPowerLabel.GetComponent<Text>().text = comboPower.ToString();
    }

    public void updateUserData(int life, int coins)
    {
        goLifeLabel.GetComponent<Text>().text = life.ToString();
        goCoinsLabel.GetComponent<Text>().text = coins.ToString();
    }

    public void updateCoins(int coins)
    {
        goCoinsLabel.GetComponent<Text>().text = coins.ToString();
    }

    public void UpdateScore(int score, int bestLevel)
    {
        scoreText.text = score.ToString();
        bestLevelText.text = bestLevel.ToString();
    }

    #endregion
    
    #region UPDATES SCORE & SAVED GAME

    public void UpdateBestScore(int score)
    {
        scoreText.text = score.ToString();
    }

    public void UpdateBestLevel(int level)
    {
        bestLevelText.text = level.ToString();
    }

    /// <summary>
    /// level is the value the presenter passes, which is the saved stage plus one. The play button
    /// moves 156 units up (y -1572 here against -1728 in HideResumeGame), so both positions must be
    /// kept in step with the layout.
    /// </summary>
    public void ShowResumeGame(int level)
    {
        resumeButton.SetActive(true);
        resumeButtonText.text = LocalizzationController.Instance.Get("main_resume_button_text", level);
        playButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(305f, -1572f);
    }

    public void HideResumeGame()
    {
        resumeButton.SetActive(false);
        playButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(305f, -1728f);
    }

    public void ShowPlayAlertDialog()
    {
        playAlertDialog.ShowDialog();
    }

    #endregion

    #region GUI Elements - FACEBOOK

    public void CloseSettingsPanel()
    {
        settingsController.ClosePanel();
    }

    public void ShowFBConnectConfirmDialog()
    {
        fbConnectConfirmDialog.ShowDialog();
    }

    public void CloseFBConnectConfirmDialog()
    {
        fbConnectConfirmDialog.HideDialog(true);
    }

    public void ShowFBLogoutConfirmDialog()
    {
        fbLogoutConfirmDialog.ShowDialog();
    }

    public void CloseFBLogoutConfirmDialog()
    {
        fbLogoutConfirmDialog.HideDialog(true);
    }

    public void ShowFBConnectSuccess(string name)
    {
        fbConnectSuccessDialog.ShowDialog(name);
    }

    public void CloseFBConnectSuccess()
    {
        fbConnectSuccessDialog.HideDialog(true);
    }

    public void ShowFriendsDialog()
    {
        fbFriendsDialog.ShowDialog();
    }

    public void ShowFriendsDialog(List<FriendInfo> friends)
    {
        fbFriendsDialog.ShowDialog(friends);
    }

    #endregion
    
    #region GUI Elements - LOADING

    public void ShowLoading()
    {
        loading.SetActive(true);
    }

    public void HideLoading()
    {
        loading.SetActive(false);
    }

    #endregion
    
    #region GUI Elements - RewardedVideo - Gift Box

    /// <summary>
    /// The animation stops at once, although nothing is granted yet. The video gift dialog only
    /// opens later, after the rewarded ad reports completion to the presenter.
    /// </summary>
    public void ActionOpenVideoGiftBox()
    {
        uifxController.ButtonClick();

        // Call Presenter for open video gift
        presenter.OpenVideoGiftBox();

        // Stop video gift animation
        videoGiftAnimation.StopAnimation();
    }

    /// <summary>
    /// Private, and reached only through ActionCloseGiftDialog. It undoes showVideoGifts: the timer
    /// comes back, the flag is cleared so availability updates apply again, the dialog hides, the
    /// box returns to its saved sibling index and the Close trigger plays.
    /// </summary>
    private void ActionCloseVideoGiftDialog()
    {
        // Active video gift time
        goVideoGiftTime.SetActive(true);

        // Change flag
        isVideoGiftDialogShowed = false;

        // Hide Gift Dialog
        goGiftDialog.SetActive(false);

        // Return Gift Box to Bottom
        goVideoGiftBoxButton.transform.SetSiblingIndex(boxSiblingIndex);

        // Play animation to close and reset
        goVideoGiftBoxButton.GetComponent<Animator>().SetTrigger("Close");
    }

    /// <summary>
    /// The presenter calls this every frame while the wait is positive. When the timer object is
    /// hidden, because the box is available or the dialog is open, the text is left as it is.
    /// </summary>
    public void updateVideoGiftBoxTime(string time)
    {
        if (goVideoGiftTime.activeSelf)
        {
            videoGiftTimeLabel.text = time;
        }
    }

    /// <summary>
    /// The presenter calls this only when availability changes. An open video gift dialog blocks
    /// it, so the timer stays hidden until the dialog closes.
    /// </summary>
    public void setVideoGiftBoxAvailable()
    {
        if (!isVideoGiftDialogShowed)
        {
            goVideoGiftTime.SetActive(false);

            videoGiftAnimation.StartAnimation();
        }
    }

    public void setVideoGiftBoxUnavailable()
    {
        if (!isVideoGiftDialogShowed)
        {
            goVideoGiftTime.SetActive(true);

            videoGiftAnimation.StopAnimation();
        }
    }

    /// <summary>
    /// The flag blocks the presenter's availability calls until the dialog is closed. The current
    /// sibling index must be read before the box is raised, because ActionCloseVideoGiftDialog
    /// restores exactly that value.
    /// </summary>
    public void showVideoGifts(Gift gift)
    {
        // Change flag
        isVideoGiftDialogShowed = true;

        // Put gift image into panel
        GiftDialogSetGift(gift);

        // Show dialog
        goGiftDialog.SetActive(true);
        goVideoGiftTime.SetActive(false);

        // Moving Box to Top
        boxSiblingIndex = goVideoGiftBoxButton.transform.GetSiblingIndex();
        Debug.Log("Sibling index: " + boxSiblingIndex);
        goVideoGiftBoxButton.transform.SetSiblingIndex(SIBLING_INDEX_TOP);

        // Show gift image
        Debug.Log("Video Gift: " + gift.getTypeName() + " = " + gift.count);

        // Play animation to open box
        goVideoGiftBoxButton.GetComponent<Animator>().SetTrigger("Open");

        // Play open
        audioController.OpenBox();
    }

    /// <summary>
    /// Only hides the shared gift dialog; no flag, timer or animation is touched.
    /// </summary>
    public void showVideoGiftNotAvailable()
    {
        goGiftDialog.SetActive(false);
    }

    #endregion

    #region GUI Elements - Gift Box

    /// <summary>
    /// Same flow as ActionOpenVideoGiftBox, except that the presenter grants the day gift and calls
    /// showDayGifts right away when the wait has ended.
    /// </summary>
    public void ActionOpenDayGiftBox()
    {
        uifxController.ButtonClick();

        // Call Presenter for open day gift
        presenter.OpenDayGiftBox();

        // Stop day gift animation
        dayGiftAnimatiom.StopAnimation();
    }

    private void ActionCloseDayGiftDialog()
    {
        // Active day gift time
        goDayGiftTime.SetActive(true);

        // Change flag
        isDayGiftDialogShowed = false;

        // Hide Gift Dialog
        goGiftDialog.SetActive(false);

        // Return Gift Box to Bottom
        goDayGiftBoxButton.transform.SetSiblingIndex(boxSiblingIndex);

        // Play animation to close and reset
        goDayGiftBoxButton.GetComponent<Animator>().SetTrigger("Close");
    }

    public void updateDayGiftBoxTime(string time)
    {
        if (goDayGiftTime.activeSelf)
        {
            dayGiftTimeLabel.text = time;
        }
    }

    /// <summary>
    /// Passes 0.9f to StartAnimation, while the video box uses the call without arguments.
    /// </summary>
    public void setDayGiftBoxAvailable()
    {
        if (!isDayGiftDialogShowed)
        {
            goDayGiftTime.SetActive(false);

            dayGiftAnimatiom.StartAnimation(0.9f);
        }
    }

    public void setDayGiftBoxUnavailable()
    {
        if (!isDayGiftDialogShowed)
        {
            goDayGiftTime.SetActive(true);

            dayGiftAnimatiom.StopAnimation();
        }
    }

    /// <summary>
    /// Mirrors showVideoGifts for the day box. It writes the same boxSiblingIndex field, and that
    /// is the value ActionCloseDayGiftDialog later restores.
    /// </summary>
    public void showDayGifts(Gift gift)
    {
        // Change flag
        isDayGiftDialogShowed = true;

        // Put gift image into panel
        GiftDialogSetGift(gift);

        // Show dialog
        goGiftDialog.SetActive(true);
        goDayGiftTime.SetActive(false);

        // Moving Box to Top
        boxSiblingIndex = goDayGiftBoxButton.transform.GetSiblingIndex();
        Debug.Log("Sibling index: " + boxSiblingIndex);

        goDayGiftBoxButton.transform.SetSiblingIndex(SIBLING_INDEX_TOP);

        // Show gift image
        Debug.Log("Day Gift: " + gift.getTypeName() + " = " + gift.count);

        // Play animation to open box
        goDayGiftBoxButton.GetComponent<Animator>().SetTrigger("Open");

        // Play open
        audioController.OpenBox();
    }

    public void showDayGiftNotAvailable()
    {
        isVideoGiftDialogShowed = false;
    }

    /// <summary>
    /// The presenter hides the tag in Start and turns it on once a product reports a sale.
    /// </summary>
    public void haveSale(bool haveSale)
    {
        goSaleTag.SetActive(haveSale);
    }

    #endregion

    #region GUI Elements - Gift Dialog

    /// <summary>
    /// Closes whichever box opened the dialog, checking the day flag first. If neither flag is set,
    /// only the click sound plays.
    /// </summary>
    public void ActionCloseGiftDialog()
    {
        uifxController.ButtonClick();

        if (isDayGiftDialogShowed)
        {
            ActionCloseDayGiftDialog();
        }
        else if (isVideoGiftDialogShowed)
        {
            ActionCloseVideoGiftDialog();
        }
    }

    /// <summary>
    /// Writes the count into the label child of the matching image and activates only that image,
    /// so one reward picture shows at a time. Example: a Coins gift with count 50 sets
    /// GiftCoinsLabel to "50" and hides the bomb, slow and combo images. A type outside the four
    /// cases changes nothing.
    /// </summary>
    private void GiftDialogSetGift(Gift gift)
    {
        switch (gift.type)
        {
            case Gift.GiftType.Bomb:
                goGiftBombImage.transform.Find("GiftBombLabel").GetComponent<Text>().text = gift.count.ToString();
                goGiftBombImage.SetActive(true);
                goGiftSlowPowerImage.SetActive(false);
                goGiftComboPowerImage.SetActive(false);
                goGiftCoinsImage.SetActive(false);
                break;
            
            case Gift.GiftType.SlowPower:
                goGiftSlowPowerImage.transform.Find("GiftSlowPowerLabel").GetComponent<Text>().text = gift.count.ToString();
                goGiftBombImage.SetActive(false);
                goGiftSlowPowerImage.SetActive(true);
                goGiftComboPowerImage.SetActive(false);
                goGiftCoinsImage.SetActive(false);
                break;
            
            case Gift.GiftType.ComboPower:
                goGiftComboPowerImage.transform.Find("GiftComboPowerLabel").GetComponent<Text>().text = gift.count.ToString();
                goGiftBombImage.SetActive(false);
                goGiftSlowPowerImage.SetActive(false);
                goGiftComboPowerImage.SetActive(true);
                goGiftCoinsImage.SetActive(false);
                break;
            
            case Gift.GiftType.Coins:
                goGiftCoinsImage.transform.Find("GiftCoinsLabel").GetComponent<Text>().text = gift.count.ToString();
                goGiftBombImage.SetActive(false);
                goGiftSlowPowerImage.SetActive(false);
                goGiftComboPowerImage.SetActive(false);
                goGiftCoinsImage.SetActive(true);
                break;
        }
    }

    #endregion

    #region GUI Elements - Shop

    /// <summary>
    /// Records the event first, then starts the fade. StoreScene.Run is invoked only from the
    /// callback, once the fade-out completes.
    /// </summary>
    public void ActionOpenShop()
    {
        uifxController.ButtonClick();
        TrackingRepository.Instance.OpenShop();

        fadeController.SetOnFadeOutCompleteAction(delegate(FadeController obj)
        {
            StoreScene.Run();
        }).Out();
    }

    /// <summary>
    /// Same fade-then-load pattern as ActionOpenShop, without tracking, opening the store at its
    /// life panel.
    /// </summary>
    public void ActionOpenShopLifePanel()
    {
        uifxController.ButtonClick();

        fadeController.SetOnFadeOutCompleteAction(delegate(FadeController obj)
        {
            StoreScene.RunAtLifePanel();
        }).Out();
    }

    /// <summary>
    /// Same as ActionOpenShopLifePanel, but the store opens at its coins panel.
    /// </summary>
    public void ActionOpenShopCoinsPanel()
    {
        uifxController.ButtonClick();

        fadeController.SetOnFadeOutCompleteAction(delegate(FadeController obj)
        {
            StoreScene.RunAtCoinsPanel();
        }).Out();
    }

    #endregion

    #region GUI Elements - Cast

    /// <summary>
    /// Tracks the event, then loads the cast scene after the fade-out completes.
    /// </summary>
    public void ActionOpenCast()
    {
        uifxController.ButtonClick();
        TrackingRepository.Instance.OpenCast();

        fadeController.SetOnFadeOutCompleteAction(delegate(FadeController obj)
        {
            CastSceneController.Run();
        }).Out();
    }

    #endregion

    #region GUI Elements - Game

    /// <summary>
    /// The presenter decides what happens. With a saved game it shows the play alert dialog;
    /// otherwise it calls StartGame back on this view.
    /// </summary>
    public void ActionPlay()
    {
        uifxController.ButtonClick();

        presenter.StartGame();
    }

    /// <summary>
    /// Goes through the presenter path that skips the saved-game check and starts a new game
    /// directly.
    /// </summary>
    public void ActionPlayAndClearResumedGame()
    {
        uifxController.ButtonClick();

        presenter.StartGameAndClearReumedGame();
    }

    public void ActionResume()
    {
        uifxController.ButtonClick();

        presenter.ResumeGame();
    }

    #endregion
    
    #region GUI Elements - Share

    /// <summary>
    /// The title and message come from localization keys. ShareUtils receives them together with
    /// ShareRepository.PlayNowUrl.
    /// </summary>
    public void ActionShareGame()
    {
        uifxController.ButtonClick();
        var shareTitle = LocalizzationController.Instance.Get("play_now_share_title");
        var shareMessage = LocalizzationController.Instance.Get("play_now_share_message");
        ShareUtils.ShareLink(shareTitle, shareMessage, ShareRepository.PlayNowUrl);
    }

    #endregion

    #region GUI Elements - Leaderboards
    
    public void ActionShowLeaderboards()
    {
        presenter.ShowLeaderboards();
    }

    #endregion

    #region GUI Elements - Settings - Options

    /// <summary>
    /// Flips the saved sound setting. The AudioCenter mute state, the settings button look and the
    /// stored preference change together, so they stay consistent.
    /// </summary>
    public void ToggleAudioAction()
    {
        if (ApplicationRepository.IsAudioEnabled())
        {
            AudioCenter.Mute();
            settingsController.DisableAudioButton();
            ApplicationRepository.SetAudioEnabled(false);
        }
        else
        {
            AudioCenter.Unmute();
            settingsController.EnableAudioButton();
            ApplicationRepository.SetAudioEnabled(true);
        }
    }

    /// <summary>
    /// Switches music by setting the tagged AudioSource volume to 0 or 1 instead of stopping it,
    /// the same way Awake applies the preference at load.
    /// </summary>
    public void ToggleMusicAction()
    {
        if (ApplicationRepository.IsMusicEnabled())
        {
            GameObject.FindGameObjectWithTag("MainMusic").GetComponent<AudioSource>().volume = 0f;
            settingsController.DisableMusicButton();
            ApplicationRepository.SetMusicEnabled(false);
        }
        else
        {
            GameObject.FindGameObjectWithTag("MainMusic").GetComponent<AudioSource>().volume = 1f;
            settingsController.EnableMusicButton();
            ApplicationRepository.SetMusicEnabled(true);
        }
    }
    
    #endregion

    #region GUI Elements - Settings - Tutorial

    /// <summary>
    /// Tracks the event, then opens the tutorial in its settings mode after the fade-out completes.
    /// </summary>
    public void ActionShowTutorialFromSettings()
    {
        uifxController.ButtonClick();
        TrackingRepository.Instance.OpenTutorial();

        fadeController.SetOnFadeOutCompleteAction(delegate(FadeController obj)
        {
            TutorialScene.RunFromSettings();
        }).Out();
    }

    #endregion

    #region GUI Elements - Settings - MoreGames

    /// <summary>
    /// Loads the scene by the name MoreGames, so a scene with that name must be in the build
    /// settings.
    /// </summary>
    public void ActionShowMoreGames()
    {
        uifxController.ButtonClick();
        TrackingRepository.Instance.OpenMoreGames();

        fadeController.SetOnFadeOutCompleteAction(delegate(FadeController obj)
        {
            SceneManager.LoadScene("MoreGames");
        }).Out();
    }

    #endregion

    #region GUI Elements - Facebook

    public void ActionFacebookBox()
    {
        presenter.FacebookBoxAction();
    }

    /// <summary>
    /// Hides the confirm dialog with animation, then asks the presenter to log in.
    /// </summary>
    public void ActionFacebookConnect()
    {
        fbConnectConfirmDialog.HideDialog(true);
        presenter.FacebookConnect();
    }

    /// <summary>
    /// Closes the settings panel first. The logout itself runs only when ActionFacebookLogout is
    /// called.
    /// </summary>
    public void ActionConfirmFacebookLogout()
    {
        // Close settings panel
        CloseSettingsPanel();

        // Confirm facebook logout
        fbLogoutConfirmDialog.ShowDialog();
    }

    public void ActionFacebookLogout()
    {
        presenter.FacebookLogout();
    }

    #endregion

    #region Start Game Act

    /// <summary>
    /// The music fades only when it is enabled. After the screen fade-out, the music object is
    /// destroyed and the first game goes through the tutorial: TUTORIAL_ALREADY_SHOWN (default 0)
    /// is set to 1 before TutorialScene.RunFirstGame, so later starts go straight to
    /// GameScene.Run(true).
    /// </summary>
    public void StartGame()
    {
        if (ApplicationRepository.IsMusicEnabled())
        {
            GameObject.FindGameObjectWithTag("MainMusic").GetComponent<AudioFade>().FadeOut();
        }

        fadeController.SetOnFadeOutCompleteAction(delegate(FadeController obj)
        {
            DestroyMainMusic();

            if (PlayerPrefs.GetInt("TUTORIAL_ALREADY_SHOWN", 0) == 0)
            {
                // Set Tutorial Already Shown
                PlayerPrefs.SetInt("TUTORIAL_ALREADY_SHOWN", 1);

                // Open Tutorial and Game
                TutorialScene.RunFirstGame();
            }
            else
            {
                Debug.Log("Open Levels Scene");
                GameScene.Run(true);
            }
        }).Out();
    }

    /// <summary>
    /// Works like StartGame but has no tutorial check. GameScene.Run(false) is the resume path,
    /// against Run(true) for a new game.
    /// </summary>
    public void ResumeGame()
    {
        if (ApplicationRepository.IsMusicEnabled())
        {
            GameObject.FindGameObjectWithTag("MainMusic").GetComponent<AudioFade>().FadeOut();
        }

        fadeController.SetOnFadeOutCompleteAction(delegate(FadeController obj)
        {
            DestroyMainMusic();

            Debug.Log("Open Levels Scene");
            GameScene.Run(false);
        }).Out();
    }

    /// <summary>
    /// Removes the tagged menu music object. It is called only from the fade-out callbacks in
    /// StartGame and ResumeGame, just before the game scene loads.
    /// </summary>
    private void DestroyMainMusic()
    {
        // Destroy main music
        GameObject music = GameObject.FindGameObjectWithTag("MainMusic");
        Destroy(music);
    }

    #endregion
}
