using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameSceneTests
{
    /// <summary>
    /// Mission dialog path with a trailing slash, so child names can be appended; TrimEnd('/')
    /// gives the dialog itself.
    /// </summary>
    const string Dialog = "GameController/missionDialog/";

    /// <summary>
    /// Without TUTORIAL_ALREADY_SHOWN, ActionPlay opens the Tutorial scene instead of the game.
    /// prepare runs after it, so a caller can override any key.
    /// </summary>
    static GameRun NewRun(Action prepare = null)
    {
        return new GameRun(() =>
        {
            PlayerPrefs.SetInt("TUTORIAL_ALREADY_SHOWN", 1);
            prepare?.Invoke();
        });
    }

    /// <summary>A run resumed from a saved game at that stage, so it plays the stage after it.</summary>
    static GameRun SavedRun(int savedStage, Action prepare = null)
    {
        return NewRun(() =>
        {
            PlayerPrefs.SetInt("SAVE_GAME_STAGE", savedStage);
            PlayerPrefs.SetInt("SAVE_GAME_LIVES", 1);
            PlayerPrefs.SetFloat("GAME_SPEED_LEVEL_STAGE", 1);
            prepare?.Invoke();
        });
    }

    /// <summary>
    /// The 3.2 s wait covers the countdown: 0.1 s in, num3 is still shown and no egg runs. Resumed
    /// runs pass ActionResume as start.
    /// </summary>
    static void Play(GameRun run, string start = "call MainController.ActionPlay")
    {
        run.Run(start, "wait 1", "call GameController.PlayAction", "wait 3.2");
    }

    /// <summary>
    /// Counts only active eggs that are running. A null tag matches every kind.
    /// </summary>
    static EggController[] Running(string tag = null)
    {
        return Engine.AllObjects
            .Select(go => go.GetComponent<EggController>())
            .Where(e => e != null && e.gameObject.activeInHierarchy && e.isRunning() && (tag == null || e.tag == tag))
            .ToArray();
    }

    /// <summary>
    /// Plays as GameRun.Play does, tapping the nearest running egg not of a kind to avoid, until
    /// the condition holds or 40 s pass; returns the kinds it tapped.
    /// </summary>
    static string[] PlayUntil(Func<bool> until, params string[] avoid)
    {
        var tapped = new System.Collections.Generic.List<string>();
        // Runs 40 * 30 = 1200 frames at most; that is the 40 s of the summary at 30 frames per
        // second.
        for (int i = 0; i < 40 * 30 && !until(); i++)
        {
            // Only eggs with z below 40 are candidates, smallest z first. The eggs of an avoided
            // kind are left to run on.
            var egg = Running()
                .Where(e => !avoid.Contains(e.tag) && e.transform.position.z < 40)
                .OrderBy(e => e.transform.position.z)
                .FirstOrDefault();
            if (egg != null)
            {
                // Taps go straight to Input here, so each tap lands in the frame stepped just
                // below.
                Input.Tap(egg.transform.position.x, egg.transform.position.z);
                tapped.Add(egg.tag);
            }
            Engine.Frame(Host.FrameTime);
        }
        // Fails the test if the 1200 frames pass without the condition holding.
        Assert.True(until());
        return tapped.ToArray();
    }

    /// <summary>Taps the nearest running egg of that kind.</summary>
    static EggController TapNearest(GameRun run, string tag)
    {
        // First() throws when no egg of that kind is running, so callers make sure one is before
        // calling.
        var egg = Running(tag).OrderBy(e => e.transform.position.z).First();
        // Invariant formatting keeps a dot as the decimal separator in the tap command, whatever
        // the current culture.
        run.Run(FormattableString.Invariant($"tap {egg.transform.position.x} {egg.transform.position.z}"));
        return egg;
    }

    static GamePresenter Presenter(GameRun run)
    {
        return run.Find<GameController>().Presenter;
    }

    [Fact]
    public void StageStartShowsStageMissionsAndThePlayersStock()
    {
        using (var run = SavedRun(7, () =>
        {
            PlayerPrefs.SetInt("player_coins", 75);
            PlayerPrefs.SetInt("player_life", 4);
            PlayerPrefs.SetInt("player_bomb", 3);
            PlayerPrefs.SetInt("player_slow_power", 2);
            PlayerPrefs.SetInt("player_combo_power", 1);
        }))
        {
            // The game was saved at stage 7, so stage 8 is the one shown.
            Assert.Contains("[scene] Game", run.Run("call MainController.ActionResume", "wait 1"));
            Assert.Equal("8t", run.Text(Dialog + "stageNumber"));
            Assert.Equal("Don't mash Dave", run.Text(Dialog + "missionText1"));
            Assert.Equal("Don't miss a single shot", run.Text(Dialog + "missionText2"));
            Assert.Equal("Mash Willow at least 30 times", run.Text(Dialog + "missionText3"));
            // The stock values appear in the dialog exactly as they were stored in PlayerPrefs.
            Assert.Equal(new[] { "75", "4", "3", "2", "1" },
                new[] { "coinsText", "lifeText", "numBombText", "numSlowPowerText", "numComboPowerText" }.Select(t => run.Text(Dialog + t)));
            Assert.True(run.Shown("GameController/missionIconController1/dave"));
            Assert.True(run.Shown("GameController/missionIconController1/denied"));
            Assert.True(run.Shown("GameController/missionIconController2/crash"));
            Assert.True(run.Shown("GameController/missionIconController3/willow"));
            Assert.Equal("30", run.Text("GameController/missionIconController3/numText"));
            Assert.False(run.Shown("GameController/missionIconController3/denied"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void PlayingAStageRunsEggsDownTheLanesAndTapsSmashThem()
    {
        using (var run = NewRun(() => PlayerPrefs.SetInt("player_life", 3)))
        {
            // 0.1 s into the countdown: num3 is showing and no egg has started.
            run.Run("call MainController.ActionPlay", "wait 1", "call GameController.PlayAction", "wait 0.1");
            Assert.True(run.Shown("GameController/countDownController/num3"));
            Assert.Empty(Running());
            run.Run("wait 3.1", "wait 2");
            Assert.False(run.Shown(Dialog.TrimEnd('/')));
            var bar = run.At("GameController/gameProgressBarController/progressBar").GetComponent<Image>().fillAmount;
            // Two seconds after the countdown, the bar should hold about 2/24 of its length, about
            // 0.083 to 0.092.
            Assert.InRange(bar, 2f / 24, 2.2f / 24);
            var lanes = Running().Select(e => e.transform.position.x).ToHashSet();
            Assert.True(lanes.Count > 1);
            // Every running egg sits on one of four lanes, at x = -6, -2, 2 or 6.
            Assert.Subset(new[] { -6f, -2f, 2f, 6f }.ToHashSet(), lanes);

            var sammy = TapNearest(run, "Sammy");
            Assert.True(sammy.isCrumbled());
            Assert.True(sammy.crumbledModel.activeSelf);
            // A fixed seed makes the eggs that follow, and the asserts that count on them,
            // repeatable.
            UnityEngine.Random.InitState(8);
            PlayUntil(() => GameModel.coins > 0, "Dave");
            // The default stock of 20 coins plus 3 from the first Bob gives 23.
            Assert.Equal("23", run.Text("GameController/moneyGameObject"));
            PlayUntil(() => GameModel.gameLives > 0, "Dave");
            // Shows the stock of 3 plus the one life earned in play.
            Assert.Equal("3 + 1", run.Text("GameController/lifeGameObject"));
            run.Run("tap 0 -30");
            Assert.True(run.Shown("GameController/hitGameObject"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void EachFailedMissionCostsALifeAndItsStar()
    {
        using (var run = NewRun(() => PlayerPrefs.SetInt("player_life", 4)))
        {
            const string lives = "GameController/lifeGameObject";
            Play(run);
            // The camera's rest position is recorded before anything shakes it.
            var camera = run.Find<GameController>().mainCamera.transform;
            var rest = camera.localPosition;
            // Each failed mission takes one life. Tapping Dave takes it from 4 to 3, the escape
            // from 3 to 2, and the ground tap from 2 to 1.
            PlayUntil(() => Running("Dave").Length > 0, "Dave", "Lucy");
            TapNearest(run, "Dave");
            Assert.Equal("3", run.Text(lives));
            // Sammy is avoided along with Dave and Lucy, so a life is lost without any egg being
            // tapped.
            PlayUntil(() => run.Text(lives) == "2", "Sammy", "Dave", "Lucy");
            run.Run("tap 0 0");
            Assert.Equal("1", run.Text(lives));
            PlayUntil(() => run.Shown("GameController/completeDialog"), "Dave");
            run.Run("wait 2");
            // The tap shook the camera while the escape's shake still ran; it ends back at rest.
            Assert.Equal(rest, camera.localPosition);
            // No mission was kept, so no icon is marked completed and no star is stamped.
            for (int i = 1; i <= 3; i++)
            {
                Assert.False(run.Shown("GameController/completeDialog/missionIconController" + i + "/completed"));
                Assert.False(run.Shown("GameController/completeDialog/star" + i + "/stamp"));
            }
            Assert.Equal("0", run.Text("GameController/completeDialog/scoreText"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void CountingMissionsEarnTheirStarByTheirCount()
    {
        const string icon = "GameController/completeDialog/missionIconController";
        using (var run = SavedRun(7))
        {
            Play(run, "call MainController.ActionResume");
            // Stage 8's third mission asks for at least 30 taps on Willow.
            var tapped = PlayUntil(() => run.Shown("GameController/completeDialog"), "Dave");
            Assert.True(tapped.Count(t => t == "Willow") > 30);
            Assert.True(run.Shown(icon + "3/completed"));
        }
        // Saved at 11, so stage 12 is played. Sammy is never tapped, so mission 1 fails and
        // mission 2 holds.
        using (var run = SavedRun(11))
        {
            Play(run, "call MainController.ActionResume");
            var tapped = PlayUntil(() => run.Shown("GameController/completeDialog"), "Sammy");
            Assert.True(tapped.Length > 50);
            Assert.False(run.Shown(icon + "1/completed"));
            Assert.True(run.Shown(icon + "2/completed"));
            run.Run("wait 2");
            // On this stage the score is 2 per tapped egg; 60 taps give 120.
            Assert.Equal((2 * tapped.Length).ToString(), run.Text("GameController/completeDialog/scoreText"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void CompletingAStageShowsStarsScoreBanksCoinsSavesAndMovesOn()
    {
        // The interstitial counter starts at 2. After the stage it must be 0, with no interstitial
        // loaded.
        using (var run = NewRun(() => PlayerPrefs.SetInt(ApplicationRepository.KEY_NUM_GAME_FOR_INTERSTITIAL, 2)))
        {
            const string done = "GameController/completeDialog/";
            Play(run);
            var tapped = PlayUntil(() => run.Shown(done.TrimEnd('/')), "Dave");
            Assert.False(AdMobUseCase.InterstitialIsLoaded());
            Assert.Equal(0, PlayerPrefs.GetInt(ApplicationRepository.KEY_NUM_GAME_FOR_INTERSTITIAL, -1));
            run.Run("wait 2");
            // Each Bob gives 3 coins, and each egg gives 3 points on this full-star stage. For
            // example, 10 eggs including 2 Bobs give 6 coins and 30 points. The 6 coins are banked
            // on top of the default 20, for 26.
            int eggs = tapped.Length, coins = 3 * tapped.Count(t => t == "Bob");
            Assert.Equal(eggs.ToString(), run.Text(done + "eggText"));
            Assert.Equal(coins.ToString(), run.Text(done + "coinsText"));
            Assert.Equal((3 * eggs).ToString(), run.Text(done + "scoreText"));
            Assert.True(run.Shown(done + "star3/stamp"));
            Assert.Equal(1f, run.At(done + "star3/stamp").GetComponent<Image>().color.a);
            Assert.Equal(Vector3.one, run.At(done + "star3/stamp").transform.localScale);
            Assert.True(run.Shown(done + "newRecord/stamp"));
            Assert.True(run.Shown(done + "x4Multiplier"));
            Assert.Equal(20 + coins, PlayerPrefs.GetInt("player_coins"));
            Assert.Equal(3 * eggs, PlayerPrefs.GetInt("player_score"));
            // The saved stage is the one just completed; resuming plays the one after it.
            Assert.Equal(1, PlayerPrefs.GetInt("SAVE_GAME_STAGE", -1));
            Assert.Equal(3 * eggs, PlayerPrefs.GetInt("SAVE_GAME_SCORE", -1));
            Social.ShowLeaderboardUI();
            // The leaderboard stub prints the submitted score.
            Assert.Contains("YOUR_BEST_SCORE_LEADERBOARD_ID=" + 3 * eggs, run.Run());

            // The fastest minimum speed seen among stage 1 eggs. Every egg running on stage 2 must
            // start above it.
            var speed = Engine.AllObjects.Select(go => go.GetComponent<EggController>()).Where(e => e != null).Max(e => e.speedMin);
            run.Run("call GameController.NextStage", "wait 1");
            Assert.Equal("2n", run.Text(Dialog + "stageNumber"));
            Assert.Equal("Don't mash Willow", run.Text(Dialog + "missionText1"));
            run.Run("call GameController.PlayAction", "wait 4");
            Assert.True(Running().Min(e => e.speedMin) > speed);

            // Stage 2 under a higher best score shows no record stamp.
            PlayerPrefs.SetInt("player_score", 100000);
            // Willow is avoided because stage 2's first mission forbids mashing Willow.
            PlayUntil(() => run.Shown(done.TrimEnd('/')), "Willow");
            run.Run("wait 2");
            Assert.False(run.Shown(done + "newRecord/stamp"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void PowerUpsClearSlowAndComboEggs()
    {
        using (var run = NewRun(() => PlayerPrefs.SetInt("player_life", 9)))
        {
            Play(run);
            // The wait lets eggs come onto the lanes before the bomb.
            run.Run("wait 1.5");
            Assert.NotEmpty(Running());
            run.Run("call GameController.LaunchBomb");
            Assert.Empty(Running());
            Assert.Equal("9", run.Text("GameController/bombTextGO"));

            run.Run("wait 1.5", "call GameController.LaunchSleepPower", "wait 1");
            Assert.True(run.Shown("GameController/slowPowerIconActiveGO"));
            var egg = Running()[0];
            float z = egg.transform.position.z;
            run.Run("wait 0.1");
            // The bounds are 0.1 s times half of speedMin and half of speedMax.
            Assert.InRange(z - egg.transform.position.z, 0.05f * egg.speedMin, 0.05f * egg.speedMax);
            // The slow power is over by the end of this wait, 4.1 s after launch.
            run.Run("wait 3");
            Assert.False(run.Shown("GameController/slowPowerIconActiveGO"));
            Assert.Equal("9", run.Text("GameController/slowPowerTextGO"));

            // Waits for at least two running Sammys, so one combo tap has more than one egg to
            // clear.
            PlayUntil(() => Running("Sammy").Length > 1, "Sammy", "Dave");
            run.Run("call GameController.LaunchComboPower");
            TapNearest(run, "Sammy");
            Assert.Empty(Running("Sammy"));
            // The combo clears only the kind tapped; Dave keeps running.
            Assert.NotEmpty(Running("Dave"));
            Assert.Equal("9", run.Text("GameController/comboPowerTextGO"));
            Assert.True(run.Shown("GameController/comboPowerIconActiveGO"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void GameOverOnStageOneShowsTheResultAndRestarts()
    {
        using (var run = NewRun())
        {
            const string over = "GameController/gameOverDialog/";
            Play(run);
            // Stops after exactly 4 eggs, so the score and egg count below are known.
            var tapped = PlayUntil(() => GameModel.eggs == 4, "Dave");
            // On the last life a ground tap that fails two missions ends the game once.
            Presenter(run).mission1 = new DontFailShotMission();
            run.Run("tap 0 0", "wait 2");
            Assert.Equal("4", run.Text(over + "numEggsLabel"));
            Assert.Equal((3 * tapped.Count(t => t == "Bob")).ToString(), run.Text(over + "numCoinsLabel"));
            // At game over the score here equals the egg count: 4 eggs give 4 points.
            Assert.Equal("4", run.Text(over + "scoreLabel"));
            Assert.True(run.Shown(over + "newRecord/stamp"));
            Assert.True(run.Shown(over + "restartButton"));
            Assert.Equal(4, PlayerPrefs.GetInt("player_score"));
            // Game over drops the saved game.
            Assert.False(GameUseCase.HaveSavedGame());

            run.Run("call GameController.RestartAction", "wait 1");
            Assert.False(run.Shown(over.TrimEnd('/')));
            // A restart goes back to stage 1 with a single life.
            Assert.Equal("1s", run.Text(Dialog + "stageNumber"));
            Assert.Equal("1", run.Text("GameController/lifeGameObject"));

            // A second game over under the best score shows no record stamp.
            run.Run("call GameController.PlayAction", "wait 3.2", "tap 0 0", "wait 2");
            // The second game ends at once on a ground tap, so it scores 0, under the best of 4.
            Assert.Equal("0", run.Text(over + "scoreLabel"));
            Assert.False(run.Shown(over + "newRecord/stamp"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    const string Resume = "GameController/resumeDialog";

    /// <summary>Stage 2 from a saved game, with one life lost to a ground tap: the resume offer.</summary>
    static GameRun ResumeOffer(int coins)
    {
        // Saved at stage 1 with one life, so stage 2 is played. The ground tap takes that life and
        // brings up the resume offer.
        var run = SavedRun(1, () => PlayerPrefs.SetInt("player_coins", coins));
        Play(run, "call MainController.ActionResume");
        run.Run("tap 0 0", "wait 1");
        Assert.True(run.Shown(Resume));
        return run;
    }

    [Fact]
    public void ResumingWithCoinsCostsOneHundredMoreEachTimeOrOpensTheCoinShop()
    {
        using (var run = ResumeOffer(250))
        {
            // The first resume costs 100. The price text is white when the 250 coins cover it.
            Assert.Equal("100", run.Text(Resume + "/resumePriceText"));
            Assert.Equal(Color.white, run.At(Resume + "/resumePriceText").GetComponent<Text>().color);
            run.Run("call GameController.ResumeCoinsAction", "wait 1");
            Assert.False(run.Shown(Resume));
            // 250 - 100 leaves 150.
            Assert.Equal("150", run.Text("GameController/moneyGameObject"));
            Assert.Equal("1", run.Text("GameController/lifeGameObject"));
            Assert.Equal("2n", run.Text(Dialog + "stageNumber"));

            run.Run("call GameController.PlayAction", "wait 3.2", "tap 0 0", "wait 1");
            // The second offer costs 200, more than the 150 held, so the text is no longer white.
            // The coin action then opens the Store on its Coins panel.
            Assert.Equal("200", run.Text(Resume + "/resumePriceText"));
            Assert.NotEqual(Color.white, run.At(Resume + "/resumePriceText").GetComponent<Text>().color);
            Assert.Contains("[scene] Store", run.Run("call GameController.ResumeCoinsAction", "wait 1"));
            Assert.Equal(StoreScene.StoreScenePanel.Coins, StoreScene.ActivePanel);
            Assert.Contains("[scene] Game", run.Run("call StoreController.CloseShop", "wait 2"));
            Assert.True(run.Shown(Resume));
            // Coming back from the shop without buying leaves the coins untouched and the offer
            // still open.
            Assert.Equal(150, PlayerPrefs.GetInt("player_coins"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void ResumingWithAVideoUsesUpItsButtonAndNeedsALoadedVideo()
    {
        using (var run = ResumeOffer(0))
        {
            Assert.True(run.Shown(Resume + "/video2Button"));
            // With no fill from here on, button 2 still resumes, but button 1 later finds no video
            // and shows noVideoDialog.
            GoogleMobileAds.Api.MobileAds.NoFill = true;
            run.Run("call GameController.ResumeVideoAction 2", "wait 1");
            Assert.False(run.Shown(Resume));
            Assert.Equal("1", run.Text("GameController/lifeGameObject"));
            Assert.True(run.Shown(Dialog + "stageNumber"));

            run.Run("call GameController.PlayAction", "wait 3.2", "tap 0 0", "wait 1");
            Assert.True(run.Shown(Resume + "/video1Button"));
            // Each video button can be used once; after the first resume, only video1Button is
            // left.
            Assert.False(run.Shown(Resume + "/video2Button"));
            run.Run("call GameController.ResumeVideoAction 1", "wait 1");
            Assert.True(run.Shown("GameController/noVideoDialog"));
            run.Run("call GameController.ResumeCoinsAction", "wait 1", "call StoreController.CloseShop", "wait 2");
            Assert.True(run.Shown(Resume));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void AnUnansweredOrClosedResumeOfferEndsTheGame()
    {
        using (var run = ResumeOffer(500))
        {
            // Leaving the offer alone for 6 s ends the game. That game over has no restart button,
            // and the saved game is cleared.
            run.Run("wait 6");
            Assert.False(run.Shown(Resume));
            Assert.True(run.Shown("GameController/gameOverDialog"));
            Assert.False(run.Shown("GameController/gameOverDialog/restartButton"));
            Assert.Equal("2n", run.Text("GameController/gameOverDialog/stageNumberController"));
            Assert.False(GameUseCase.HaveSavedGame());
        }
        using (var run = ResumeOffer(500))
        {
            run.Run("call GameController.ExitResumeDialogClose", "wait 1");
            Assert.False(run.Shown(Resume));
            Assert.True(run.Shown("GameController/gameOverDialog"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void ExitGoesToMainBeforePlayAndAsksAfter()
    {
        using (var run = NewRun())
        {
            run.Run("call MainController.ActionPlay", "wait 1");
            // Before PlayAction, exit goes straight to Main. Once play has started, it asks first
            // and changes no scene until BackToMain.
            Assert.Contains("[scene] Main", run.Run("call GameController.ExitAction", "wait 2"));
            Play(run);
            run.Run("call GameController.ExitAction", "wait 1");
            Assert.True(run.Shown("GameController/exitConfirmDialog"));
            Assert.DoesNotContain("[scene]", run.Run("wait 2"));
            Assert.Contains("[scene] Main", run.Run("call GameController.BackToMain", "wait 2"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    /// <summary>
    /// The share text depends on the best score: 0 leads to the new-record wording, 100000 to the
    /// plain one.
    /// </summary>
    [Theory]
    [InlineData(0, "New record: {0} points! Can you beat me?")]
    [InlineData(100000, "I scored {0} points! Can you beat me?")]
    public void SharingAResultSendsTheScreenshotWithTheScoreAndLink(int best, string description)
    {
        using (var run = NewRun(() => PlayerPrefs.SetInt("player_score", best)))
        {
            Play(run);
            PlayUntil(() => run.Shown("GameController/completeDialog"), "Dave");
            // Only the first share's output is checked against the intent below.
            var printed = run.Run("call GameController.ShareGameCompleted", "wait 0.5");
            var file = Path.Combine(run.DataDir, "screenshot.png");
            Assert.True(File.Exists(file));
            // A second share waits for its own capture, not the first one's file.
            Assert.DoesNotContain("startActivity", run.Run("call GameController.ShareGameCompleted"));
            Assert.Contains("startActivity", run.Run("wait 0.5"));
            // The score in the text comes from GameModel.score, and the stream points at the
            // screenshot file written under DataDir.
            Assert.Contains("[stub] startActivity android.intent.action.SEND image/* {android.intent.extra.SUBJECT=My new score, "
                + "android.intent.extra.TITLE=My new score, android.intent.extra.TEXT=\\n" + string.Format(description, GameModel.score)
                + "\\n\\nhttps://www.samplestudio.example/monstereggs-invasion/play-now, "
                + "android.intent.extra.STREAM=content://com.unity3d.player.provider/" + file + "}", printed);
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void TheShopOpensAtThePanelAskedAndReturnsToTheGame()
    {
        using (var run = NewRun())
        {
            run.Run("call MainController.ActionPlay", "wait 1");
            Assert.Contains("[scene] Store", run.Run("call GameController.ShowShopLifeAction", "wait 3"));
            // The life panel opens scrolled below the top; the power-ups panel opens at the top,
            // at position 1.
            Assert.True(run.Find<ScrollRect>().verticalNormalizedPosition < 1);
            Assert.Contains("[scene] Game", run.Run("call StoreController.CloseShop", "wait 1"));
            Assert.Contains("[scene] Store", run.Run("call GameController.ShowShopPowerUpsAction", "wait 3"));
            Assert.Equal(1, run.Find<ScrollRect>().verticalNormalizedPosition);
            // Escape in the Store returns to the game, just as CloseShop does.
            Assert.Contains("[scene] Game", run.Run("key Escape", "wait 1"));
            Assert.True(run.Shown(Dialog + "stageNumber"));
            Assert.Empty(Engine.Exceptions);
        }
    }
}
