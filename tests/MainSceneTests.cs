/*
 * Exercises the main menu end to end: each test builds a GameRun, optionally seeding PlayerPrefs
 * in a setup lambda, then drives it with script steps such as "call Controller.Method", "wait
 * seconds" and "key Name". Results are read back through run.Text and run.Shown on scene paths,
 * through PlayerPrefs and through static flags such as AudioCenter.Muted and Engine.QuitRequested.
 * Gift deadlines live in PlayerPrefs as DateTime binary values, so SetTime and GetTime let a test
 * move a deadline forward or back instead of waiting for it. Calling run.Host.Start again on the
 * same run checks which choices survive a restart of the menu.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class MainSceneTests
{
    /// <summary>
    /// Scene paths of the countdown labels, the gift amount and the coin total; the gift and coin
    /// assertions below compare these labels against each other and against PlayerPrefs.
    /// </summary>
    private const string DayGiftTime = "MainController/goDayGiftTime/Label";
    private const string VideoGiftTime = "MainController/goVideoGiftTime/Label";
    private const string GiftCount = "MainController/goGiftCoinsImage/GiftCoinsLabel";
    private const string Coins = "MainController/goCoinsLabel";

    /// <summary>
    /// Reads the volume of the AudioSource on the object tagged MainMusic, which the tests expect
    /// to be 0 when music is off and 1 when it is on.
    /// </summary>
    private static float MusicVolume()
    {
        return GameObject.FindGameObjectWithTag("MainMusic").GetComponent<AudioSource>().volume;
    }

    /// <summary>
    /// Stores the time as the decimal text of DateTime.ToBinary, the same form GetTime parses, so a
    /// test can plant a gift or rate deadline directly.
    /// </summary>
    private static void SetTime(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }

    private static DateTime GetTime(string key)
    {
        // A missing key gives an empty string from PlayerPrefs.GetString, so long.Parse throws;
        // call this only after the game has written the key.
        return DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(key)));
    }

    [Fact]
    public void MainMenuShowsThePlayerAndResumesOnlyASavedGame()
    {
        // The setup lambda writes every stat before the menu starts, so each label below must come
        // from PlayerPrefs rather than from defaults.
        using (var run = new GameRun(() =>
        {
            PlayerPrefs.SetInt("player_life", 3);
            PlayerPrefs.SetInt("player_coins", 77);
            PlayerPrefs.SetInt("player_bomb", 4);
            PlayerPrefs.SetInt("player_slow_power", 5);
            PlayerPrefs.SetInt("player_combo_power", 6);
            PlayerPrefs.SetInt("player_score", 900);
            PlayerPrefs.SetInt("player_best_level", 7);
            // A saved stage of 2 is expected to show as "Resume stage 3" below, one higher than
            // the stored value.
            PlayerPrefs.SetInt("SAVE_GAME_STAGE", 2);
            PlayerPrefs.SetInt("music_enabled", 0);
        }))
        {
            Assert.Equal("3", run.Text("MainController/goLifeLabel"));
            Assert.Equal("77", run.Text(Coins));
            Assert.Equal("4", run.Text("MainController/goBombLabel"));
            Assert.Equal("5", run.Text("MainController/goSlowPowerLabel"));
            Assert.Equal("6", run.Text("MainController/goComboPowerLabel"));
            Assert.Equal("900", run.Text("MainController/scoreText"));
            Assert.Equal("7", run.Text("MainController/bestLevelText"));
            Assert.Equal("Resume stage 3", run.Text("MainController/resumeButtonText"));
            Assert.Equal(0f, MusicVolume());
        }
        // This run passes no setup, and the test expects no resume button and full music volume.
        using (var run = new GameRun())
        {
            Assert.False(run.Shown("MainController/resumeButton"));
            Assert.Equal(1f, MusicVolume());
        }
    }

    [Fact]
    public void DayGiftGivesCoinsShowsTheDialogAndStartsTheCountdown()
    {
        using (var run = new GameRun())
        {
            // The one-second wait lets the dialog and the coin label update before they are read.
            run.Run("call MainController.ActionOpenDayGiftBox", "wait 1");
            Assert.True(run.Shown("MainController/goGiftDialog"));
            int gift = int.Parse(run.Text(GiftCount));
            // The day gift must fall in 20 to 59 coins; the total then checks it was added to a
            // starting balance of 20, e.g. a gift of 35 gives 55 on the label and in player_coins.
            Assert.InRange(gift, 20, 59);
            Assert.Equal((20 + gift).ToString(), run.Text(Coins));
            Assert.Equal(20 + gift, PlayerPrefs.GetInt("player_coins"));

            run.Run("call MainController.ActionCloseGiftDialog", "wait 1");
            Assert.False(run.Shown("MainController/goGiftDialog"));
            // A 24-hour countdown read a moment after closing shows 23:59:5x, so only the prefix
            // is fixed.
            Assert.StartsWith("23:59:5", run.Text(DayGiftTime));
        }
    }

    [Fact]
    public void VideoGiftGivesCoinsOnlyForAWatchedVideo()
    {
        using (var run = new GameRun())
        {
            // With the ad closing early the box must give nothing: no dialog, coins still 20, and
            // no next video gift time saved.
            RewardBasedVideoAd.ClosesEarly = true;
            run.Run("call MainController.ActionOpenVideoGiftBox", "wait 1");
            Assert.False(run.Shown("MainController/goGiftDialog"));
            Assert.Equal("20", run.Text(Coins));
            Assert.Equal("", PlayerPrefs.GetString("key_next_video_gift_time"));

            RewardBasedVideoAd.ClosesEarly = false;
            run.Run("call MainController.ActionOpenVideoGiftBox", "wait 1");
            Assert.True(run.Shown("MainController/goGiftDialog"));
            int gift = int.Parse(run.Text(GiftCount));
            // A watched video gives 20 to 29 coins, a narrower range than the day gift.
            Assert.InRange(gift, 20, 29);
            Assert.Equal((20 + gift).ToString(), run.Text(Coins));

            run.Run("call MainController.ActionCloseGiftDialog", "wait 1");
            Assert.False(run.Shown("MainController/goGiftDialog"));
            // The video box waits three minutes, so right after closing the label reads 00:02:5x.
            Assert.StartsWith("00:02:5", run.Text(VideoGiftTime));
        }
    }

    [Fact]
    public void SettingsPanelTogglesAndMusicAndSoundChoicesLast()
    {
        using (var run = new GameRun())
        {
            run.Run("call SettingsController.TogglePanel");
            Assert.True(run.Shown("MainController/settingsController/settingsPanel"));
            // The logout button stays hidden in the open panel, which the test expects when no one
            // is signed in.
            Assert.False(run.Shown("MainController/settingsController/facebookLogoutButton"));
            run.Run("call SettingsController.TogglePanel");
            Assert.False(run.Shown("MainController/settingsController/settingsPanel"));

            // One toggle of each switches music and sound off from their defaults.
            run.Run("call MainController.ToggleMusicAction", "call MainController.ToggleAudioAction");
            Assert.Equal(0f, MusicVolume());
            Assert.True(AudioCenter.Muted);

            // Restarting the menu on the same run must keep both choices off, so they are expected
            // to be persisted, not just held in memory.
            run.Host.Start();
            Assert.Equal(0f, MusicVolume());
            Assert.True(AudioCenter.Muted);

            // A second toggle of each turns both back on.
            run.Run("call MainController.ToggleMusicAction", "call MainController.ToggleAudioAction");
            Assert.Equal(1f, MusicVolume());
            Assert.False(AudioCenter.Muted);
        }
    }

    [Fact]
    public void PlayOpensTheTutorialFirstAndAsksBeforeDroppingASavedGame()
    {
        using (var run = new GameRun())
        {
            // Without TUTORIAL_ALREADY_SHOWN, Play must go to the tutorial scene first.
            Assert.Contains("[scene] Tutorial", run.Run("call MainController.ActionPlay", "wait 1"));
        }
        using (var run = new GameRun(() =>
        {
            PlayerPrefs.SetInt("TUTORIAL_ALREADY_SHOWN", 1);
            PlayerPrefs.SetInt("SAVE_GAME_STAGE", 3);
        }))
        {
            // An empty Run is issued once before Play with no script steps.
            run.Run();
            // With a saved stage, Play must not change scene but ask first through
            // playAlertDialog.
            Assert.DoesNotContain("[scene]", run.Run("call MainController.ActionPlay", "wait 1"));
            Assert.True(run.Shown("MainController/playAlertDialog"));

            // Confirming starts a new game at stage 1 and the saved game must be gone afterwards.
            Assert.Contains("[scene] Game", run.Run("call MainController.ActionPlayAndClearResumedGame", "wait 1"));
            Assert.Equal("1s", run.Text("GameController/missionDialog/stageNumber"));
            Assert.False(GameUseCase.HaveSavedGame());
        }
    }

    [Fact]
    public void ResumeOpensTheStageAfterTheSavedOneWithItsScoreAndLives()
    {
        using (var run = new GameRun(() =>
        {
            PlayerPrefs.SetInt("TUTORIAL_ALREADY_SHOWN", 1);
            PlayerPrefs.SetInt("SAVE_GAME_STAGE", 3);
            PlayerPrefs.SetInt("SAVE_GAME_SCORE", 120);
            PlayerPrefs.SetInt("SAVE_GAME_LIVES", 2);
        }))
        {
            // Resume must open the stage after the saved one, so a saved 3 shows as stage 4 with
            // the saved 2 lives and 120 points.
            Assert.Contains("[scene] Game", run.Run("call MainController.ActionResume", "wait 1"));
            Assert.Equal("4t", run.Text("GameController/missionDialog/stageNumber"));
            Assert.Equal("2", run.Text("GameController/lifeGameObject"));
            Assert.Equal(120, GameModel.score);
        }
    }

    [Fact]
    public void BackKeyOnMainQuits()
    {
        using (var run = new GameRun())
        {
            // Escape on the main menu is expected to set the engine's quit flag rather than change
            // scene.
            run.Run("key Escape");
            Assert.True(Engine.QuitRequested);
        }
    }

    [Fact]
    public void RateDialogShowsOnceSevenDaysAfterTheFirstStart()
    {
        using (var run = new GameRun())
        {
            // On a first start the rate dialog stays hidden.
            Assert.False(run.Shown("RateGameController/dialog"));

            // Moving the last prompt one minute beyond seven days back makes the next start show
            // the dialog.
            SetTime("RATE_GAME_LAST_DAY_PROMPTED", DateTime.Now.AddDays(-7).AddMinutes(-1));
            run.Host.Start();
            Assert.True(run.Shown("RateGameController/dialog"));
            // Rating must open the store page through OpenURL, which the run reports as a stub
            // line.
            Assert.Contains("[stub] OpenURL market://details?id=com.samplestudio.game", run.Run("call RateGameController.RateApp"));

            // After rating, a further start must not show the dialog again, even though the
            // planted date is still old.
            run.Host.Start();
            Assert.False(run.Shown("RateGameController/dialog"));
        }
    }

    [Fact]
    public void ShareSendsTheLocalizedTextAndTheLink()
    {
        using (var run = new GameRun())
        {
            // Run returns the printed output, which holds the stubbed Android share intent with
            // its subject, text and link.
            var printed = run.Run("call MainController.ActionShareGame");
            Assert.Contains("[stub] startActivity android.intent.action.SEND text/plain", printed);
            Assert.Contains("android.intent.extra.SUBJECT=Play with me!", printed);
            Assert.Contains("Mash the eggs before they run away! Get the game and play with me.", printed);
            Assert.Contains("https://www.samplestudio.example/monstereggs-invasion/play-now", printed);
        }
    }

    [Fact]
    public void GiftTimersHoldTheBoxesForTheirTimeAndCountDown()
    {
        using (var run = new GameRun())
        {
            // Opening and closing both boxes saves both next-gift times; the short waits let the
            // video flow finish.
            run.Run("call MainController.ActionOpenDayGiftBox", "call MainController.ActionCloseGiftDialog",
                "call MainController.ActionOpenVideoGiftBox", "wait 0.1", "call MainController.ActionCloseGiftDialog", "wait 0.1");
            // The day deadline must lie between 24 hours minus 5 seconds and 24 hours from now,
            // and the video deadline likewise for 180 seconds.
            Assert.InRange((GetTime("key_next_day_gift_time") - DateTime.Now).TotalSeconds, 24 * 3600 - 5, 24 * 3600);
            Assert.InRange((GetTime("key_next_video_gift_time") - DateTime.Now).TotalSeconds, 180 - 5, 180);

            // Until their time neither box gives anything, even seconds before.
            SetTime("key_next_day_gift_time", DateTime.Now.AddSeconds(3));
            // Deadlines three seconds ahead must still block both boxes, so the coin total stays
            // unchanged and no dialog opens.
            SetTime("key_next_video_gift_time", DateTime.Now.AddSeconds(3));
            var coins = run.Text(Coins);
            run.Run("call MainController.ActionOpenDayGiftBox", "call MainController.ActionOpenVideoGiftBox", "wait 1");
            Assert.Equal(coins, run.Text(Coins));
            Assert.False(run.Shown("MainController/goGiftDialog"));

            // The countdown shows the time left as HH:MM:SS.
            var next = DateTime.Now.AddHours(1).AddMinutes(2).AddSeconds(3.5);
            // Planting a deadline 1:02:03.5 ahead tests the label format; after the 0.1 s wait
            // about 1:02:03.4 remains.
            SetTime("key_next_day_gift_time", next);
            run.Run("wait 0.1");
            var left = next - DateTime.Now;
            // The label may truncate or round up depending on when it was last drawn, so either
            // 01:02:03 or 01:02:04 is accepted.
            Assert.Contains(run.Text(DayGiftTime), new[] { Hms(left), Hms(left.Add(TimeSpan.FromSeconds(1))) });

            // Once the time has passed the box is ready again and gives a gift.
            SetTime("key_next_day_gift_time", DateTime.Now.AddSeconds(-1));
            // With the deadline one second in the past, the next update must hide the countdown
            // label.
            run.Run("wait 0.1");
            Assert.False(run.Shown(DayGiftTime));
            run.Run("call MainController.ActionOpenDayGiftBox", "wait 0.1");
            Assert.True(run.Shown("MainController/goGiftDialog"));
            // Opening the box now gives a gift, so the coin label must differ from the value saved
            // earlier.
            Assert.NotEqual(coins, run.Text(Coins));
        }
    }

    private static string Hms(TimeSpan span)
    {
        // Uses the Hours, Minutes and Seconds components, not totals, so a span of 25 hours would
        // print as 01:00:00; the countdowns here stay under a day.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
    }
}
