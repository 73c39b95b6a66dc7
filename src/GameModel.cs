/*
 * Holds the running game's state in static fields that every user of the class shares, with no
 * instance needed. The class has no methods, so nothing here resets the fields. Their starting
 * values come from field initializers, two of them read from ApplicationRepository.
 */
using System;

public class GameModel
{

	public static int score;
	public static int lives;
	public static int gameLives;
	public static int coins;
	public static bool isNewRecord;
    
    public static int stage = 1;

    public static bool video1Enabled = true;
    public static bool video2Enabled = true;
    public static bool video3Enabled = true;
    /// <summary>
    /// A copy of the constant that can be changed during a game.
    /// </summary>
    public static int coinsForResume = ApplicationRepository.coinsForResume;

    public static float speedLevelStage = ApplicationRepository.GameSpeedStageStart;
    public static float Progress = 0;
    public static float slowPowerValue = 1.0f;
    public static bool isComboPowerEnabled = false;
    public static int eggs = 0;
    public static int coinsToAdd = 100;

    public static bool mission1Completed = true;
    public static bool mission2Completed = true;
    public static bool mission3Completed = true;
    public static bool eggSoundLocked = false;
}
