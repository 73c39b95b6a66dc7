/*
 * Keeps app settings in PlayerPrefs and holds fixed game tuning numbers. Full version, sound and
 * music are stored as the integers 1 or 0 under string keys, and any stored value other than 1
 * reads back as false. HaveInterstitial keeps a play counter under its own key and decides when a
 * full-screen ad is due. It never shows one in the full version. GameModel takes two of its
 * starting values from the constants below.
 */
using UnityEngine;

public class ApplicationRepository {

	public const string KEY_FULL_VERSION 	= "full_version";
	private const string KEY_AUDIO_ENABLED 	= "audio_enabled";
	private const string KEY_MUSIC_ENABLED 	= "music_enabled";

    public const string KEY_NUM_GAME_FOR_INTERSTITIAL = "num_game_for_interstitial";

	const string ADMOB_ANDROID_ID = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";
    const string ADMOB_ANDROID_BANNER_HOME_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    const string ADMOB_ANDROID_GAMEOVER_INTERSTITIAL_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    const string ADMOB_ANDROID_VIDEO_REWARD_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

    const string ADMOB_IOS_ID = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";
    const string ADMOB_IOS_BANNER_HOME_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    const string ADMOB_IOS_GAMEOVER_INTERSTITIAL_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    const string ADMOB_IOS_VIDEO_REWARD_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

	public static bool IsFullVersion (){
		// With no stored key the default 0 applies, so the full version stays off until
		// SetFullVersion(true) is called.
		return (PlayerPrefs.GetInt(ApplicationRepository.KEY_FULL_VERSION, 0) == 1);
	}

	public static void SetFullVersion (bool fullVersion){
		PlayerPrefs.SetInt(ApplicationRepository.KEY_FULL_VERSION, (fullVersion ? 1 : 0));
	}

	public static bool IsAudioEnabled (){
		// Sound and music count as on until the player turns them off, because a missing key
		// defaults to 1.
		return (PlayerPrefs.GetInt(ApplicationRepository.KEY_AUDIO_ENABLED, 1) == 1);
	}

	public static void SetAudioEnabled (bool enabled){
		PlayerPrefs.SetInt(ApplicationRepository.KEY_AUDIO_ENABLED, (enabled ? 1 : 0));
	}

	public static bool IsMusicEnabled (){
		return (PlayerPrefs.GetInt(ApplicationRepository.KEY_MUSIC_ENABLED, 1) == 1);
	}

	public static void SetMusicEnabled (bool enabled){
		PlayerPrefs.SetInt(ApplicationRepository.KEY_MUSIC_ENABLED, (enabled ? 1 : 0));
	}

	public static string GetAdMobId (){
        return ApplicationRepository.ADMOB_ANDROID_ID;
	}

    public static string GetAdMobBannerHomeId()
    {
        return ApplicationRepository.ADMOB_ANDROID_BANNER_HOME_ID;
    }

    public static string GetAdMobGameOverInterstitiald()
    {
        return ApplicationRepository.ADMOB_ANDROID_GAMEOVER_INTERSTITIAL_ID;
    }

    public static string GetAdMobVideoRewardId()
    {
        return ApplicationRepository.ADMOB_ANDROID_VIDEO_REWARD_ID;
    }

    /// <summary>
    /// Each call counts one game. The stored count is raised by one. Once it reaches
    /// NumGameForInterstitial, the count is reset to 0 and the call returns true. With the value 3
    /// and a fresh counter, calls return false, false, true and then repeat. In the full version
    /// the counter is left untouched and the answer is always false.
    /// </summary>
    public static bool HaveInterstitial()
    {
        if (!IsFullVersion())
        {
            int numGame = PlayerPrefs.GetInt(ApplicationRepository.KEY_NUM_GAME_FOR_INTERSTITIAL, 0);
            numGame++;
            if (numGame < NumGameForInterstitial)
            {
                PlayerPrefs.SetInt(ApplicationRepository.KEY_NUM_GAME_FOR_INTERSTITIAL, numGame);

                return false;
            }
            else
            {
                PlayerPrefs.SetInt(ApplicationRepository.KEY_NUM_GAME_FOR_INTERSTITIAL, 0);

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Starts a new cycle, so the next true needs NumGameForInterstitial more calls to
    /// HaveInterstitial.
    /// </summary>
    public static void ResetInterstitialCounter()
    {
        PlayerPrefs.SetInt(ApplicationRepository.KEY_NUM_GAME_FOR_INTERSTITIAL, 0);
    }

    /**
	 * GAME CONSTS
	 */

    public const int DefaultCoins 		= 20;
    public const int DefaultLife 		= 1;
    public const int MaxLife    		= 10;

    /// <summary>
    /// GameModel copies this into its own static field, so the copy can change during play while
    /// the constant does not.
    /// </summary>
    public const int coinsForResume     = 100;

    public const int DefaultNumBomb = 10;
    public const int DefaultNumComboPower = 10;
    public const int DefaultNumSlowPower = 10;

    public const int NumGameForInterstitial = 3;

    // Le configurazioni della velocità e della generazione delle uova robe lì.
    public const float GameSpeedMin 			= 18.0f;
    public const float GameSpeedMax 			= 20.0f;
    public const float LineGenerationTimeStart  = 0.78f;
    public const float LineGenerationTimeEnd    = 0.62f;
    public const float GameAnimSpeedMin 		= 1.13f;
    public const float GameAnimSpeedMax 		= 1.36f;

	public const float GameSpeedStageStart 		= 1.0f;
	public const float GameSpeedStageMax 		= 2.0f;
	/// <summary>
	/// Fifteen increments of 1/15 take the stage from GameSpeedStageStart 1.0 to GameSpeedStageMax
	/// 2.0.
	/// </summary>
	public const float GameSpeedStageIncrement 	= 1.0f / 15.0f;
}
