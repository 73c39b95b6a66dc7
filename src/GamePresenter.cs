/*
 * Runs a game session stage by stage: Start chooses a new or saved game, then NewStage loads the
 * stage's level model, builds three missions and a row generator, and shows the mission dialog
 * until StartGame sets the run going. Each Update polls AdMob flags under a lock, advances the
 * slow and combo power timers and the generator, and ends the stage once generation is done and no
 * live eggs remain. Egg hits, empty taps and escapes go to the missions; a failure may cost a life
 * in checkGameOver, which ends the game on stage 1 or offers a resume paid for with coins or a
 * video.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;

public class GamePresenter : MvpPresenter<GameView>, LevelGeneratorListener, InAppPurchaseListener, PlayerCloudUseCaseListener {

	public PlayerRepository playerRepository = new PlayerRepository();

    /// <summary>
    /// Rebuilt from the level model by LoadLevel for each stage; every hit, empty tap and escape is
    /// checked against all three.
    /// </summary>
    public BaseLevelMission mission1;
    public BaseLevelMission mission2;
    public BaseLevelMission mission3;

    /// <summary>
    /// Time.time of the last launch, or -1 when there has been none since init; Update treats only
    /// positive values as a running power.
    /// </summary>
    private float startTimeSlowPower = -1f;
    private float startTimeComboPower = -1f;

    /// <summary>
    /// Replaced on every LoadLevel, after the previous one is destroyed.
    /// </summary>
    public BaseLevelGenerator generator;
    /// <summary>
    /// True from StartGame until the stage ends or the last life is lost; it gates Update's game
    /// work, empty taps, power-ups and checkGameOver.
    /// </summary>
    private bool isRunning;
	/// <summary>
	/// Set by the generator through OnLevelGenerationCompleted; from then on Update only waits for
	/// the live eggs to clear.
	/// </summary>
	private bool generationCompleted;
	private bool levelCompleted;

	private int lucyCollected;
	private int bombLaunched;
	private int slowPowerLaunched;
	private int comboPowerLaunched;

	public LevelModel levelModel;

	/// <summary>
	/// The cloud use case is created here so it exists before Start calls Init and before any score
	/// is sent.
	/// </summary>
	public override void Awake() {
		base.Awake();

        playerCloudUseCase = new PlayerCloudUseCase(this);
    }

	// Use this for initialization
	public override void Start() {
		base.Start();

        // Ads are requested up front so the loaded checks in OnStageCompleted and VideoForResume
        // can succeed later.
        AdMobUseCase.Init();
        AdMobUseCase.RequestInterstitial();
        AdMobUseCase.RequestVideoReward();

		// The sale badge starts hidden; OnInAppPurchaseInizializedSuccess shows it again if any
		// product is on sale.
		getView().HideSale();
		inAppUseCase = new InAppPurchaseUseCase(inAppRepo.Products, this);

		// A resume request with no saved game falls back to the same new-game path.
		if (GameScene.NewGame) {
			Debug.Log("Start new game");
			TrackingRepository.Instance.GameStart();

			GameUseCase.StartNewGame();
			init(true);
		} else {
			if (GameUseCase.HaveSavedGame()) {
				TrackingRepository.Instance.GameResume();

				Debug.Log("Resume game");
				GameUseCase.StartSavedGame();
				init(false);
			} else {
				Debug.Log("Start new game");
				TrackingRepository.Instance.GameStart();

				GameUseCase.StartNewGame();
				init(true);
			}
		}

		// NewGame is cleared after use, so a later Start, such as one from Restart, goes to the
		// saved-game check.
		NewStage();
		GameScene.NewGame = false;

        playerCloudUseCase.Init();
	}

    public void Restart() {
        getView().CloseGameOverDialog();

        Start();
    }

	/// <summary>
	/// When FromResume is set, as ResumeWithCoins does before opening the shop, lives are zeroed
	/// and the resume dialog is shown again instead of loading a level.
	/// </summary>
	private void NewStage() {
		GameUseCase.NewStage();

		if (GameScene.FromResume) {
			GameScene.FromResume = false;
			GameModel.lives = 0;
			GameModel.gameLives = 0;
			getView().UpdateLives(GameModel.lives, GameModel.gameLives);
			getView().ShowResumeDialog(GameModel.video1Enabled, GameModel.video2Enabled, GameModel.video3Enabled, GameModel.coinsForResume);
		} else {
			LoadLevel();
		}
	}

	/// <summary>
	/// Builds the stage from StageRepository's model for GameModel.stage; the generator gets this
	/// presenter as its listener, so OnLevelGenerationCompleted arrives here.
	/// </summary>
	private void LoadLevel() {
		Debug.Log("LoadLevel: " + GameModel.stage);

		levelModel = StageRepository.GetLevelModel(GameModel.stage);
        
        Debug.Log("Level mission 1: " + levelModel.Mission1.Type + ", " + levelModel.Mission1.Target + ", " + levelModel.Mission1.Times);
        Debug.Log("Level mission 2: " + levelModel.Mission2.Type + ", " + levelModel.Mission2.Target + ", " + levelModel.Mission2.Times);
        Debug.Log("Level mission 3: " + levelModel.Mission3.Type + ", " + levelModel.Mission3.Target + ", " + levelModel.Mission3.Times);
        mission1 = LevelMissionFactory.Create(levelModel.Mission1);
        mission2 = LevelMissionFactory.Create(levelModel.Mission2);
        mission3 = LevelMissionFactory.Create(levelModel.Mission3);

        // Destroying the old generator destroys its pooled eggs before the new pools are created.
        if (generator != null) generator.Destroy();

        generator = new LevelGeneratorRow(levelModel, this);

        getView().ShowMissionDialog(playerRepository, levelModel);
        getView().ShowMissionOnTopBar(levelModel);
        getView().UpdateGameProgressBar(0f);
        getView().UpdateSlowPowerButton(false, 1f);
        getView().UpdateComboPowerButton(false, 1f);

        // Until StartGame runs, ExitGame leaves without asking for confirmation.
        gameStarted = false;
    }
    
	// Update is called once per frame
	public override void Update() {
		base.Update();

        lock (AdMobUseCase.ThreadLock) {
            // When OnStageCompleted shows an interstitial, the stage result is deferred to here.
            if (AdMobUseCase.InterstitialShown) {
                AdMobUseCase.InterstitialShown = false;

                StageCompleted();
            }

            // A finished reward video resumes the game; a cancelled one ends it as if the resume
            // dialog were closed.
            if (AdMobUseCase.VideoRewardCompleted) {
                AdMobUseCase.VideoRewardCompleted = false;
                ResumeGame();
            }

            if (AdMobUseCase.VideoRewardCancelled) {
                AdMobUseCase.VideoRewardCancelled = false;
                ResumeDialogClosed();
            }
        }

        if (isRunning) {
			if (generationCompleted) {
				// The stage ends only after the generator has reported completion and every pooled
				// egg is inactive or has its collider off.
				if (ThereAreNoEggs()) {
					isRunning = false;
					levelCompleted = true;

                    OnStageCompleted();
				}
			} else {
				getView().UpdateGameProgressBar(GameModel.Progress);

				// The slow power lasts slowPowerTimeDuration seconds from launch, and the button
				// shows the share that is left: with a duration of 10 and a launch at 100, at time
				// 104 the elapsed fraction is 0.4 and the button shows 0.6.
				if (startTimeSlowPower > 0 && Time.time < startTimeSlowPower + PowerUpsRepository.slowPowerTimeDuration) {
					GameModel.slowPowerValue = PowerUpsRepository.slowPowerTimeValue;

					float percentual = (Time.time - startTimeSlowPower) / PowerUpsRepository.slowPowerTimeDuration;
					getView().UpdateSlowPowerButton(true, 1f - percentual);
				} else {
					getView().UpdateSlowPowerButton(false, 1f);
					// Outside the window the slow factor goes back to 1.0.
					GameModel.slowPowerValue = 1.0f;
				}

				// Combo power uses the same timing; while it is on, hitEgg clears all live eggs of
				// the tapped kind.
				if (startTimeComboPower > 0 && Time.time < startTimeComboPower + PowerUpsRepository.comboPowerTimeDuration) {
					GameModel.isComboPowerEnabled = true;

					float percentual = (Time.time - startTimeComboPower) / PowerUpsRepository.comboPowerTimeDuration;
					getView().UpdateComboPowerButton(true, 1f - percentual);
				} else {
					getView().UpdateComboPowerButton(false, 1f);
					GameModel.isComboPowerEnabled = false;
				}

                // The generator only advances while generation is still in progress.
                generator.Update();
			}
		}
	}

	/// <summary>
	/// Resets the per-run counters and power timers and leaves the run stopped until StartGame; a
	/// new game shows the stored lives with zero game lives, while a resumed one shows GameModel's
	/// values.
	/// </summary>
	private void init(bool newGame) {
		lucyCollected = 0;
		bombLaunched = 0;
		slowPowerLaunched = 0;
		comboPowerLaunched = 0;
		startTimeSlowPower = -1;
		startTimeComboPower = -1;

		getView().UpdatePowerUps(playerRepository.GetNumBomb(), playerRepository.GetNumComboPower(), playerRepository.GetNumSlowPower());

		if (newGame) {
			getView().UpdateLives(playerRepository.GetLife(), 0);
		} else {
			getView().UpdateLives(GameModel.lives, GameModel.gameLives);
		}

		getView().UpdateCoins(playerRepository.GetCoins(), 0);

		isRunning = false;
		generationCompleted = false;
		levelCompleted = false;
		Debug.Log("Init Game");
	}

	public void NextStage() {
		NewStage();
		getView().CloseCompleteDialog();
	}

	/// <summary>
	/// Coins for Bob and game lives for Lucy are granted before the missions are checked, so they
	/// count even if a mission fails on this hit.
	/// </summary>
	public void hitEgg(GameObject egg) {
		if (egg.tag == "Bob") {
			GameModel.coins += Constants.MoneyForBob;
			getView().UpdateCoins(playerRepository.GetCoins(), GameModel.coins);
		}

		if (egg.tag == "Lucy") {
			GameModel.gameLives += Constants.LifeForLucy;
			lucyCollected += 1;
			getView().UpdateLives(GameModel.lives, GameModel.gameLives);
		}

        // Stays true only when no mission reported FAILED or GAMEOVER; only then does the hit count
        // and combo apply.
        bool noMissionFailed = true;

        // Every mission is checked for the same hit, so one tap can fail several missions and call
        // checkGameOver more than once; it ends the game only once.
        egg.GetComponent<EggController>().hit(egg.tag);
		int missionResponse = mission1.CheckForHitEgg(egg);
		if (missionResponse == MissionResponse.FAILED) {
			GameModel.mission1Completed = false;
			getView().failedMission1();
            noMissionFailed = false;
		} else if (missionResponse == MissionResponse.GAMEOVER) {
			GameModel.mission1Completed = false;
			getView().failedMission1();
			checkGameOver();
            noMissionFailed = false;
        }

        missionResponse = mission2.CheckForHitEgg(egg);
		if (missionResponse == MissionResponse.FAILED) {
			GameModel.mission2Completed = false;
			getView().failedMission2();
            noMissionFailed = false;
		} else if (missionResponse == MissionResponse.GAMEOVER) {
			GameModel.mission2Completed = false;
			getView().failedMission2();
			checkGameOver();
            noMissionFailed = false;
        }

        missionResponse = mission3.CheckForHitEgg(egg);
		if (missionResponse == MissionResponse.FAILED) {
			GameModel.mission3Completed = false;
			getView().failedMission3();
            noMissionFailed = false;
        } else if (missionResponse == MissionResponse.GAMEOVER) {
			GameModel.mission3Completed = false;
			getView().failedMission3();
			checkGameOver();
            noMissionFailed = false;
        }

        // With combo power on, every live egg sharing the tapped egg's tag is hit as well, yet
        // GameModel.eggs grows by only one for the tap.
        if (noMissionFailed) {
            if (GameModel.isComboPowerEnabled) {
                removeComboObjects(egg);
            }

            GameModel.eggs += 1;
        }
    }

	/// <summary>
	/// Ignored unless the run is going; for an empty tap only a GAMEOVER response counts, and each
	/// one calls checkGameOver.
	/// </summary>
	public void hitEmpty(Vector3 position) {
        if (!isRunning) return;

        getView().showHitEmpty(position);

		if (mission1.CheckForEmptyHit() == MissionResponse.GAMEOVER) {
			GameModel.mission1Completed = false;
			getView().failedMission1();
			checkGameOver();
		}

		if (mission2.CheckForEmptyHit() == MissionResponse.GAMEOVER) {
			GameModel.mission2Completed = false;
			getView().failedMission2();
			checkGameOver();
		}

		if (mission3.CheckForEmptyHit() == MissionResponse.GAMEOVER) {
			GameModel.mission3Completed = false;
			getView().failedMission3();
			checkGameOver();
		}
	}

	/// <summary>
	/// Missions are asked in order, and the first that reports FAILED or GAMEOVER ends the check,
	/// so later missions never see this escape; the egg is then hit with an empty tag and true is
	/// returned. False means no mission reacted.
	/// </summary>
	public bool eggEscaped(GameObject egg) {
		int missionResponse = mission1.CheckForEggEscaped(egg);
		if (missionResponse == MissionResponse.FAILED) {
			GameModel.mission1Completed = false;
			getView().failedMission1();

            egg.GetComponent<EggController>().hit(string.Empty);

            return true;
        } else if (missionResponse == MissionResponse.GAMEOVER) {
			GameModel.mission1Completed = false;
			getView().failedMission1();
            
            egg.GetComponent<EggController>().hit(string.Empty);
            
            checkGameOver();

			return true;
		}

        missionResponse = mission2.CheckForEggEscaped(egg);
		if (missionResponse == MissionResponse.FAILED) {
			GameModel.mission2Completed = false;
			getView().failedMission2();
			
            egg.GetComponent<EggController>().hit(string.Empty);
			
            return true;
        } else if (missionResponse == MissionResponse.GAMEOVER) {
			GameModel.mission2Completed = false;
			getView().failedMission2();
            egg.GetComponent<EggController>().hit(string.Empty);
            checkGameOver();

            return true;
		}

        missionResponse = mission3.CheckForEggEscaped(egg);
		if (missionResponse == MissionResponse.FAILED) {
			GameModel.mission3Completed = false;
			getView().failedMission3();
            egg.GetComponent<EggController>().hit(string.Empty);
            
            return true;
        } else if (missionResponse == MissionResponse.GAMEOVER) {
			GameModel.mission3Completed = false;
			getView().failedMission3();
			egg.GetComponent<EggController>().hit(string.Empty);
			checkGameOver();

			return true;
		}

        return false;
    }
    
	/// <summary>
	/// Takes a life through GameUseCase.LostLife; when none remain, it stops the run and hits every
	/// live egg with egg sounds locked.
	/// </summary>
	bool checkGameOver() {
		Debug.Log("checkGameOver");

        // Once the run has ended, a further mission failing on the same tap changes nothing.
        if (!isRunning) return false;

        if (GameUseCase.LostLife() <= 0) {
			isRunning = false;
            GameModel.eggSoundLocked = true;

            removeObjects(generator.FrankPooler);
            removeObjects(generator.SammyPooler);
            removeObjects(generator.BobPooler);
            removeObjects(generator.LucyPooler);
            removeObjects(generator.ClarkPooler);
            removeObjects(generator.DavePooler);
            removeObjects(generator.ValentinePooler);
            removeObjects(generator.WillowPooler);
            removeObjects(generator.AugustPooler);
            removeObjects(generator.TobyPooler);
            removeObjects(generator.RudolphPooler);

            GameModel.eggSoundLocked = false;
            
			getView().Shake();
			getView().GameOver();

			// Only stage 1 ends the game outright, banking run coins and saving a new best score
			// locally and in the cloud; later stages offer a resume first.
			if (GameModel.stage == 1) {
				// The score before the update is kept so the dialog can show both values.
				int beforeScore = GameModel.score;
				int score = GameUseCase.UpdateScore(false);
				bool newBestScore = score > playerRepository.GetScore();

				playerRepository.AddCoins(GameModel.coins);

				if (newBestScore) {
					playerRepository.SetScore(score);
                    playerCloudUseCase.SendBestScore(score);
                }

				getView().ShowGameOverDialog(GameModel.stage, GameModel.eggs, GameModel.coins, beforeScore, score, newBestScore);
				GameUseCase.EndGame();
			} else {
				getView().ShowResumeDialog(GameModel.video1Enabled, GameModel.video2Enabled, GameModel.video3Enabled, GameModel.coinsForResume);
			}

			// Lives are zeroed on both paths, so the display shows none while a dialog is open.
			GameModel.lives = 0;
			GameModel.gameLives = 0;
			getView().UpdateLives(GameModel.lives, GameModel.gameLives);

			return true;
		} else {
			getView().Shake();
			getView().UpdateLives(GameModel.lives, GameModel.gameLives);

			return false;
		}
	}

	/// <summary>
	/// Restarts the current stage with one life: the stage is reloaded and LoadLevel shows its
	/// mission dialog again.
	/// </summary>
	void ResumeGame() {
		getView().CloseResumeDialog();
		GameModel.lives = 1;
		GameModel.gameLives = 0;
		GameUseCase.UpdateLives();
		GameUseCase.ReloadStage();
		getView().UpdateLives(GameModel.lives, GameModel.gameLives);
		LoadLevel();
	}

    bool gameStarted;

	/// <summary>
	/// A new best stage is stored and sent to the cloud when a stage begins, not when it ends.
	/// </summary>
	public void StartGame() {
		if (GameModel.stage > playerRepository.GetBestLevel()) {
			playerRepository.SetBestLevel(GameModel.stage);
            playerCloudUseCase.SendBestStage(GameModel.stage);
        }

        gameStarted = true;
        // generationCompleted is cleared before the generator starts, and isRunning is set last,
        // so Update drives the generator only after its Start.
        generationCompleted = false;
        generator.Start();
        isRunning = true;
	}

	public void ExitGame() {
        if (gameStarted) {
            getView().ShowExitConfirmDialog();
        } else {
            getView().BackToMain();
        }
    }

	public void ShowShop(StoreScene.StoreScenePanel panel) {
		getView().ShowShop(panel);
	}

    private InAppPurchaseRepository inAppRepo = new InAppPurchaseRepository();
    private InAppPurchaseUseCase inAppUseCase;
    private PlayerCloudUseCase playerCloudUseCase;

    /// <summary>
    /// Ends the game after a resume is declined or the reward video is cancelled, saving a new best
    /// score and reporting the final score.
    /// </summary>
    public void ResumeDialogClosed() {
		int beforeScore = GameModel.score;
		int score = GameUseCase.UpdateScore(false);
		bool newBestScore = score > playerRepository.GetScore();

		if (newBestScore) {
			playerRepository.SetScore(score);
            playerCloudUseCase.SendBestScore(score);
        }

		getView().CloseResumeDialog();
		getView().ShowGameOverDialog(GameModel.stage, GameModel.eggs, GameModel.coins, beforeScore, score, newBestScore);
		GameUseCase.EndGame();

		TrackingRepository.Instance.GameCompleted(score);
	}

	/// <summary>
	/// Stored coins and run coins together must cover the price. Example: with 30 stored, 25 from
	/// the run and a price of 50, 55 is enough; the 25 are banked to make 55, 50 are removed to
	/// leave 5, and the next resume costs coinsToAdd more. Short of coins, the shop's coins panel
	/// opens and NewStage later shows the resume dialog again.
	/// </summary>
	public void ResumeWithCoins() {
		getView().StopResumeCountdown();

		if (playerRepository.GetCoins() + GameModel.coins >= GameModel.coinsForResume) {
			TrackingRepository.Instance.GameCoinsResume(GameModel.coinsForResume);

			playerRepository.AddCoins(GameModel.coins);
			GameModel.coins = 0;

			playerRepository.RemoveCoins(GameModel.coinsForResume);

			GameModel.coinsForResume += GameModel.coinsToAdd;
			getView().UpdateCoins(playerRepository.GetCoins(), GameModel.coins);

			ResumeGame();
		} else {
			GameScene.FromResume = true;
			ShowShop(StoreScene.StoreScenePanel.Coins);
		}
	}

	/// <summary>
	/// The pressed button's video flag is set to false, and values other than 1 to 3 change no
	/// flag; the video's outcome comes back through the flags polled in Update.
	/// </summary>
	public void ResumeWithVideo(int button) {
		getView().StopResumeCountdown();

		switch(button) {
		case 1:
			GameModel.video1Enabled = false;
			break;
		case 2:
			GameModel.video2Enabled = false;
			break;
		case 3:
			GameModel.video3Enabled = false;
			break;
		}

		VideoForResume();

		TrackingRepository.Instance.GameVideoResume();
	}

	public void OnLevelGenerationCompleted () {
		generationCompleted = true;
	}

	/// <summary>
	/// With interstitials enabled and one loaded, StageCompleted waits until Update sees
	/// InterstitialShown; otherwise it runs at once.
	/// </summary>
	void OnStageCompleted() {
        
        if (ApplicationRepository.HaveInterstitial()) {

            if (AdMobUseCase.InterstitialIsLoaded()) {
                AdMobUseCase.ShowInterstitial();
            } else {
                StageCompleted();
            }
        } else {
            StageCompleted();
        }
    }

	/// <summary>
	/// All live eggs are hit, with egg sounds locked while they go, only when
	/// playerRepository.GetBomb() returns true.
	/// </summary>
	public void LaunchBomb() {
        if (!isRunning) return;
        
        if (playerRepository.GetBomb()) {
            GameModel.eggSoundLocked = true;

            removeObjects(generator.FrankPooler);
            removeObjects(generator.SammyPooler);
            removeObjects(generator.BobPooler);
            removeObjects(generator.LucyPooler);
            removeObjects(generator.ClarkPooler);
            removeObjects(generator.DavePooler);
            removeObjects(generator.ValentinePooler);
            removeObjects(generator.WillowPooler);
            removeObjects(generator.AugustPooler);
            removeObjects(generator.TobyPooler);
            removeObjects(generator.RudolphPooler);
            
            GameModel.eggSoundLocked = false;

            bombLaunched += 1;
            getView().UpdatePowerUps(playerRepository.GetNumBomb(), playerRepository.GetNumComboPower(), playerRepository.GetNumSlowPower());
        }
    }

	/// <summary>
	/// Records the launch time, which Update turns into the slow factor and the button fill for the
	/// power's duration; a second successful launch restarts the window from now.
	/// </summary>
	public void LaunchSleepPower() {
        if (!isRunning) return;
        
        if (playerRepository.GetSlowPower()) {
            startTimeSlowPower = Time.time;
            slowPowerLaunched += 1;
            getView().UpdatePowerUps(playerRepository.GetNumBomb(), playerRepository.GetNumComboPower(), playerRepository.GetNumSlowPower());
        }
    }

	/// <summary>
	/// A successful launch while combo is running restarts its window from now.
	/// </summary>
	public void LaunchComboPower() {
        if (!isRunning) return;
        
        if (playerRepository.GetComboPower()) {
            startTimeComboPower = Time.time;
            comboPowerLaunched += 1;
            getView().UpdatePowerUps(playerRepository.GetNumBomb(), playerRepository.GetNumComboPower(), playerRepository.GetNumSlowPower());
        }
    }

    /// <summary>
    /// Unlike the generator's method of the same name, this hits live eggs with an empty tag
    /// instead of destroying them, and it skips eggs that are inactive or whose collider is off.
    /// </summary>
    void removeObjects(ObjectPooler objectPooler) {
        if (objectPooler != null) {
            List<GameObject> objects = objectPooler.getAllGameObject();

            GameObject model;

            for (int i = 0; i < objects.Count; i++) {
                model = objects[i];

                if (model.activeInHierarchy && model.GetComponent<Collider>().enabled) {
                    model.transform.gameObject.GetComponent<EggController>().hit(string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// The pool comes from the generator's poolerMap by tag, which throws for a tag that has no
    /// pool.
    /// </summary>
    void removeComboObjects(GameObject egg) {
        removeObjects(generator.GetObjectPoolerFromTag(egg.tag));
    }

    /// <summary>
    /// Null pools count as empty; any active egg with an enabled collider means eggs remain.
    /// </summary>
    bool ThereAreNoEggs() {
        if (PoolerHaveObjects(generator.FrankPooler)) return false;
        if (PoolerHaveObjects(generator.BobPooler)) return false;
        if (PoolerHaveObjects(generator.ClarkPooler)) return false;
        if (PoolerHaveObjects(generator.DavePooler)) return false;
        if (PoolerHaveObjects(generator.LucyPooler)) return false;
        if (PoolerHaveObjects(generator.SammyPooler)) return false;
        if (PoolerHaveObjects(generator.ValentinePooler)) return false;
        if (PoolerHaveObjects(generator.WillowPooler)) return false;
        if (PoolerHaveObjects(generator.TobyPooler)) return false;
        if (PoolerHaveObjects(generator.RudolphPooler)) return false;
        if (PoolerHaveObjects(generator.AugustPooler)) return false;

        return true;
    }

    bool PoolerHaveObjects(ObjectPooler objectPooler) {
        if (objectPooler != null) {
            List<GameObject> objects = objectPooler.getAllGameObject();

            GameObject model;

            for (int i = 0; i < objects.Count; i++) {
                model = objects[i];

                if (model.activeInHierarchy && model.GetComponent<Collider>().enabled) {
                    return true;
                }
            }

            return false;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Banks run coins, saves the game and shows the stage result with the three mission states. A
    /// mission counts as completed only if no hit, escape or miss failed it and its own check
    /// passes, so the counting missions need their number of hits.
    /// </summary>
    void StageCompleted() {
        TrackingRepository.Instance.GameStageCompleted(GameModel.stage);

        GameModel.mission1Completed &= mission1.MissionCompleted;
        GameModel.mission2Completed &= mission2.MissionCompleted;
        GameModel.mission3Completed &= mission3.MissionCompleted;

        int beforeScore = GameModel.score;
        int score = GameUseCase.UpdateScore(true);
		bool newBestScore = score > playerRepository.GetScore();
		GameModel.isNewRecord = newBestScore;

		playerRepository.AddCoins(GameModel.coins);

        if (newBestScore) {
			playerRepository.SetScore(score);
            playerCloudUseCase.SendBestScore(score);
        }

        GameUseCase.SaveGame();
        getView().ShowCompleteDialog(levelModel, GameModel.eggs, GameModel.coins, GameModel.mission1Completed, GameModel.mission2Completed, GameModel.mission3Completed, beforeScore, score, newBestScore);
    }

	/// <summary>
	/// Without a loaded video the no-video dialog is shown; otherwise the result arrives through
	/// the flags Update polls.
	/// </summary>
	private void VideoForResume() {
		if (AdMobUseCase.VideoRewardIsLoaded()) {
			AdMobUseCase.ShowVideoReward();
		} else {
            getView().ShowNoVideoDialog();
		}
	}

	/// <summary>
	/// Shows the sale badge if at least one product reports a sale.
	/// </summary>
	public void OnInAppPurchaseInizializedSuccess(Dictionary<string, InAppBaseProduct> productsMap) {
		bool haveSale = false;

		foreach (var value in productsMap.Values) {
			if (value.IsSale()) {
				haveSale = true;
            }
		}
		
		if (haveSale) {
			getView().ShowSale();
        }
	}

	/// <summary>
	/// These purchase callbacks do nothing here.
	/// </summary>
	public void OnInAppPurchaseInizializedFailure() {}

	public void OnInAppPurchaseSuccess(InAppBaseProduct product) {}

	public void OnInAppPurchaseFailed(InAppBaseProduct product) {}

	public void OnInAppPurchaseRestored(InAppBaseProduct product) {}

    /// <summary>
    /// Forces a cloud sync through playerCloudUseCase.
    /// </summary>
    public void UpdatePlayFabData() {
        playerCloudUseCase.ForceSync();
    }

    #region PlayerCloudUseCaseListener Implementation

    /// <summary>
    /// These cloud listener callbacks do nothing here.
    /// </summary>
    public void OnPlayerCloudSyncCompleted(bool success) {}

    public void OnPlayerCloudConnected (bool autoLogin, string name) {}

    public void OnPlayerCloudConnectionFailure () {}

    public void OnPlayerCloudDisconnect () {}

    public void OnGetFriendsListCompleted (GetFriendsListResult friends) {}

    public void OnGetFriendsListFailure () {}

    #endregion
}
