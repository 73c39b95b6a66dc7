/*
 * Wraps Firebase Analytics in a lazily created singleton that checks Firebase dependencies once
 * and then sends gameplay and menu actions as named analytics events. The first read of Instance
 * builds the object and starts an asynchronous dependency check. Until that check reports
 * Available, the guarded methods drop their events. Methods taking an int attach it as one named
 * parameter.
 */
using Firebase;
using Firebase.Analytics;
using UnityEngine;

public class TrackingRepository {

    private static TrackingRepository instance;

    public static TrackingRepository Instance {
        get {
            Debug.Log ("FIREBASE Instance: " + instance);

            // Init only starts asynchronous work, so the first caller gets an instance whose
            // events are not yet sent.
            if (instance == null) {
                instance = new TrackingRepository ();
                instance.Init ();
                Debug.Log ("FIREBASE new Instance");
            }
            return instance;
        }
    }

    /// <summary>
    /// Holds UnavailableOther until the dependency check finishes and overwrites it with the real
    /// result.
    /// </summary>
    DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    /// <summary>
    /// Becomes true only when the status is Available. It gates every event method that checks it.
    /// </summary>
    bool initialized = false;

    void Init () {
        // The continuation runs once the check completes. Any status other than Available is
        // logged as an error, and initialized stays false.
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
              dependencyStatus = task.Result;
              if (dependencyStatus == DependencyStatus.Available) {
                Debug.Log("FIREBASE Enabling data collection.");
                FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
                                    initialized = true;
              } else {
                Debug.LogError(
                  "FIREBASE Could not resolve all Firebase dependencies: " + dependencyStatus);
              }
            });
    }

    /// <summary>
    /// An event raised before initialization completes is discarded, not queued.
    /// </summary>
    public void GameStart () {
        if (initialized) {
            FirebaseAnalytics.LogEvent ("game_start");
        }
    }

    public void GameResume () {
        if (initialized) {
            FirebaseAnalytics.LogEvent ("game_resume");
        }
    }

    public void GameStageCompleted (int stage) {
        if (initialized) {
            // For example, GameStageCompleted(3) logs "game_stage_completed" with stage = 3.
            FirebaseAnalytics.LogEvent ("game_stage_completed", "stage", stage);
        }
    }

    public void GameCompleted (int score) {
        if (initialized) {
            FirebaseAnalytics.LogEvent ("game_completed", "score", score);
        }
    }

    public void GameVideoResume () {
        if (initialized) {
            FirebaseAnalytics.LogEvent ("game_video_resume");
        }
    }

    public void GameCoinsResume (int coins) {
        // Unlike the other methods, this call does not check initialized.
        FirebaseAnalytics.LogEvent ("game_coins_resume", "coins", coins);
    }

    public void VideoGift () {
        if (initialized) {
            FirebaseAnalytics.LogEvent ("video_gift");
        }
    }

    public void DayGift () {
        if (initialized) {
            FirebaseAnalytics.LogEvent ("day_gift");
        }
    }

    public void OpenMoreGames () {
        if (initialized) {
            FirebaseAnalytics.LogEvent ("open_more_games");
        }
    }

    public void OpenSocialLeaderboard () {
        if (initialized) {
            FirebaseAnalytics.LogEvent ("open_social_leaderboard");
        }
    }

    public void OpenTutorial () {
        if (initialized) {
            FirebaseAnalytics.LogEvent ("open_tutorial");
        }
    }

    public void OpenShop () {
        if (initialized) {
            FirebaseAnalytics.LogEvent ("open_shop");
        }
    }

    public void OpenCast () {
        if (initialized) {
            FirebaseAnalytics.LogEvent ("open_cast");
        }
    }

}
