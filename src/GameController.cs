/*
 * Acts as the view half of an MVP pair with GamePresenter. It turns screen touches into egg hits
 * or ground hits passed to the presenter, and shows the lives, coins, power-up counts, missions
 * and progress the presenter pushes in. It also opens the mission, resume, game-over and complete
 * dialogs, and its button handlers play a click sound before handing the action to the presenter.
 * Timing is done with coroutines: the game starts and the music plays after fixed waits that
 * follow the countdown, and the resume dialog and game-over sound are delayed too. Scene changes
 * go through fadeController, whose fade-out completion callback runs the next step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MvpMonoBehaviour<GamePresenter, GameView>, GameView
{
    [Header("Egg GameObject")]
    public GameObject mainCamera;
    public GameObject hitGameObject;

    public GameObject frankGameObject;
    public GameObject sammyGameObject;
    public GameObject bobGameObject;
    public GameObject lucyGameObject;
    public GameObject clarkGameObject;
    public GameObject daveGameObject;
    public GameObject valentineGameObject;
    public GameObject willowGameObject;

    [Header("Audio")]
    public AudioSource musicController;
    public AudioFade musicFadeController;

    [Space(10)]
    public AudioSource ambientSoundController;
    public AudioFade ambientSoundFadeController;

    [Space(10)]
    public AudioController audioController;

    [Header("UI Object")]
    public GameObject gameCanvas;
    public GameObject lifeGameObject;
    public GameObject moneyGameObject;

    public MissionIconController missionIconController1;
    public MissionIconController missionIconController2;
    public MissionIconController missionIconController3;

    public GameObject bombTextGO;
    public GameObject bombIconDisabledGO;

    public GameObject comboPowerTextGO;
    public GameObject comboPowerIconDisabledGO;
    public GameObject comboPowerIconActiveGO;

    public GameObject slowPowerTextGO;
    public GameObject slowPowerIconDisabledGO;
    public GameObject slowPowerIconActiveGO;

    public GameProgressBarController gameProgressBarController;
    public CountDownController countDownController;

    [Header("Dialog")]
    public MissionDialog missionDialog;
    public GameOverDialog gameOverDialog;
    public ResumeDialog resumeDialog;
    public CompleteDialog completeDialog;
    public NoVideoDialog noVideoDialog;
    public GameObject newRecordGameObject;
    public ExitConfirmDialog exitConfirmDialog;

    [Header("Generic")]
    public GameObject fadeControllerGameObject;

    private Vector2 touchPosition;
    private Vector3 touchPosWorld;

    private bool isRunning;
    /// <summary>
    /// While pause or isGameOver is true, Update ignores all touches.
    /// </summary>
    private bool pause;
    private bool isGameOver;
    private FadeController fadeController;

    public override void Start()
    {
        base.Start();
        hitGameObject.SetActive(false);
        isRunning = true;
        pause = false;
        isGameOver = false;

        gameCanvas.SetActive(true);

        // Handlers later call SetOnFadeOutCompleteAction and Out on this, so it must be fetched
        // here first; In fades the scene in on load.
        fadeController = fadeControllerGameObject.GetComponent<FadeController>();
        fadeController.In();

        // The audio check runs after the music check and sets the ambient volume again, so ambient
        // volume follows IsAudioEnabled alone; for example, music off and audio on gives music 0
        // and ambient 0.6.
        if (ApplicationRepository.IsMusicEnabled())
        {
            musicController.volume = 0.6f;
        }
        else
        {
            musicController.volume = 0f;
            ambientSoundController.volume = 0f;
        }

        if (ApplicationRepository.IsAudioEnabled())
        {
            ambientSoundController.volume = 0.6f;
        }
        else
        {
            ambientSoundController.volume = 0f;
        }
    }

	public override void Update()
    {
        base.Update();
        if (pause || isGameOver) {
            return;
        }

        // Only the first touch counts, and only in its Began phase, so a held finger hits once and
        // other fingers are ignored.
        if (Input.touchCount > 0) 
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                touch( Input.GetTouch(0).position, Input.GetTouch(0).fingerId );
            }
        }

    }

    void touch(Vector2 position, int pointer)
    {
        // The ray runs from the main camera through the touched screen point; nothing happens when
        // the touch lands on UI.
        Ray ray = Camera.main.ScreenPointToRay(position);

        if (!IsPointerOverGameObject())
        {
            RaycastHit hit;

            // A ground hit is reported only when the physics ray first hits some collider; a
            // collider without EggController sends the code to the horizontal plane through the
            // origin instead.
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.gameObject.GetComponent<EggController>() != null)
                {
                    presenter.hitEgg(hit.transform.gameObject);
                }
                else
                {
                    Plane plane = new Plane(Vector3.up, Vector3.zero);
                    var distance = 0.0f;
                    if (plane.Raycast(ray, out distance))
                    {
                        var point = ray.GetPoint(distance);
                        // The plane meets the ray at y = 0, and the reported point is lifted to y
                        // = 0.2.
                        point.y = 0.2f;
                        presenter.hitEmpty(point);
                        audioController.PlayHitGround();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The parameterless EventSystem check covers the mouse pointer, while touches need the
    /// finger's id, so the first touch is checked again with it. EventSystem.current is used
    /// directly, so an EventSystem must exist in the scene.
    /// </summary>
    bool IsPointerOverGameObject()
    {      
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return true;
        }

        if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
        {
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId))
            {
                return true;
            }
        }
        return false;
    }

    public override MonoBehaviour MonoBehaviour()
    {
        return this;
    }

    /// <summary>
    /// Shows stored lives plus lives earned this game: lives 3 and gameLives 2 give "3 + 2", while
    /// gameLives 0 gives just "3".
    /// </summary>
    public void UpdateLives(int lives, int gameLives)
    {
        lifeGameObject.GetComponent<Text>().text = lives.ToString();
        if (gameLives > 0)
        {
            lifeGameObject.GetComponent<Text>().text += " + " + gameLives.ToString();
        }
    }

    /// <summary>
    /// Shows one total: 100 stored coins and 25 from this game give "125".
    /// </summary>
    public void UpdateCoins(int coins, int gameCoins)
    {
        moneyGameObject.GetComponent<Text>().text = (coins + gameCoins).ToString();
    }

    public void UpdatePowerUps(int bomb, int combo, int slow)
    {
        bombTextGO.GetComponent<Text>().text = bomb.ToString();
        comboPowerTextGO.GetComponent<Text>().text = combo.ToString();
        slowPowerTextGO.GetComponent<Text>().text = slow.ToString();

        // Each disabled icon is shown exactly when its count is zero.
        bombIconDisabledGO.SetActive(bomb == 0);
        comboPowerIconDisabledGO.SetActive(combo == 0);
        slowPowerIconDisabledGO.SetActive(slow == 0);
    }

    /// <summary>
    /// active shows or hides the overlay, and level, which Image.fillAmount reads as 0 (empty) to 1
    /// (full), sets how much of it is filled.
    /// </summary>
    public void UpdateComboPowerButton(bool active, float level)
    {
        comboPowerIconActiveGO.SetActive(active);
        comboPowerIconActiveGO.GetComponent<Image>().fillAmount = level;
    }

    /// <summary>
    /// Works like UpdateComboPowerButton, for the slow power icon.
    /// </summary>
    public void UpdateSlowPowerButton(bool active, float level)
    {
        slowPowerIconActiveGO.SetActive(active);
        slowPowerIconActiveGO.GetComponent<Image>().fillAmount = level;
    }

    public void ShowMissionOnTopBar(LevelModel levelModel)
    {
        missionIconController1.SetMission(levelModel.Mission1);
        missionIconController2.SetMission(levelModel.Mission2);
        missionIconController3.SetMission(levelModel.Mission3);
    }

    public void ShowMissionDialog(PlayerRepository playerRepository, LevelModel levelModel)
    {
        missionDialog.ShowDialog(playerRepository, levelModel);
    }

    public void StartCountDown()
    {
        countDownController.StartCountDown();
    }

    public void CloseMissionDialog()
    {
        missionDialog.HideDialog();
    }

    public void ShowNoVideoDialog() {
        noVideoDialog.ShowDialog();
    }

    public void ShowCompleteDialog(LevelModel levelModel, int eggs, int coins, bool mission1Completed, bool mission2Completed, bool mission3Completed, int startScore, int finalScore, bool isNewRecord)
    {
        completeDialog.ShowDialog(
            levelModel, eggs, coins, 
            mission1Completed, mission2Completed, mission3Completed, 
            startScore, finalScore, isNewRecord
        );
        // The music stops as the success sound plays.
        musicController.Stop();
        audioController.Success();
    }

    public void CloseCompleteDialog()
    {
        completeDialog.HideDialog(true);
    }

    public void CloseGameOverDialog()
    {
        gameOverDialog.HideDialog(true);
    }

    public void UpdateGameProgressBar(float progress)
    {
        gameProgressBarController.Progress = progress;
    }

    /// <summary>
    /// Turning the marker off and on again restarts whatever its components do on enable, even when
    /// it is still showing from an earlier tap.
    /// </summary>
    public void showHitEmpty(Vector3 position)
    {
        hitGameObject.transform.position = position;
        hitGameObject.SetActive(false);
        hitGameObject.SetActive(true);
    }

    public void CollectBob(int gameCoins)
    {
        
    }

    public void CollectLucy(int gameLifes)
    {
        
    }

    public void failedMission1()
    {
        
    }

    public void failedMission2()
    {
        
    }

    public void failedMission3()
    {
        
    }

    //Events handler
    public void ShowExitConfirmDialog()
    {
        audioController.Click();
        exitConfirmDialog.ShowDialog();
    }

    public void ShowShop(StoreScene.StoreScenePanel panel) {
        StoreScene.Run(panel);
    }

    public void ShowSale() {
        missionDialog.ShowShopSale();
    }

    public void HideSale() {
        missionDialog.HideShopSale();
    }

    /// <summary>
    /// The order matters: the dialog closes, the countdown starts, and StartGame then waits 3.1 s
    /// before the presenter starts play, so play does not begin the moment the countdown appears.
    /// </summary>
    public void PlayAction()
    {
        audioController.Click();
        CloseMissionDialog();
        StartCountDown();
        StartCoroutine(StartGame());
    }

    public void ExitAction() {
        audioController.Click();
        presenter.ExitGame();
    }

    public void NextStage()
    {
        audioController.Click();
        presenter.NextStage();
    }

    public void RestartAction()
    {
        audioController.Click();
        presenter.Restart();
    }

    /// <summary>
    /// The overload plays the click.
    /// </summary>
    public void ExitConfirmDialogClose() {
        ExitConfirmDialogClose(false);
    }

    public void ExitConfirmDialogClose(bool animated) {
        audioController.Click();
        exitConfirmDialog.HideDialog(animated);
    }

    public void ExitResumeDialogClose()
    {
        audioController.Click();
        presenter.ResumeDialogClosed();
    }

    /// <summary>
    /// The presenter call runs in the fade-out completion callback, so the store opens only after
    /// the screen has faded; this opens the PowerUps panel, as ShowShopPowerUpsAction does.
    /// </summary>
    public void ShowShopAction()
    {
        audioController.Click();
        fadeController
            .SetOnFadeOutCompleteAction(obj => {
                presenter.ShowShop(StoreScene.StoreScenePanel.PowerUps);
            })
            .Out();
    }

    public void ShowShopPowerUpsAction()
    {
        audioController.Click();

        fadeController
            .SetOnFadeOutCompleteAction(obj => {
                presenter.ShowShop(StoreScene.StoreScenePanel.PowerUps);
            })
            .Out();
    }

    /// <summary>
    /// Takes the same fade-then-open path, but opens the Life panel.
    /// </summary>
    public void ShowShopLifeAction() {
        audioController.Click();

        fadeController
            .SetOnFadeOutCompleteAction(obj => {
                presenter.ShowShop(StoreScene.StoreScenePanel.Life);
            })
            .Out();
    }

    public void ResumeCoinsAction() {
        audioController.Click();
        presenter.ResumeWithCoins();
    }

    /// <summary>
    /// button is passed on unchanged, and the presenter decides which resume video button it means.
    /// </summary>
    public void ResumeVideoAction(int button)
    {
        audioController.Click();
        presenter.ResumeWithVideo(button);
    }

    public void StopResumeCountdown()
    {
        resumeDialog.StopCountdown();
    }

    public void LaunchBomb()
    {
        audioController.LaunchBomb();
        presenter.LaunchBomb();
    }

    public void LaunchSleepPower()
    {
        audioController.Click();
        presenter.LaunchSleepPower();
    }

    public void LaunchComboPower()
    {
        audioController.Click();
        presenter.LaunchComboPower();
    }

    /// <summary>
    /// The title and description are fetched before the capture, with the new-record text chosen
    /// from GameModel.isNewRecord and GameModel.score filled in. Sharing runs only in the
    /// screenshot's completion callback, which receives the saved file name.
    /// </summary>
    public void ShareGameCompleted()
    {
        audioController.Click();
        
        var localTitle = LocalizzationController.Instance.Get("game_completed_share_title");
        var localDesc = GameModel.isNewRecord
            ? LocalizzationController.Instance.Get("game_completed_share_desc_newrecord", GameModel.score)
            : LocalizzationController.Instance.Get("game_completed_share_desc", GameModel.score);

        var screenshot = new Screenshot(this);
        screenshot.SetCompleteAction((filename) => {
            ShareUtils.ShareImage(localTitle, localDesc, ShareRepository.PlayNowUrl, filename);
        });
        screenshot.Capture();
    }

    /// <summary>
    /// Presenter data is pushed before anything else. Music and ambient sound fade only when music
    /// is enabled, and the Main scene loads only after the screen fade-out completes.
    /// </summary>
    public void BackToMain()
    {
        presenter.UpdatePlayFabData();

        audioController.Click();
        if (ApplicationRepository.IsMusicEnabled())
        {
            musicFadeController.FadeOut();
            ambientSoundFadeController.FadeOut();
        }

        fadeController
            .SetOnFadeOutCompleteAction(obj => {
                SceneManager.LoadScene("Main");
            })
            .Out();
    }

    /// <summary>
    /// The dialog appears 0.8 s later through ShowResumeDialogDelay, which also stops the music at
    /// that moment.
    /// </summary>
    public void ShowResumeDialog(bool video1ButtonEnabled, bool video2ButtonEnabled, bool video3ButtonEnabled, int resumePrice)
    {
        StartCoroutine(ShowResumeDialogDelay(video1ButtonEnabled, video2ButtonEnabled, video3ButtonEnabled, resumePrice));
    }

    public void CloseResumeDialog()
    {
        resumeDialog.HideDialog();
    }

    public void ShowGameOverDialog(int stage, int numEggs, int numCoins, int startScore, int score, bool isNewRecord)
    {
        gameOverDialog.ShowDialog(stage, numEggs, numCoins, startScore, score, isNewRecord);
    }

    /// <summary>
    /// Timeline from PlayAction: presenter.StartGame runs at 3.1 s and the music starts at 3.6 s.
    /// </summary>
    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(3.1f);
        presenter.StartGame();
        yield return new WaitForSeconds(0.5f);
        musicController.Play();
    }
    public void Shake() {
        mainCamera.GetComponent<ObjectShaker>().shake();
    }

    /// <summary>
    /// The music stops at once, and the game-over sound follows 0.4 s later in PlayGameOver.
    /// </summary>
    public void GameOver()
    {
        musicController.Stop();
        StartCoroutine(PlayGameOver());
    }

    IEnumerator ShowResumeDialogDelay(bool video1ButtonEnabled, bool video2ButtonEnabled, bool video3ButtonEnabled, int resumePrice)
    {
        yield return new WaitForSeconds(0.8f);
        musicController.Stop();
        // The dialog's close callback reports to the presenter through the same ResumeDialogClosed
        // call that ExitResumeDialogClose makes.
        resumeDialog.ShowDialog(video1ButtonEnabled, video2ButtonEnabled, video3ButtonEnabled, resumePrice, (obj) =>{
            presenter.ResumeDialogClosed();
        });
    }

    IEnumerator PlayGameOver()
    {
        yield return new WaitForSeconds(0.4f);
        audioController.GameOver();
    }

    /// <summary>
    /// Hides the complete, game-over and resume dialogs without animation, then waits 1.2 s.
    /// </summary>
    IEnumerator ShowDialogForTest()
    {
        completeDialog.HideDialog();
        gameOverDialog.HideDialog();
        resumeDialog.HideDialog();

        yield return new WaitForSeconds(1.2f);
    }
}
