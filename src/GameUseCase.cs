/*
 * Keeps a run's state in the static GameModel fields and mirrors part of it in PlayerPrefs so that
 * an unfinished run can be resumed. StartNewGame first wipes the stored save through EndGame and
 * then seeds fresh values, while StartSavedGame reads values back through LoadGame; both reset the
 * per-stage fields and end in InitGame. NewStage and ReloadStage reset the same per-stage fields
 * between stages, and NewStage also advances the stage and the speed. Score and lives change
 * through UpdateScore and LostLife, and are persisted by SaveGame or UpdateLives.
 */
using System;
using PG;
using SavingSystem;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public static class GameUseCase {

  /// <summary>
  /// SaveGame, LoadGame, EndGame and UpdateLives all share these keys, so renaming one leaves
  /// values already stored on a device unread.
  /// </summary>
  private const string KEY_SAVE_GAME_STAGE = "SAVE_GAME_STAGE";
  private const string KEY_SAVE_GAME_SCORE = "SAVE_GAME_SCORE";
  private const string KEY_SAVE_GAME_LIVES = "SAVE_GAME_LIVES";
  private const string KEY_SAVE_GAME_EXTRA_LIVES = "SAVE_GAME_EXTRA_LIVES";
  private const string KEY_VIDEO_1_ENABLED = "VIDEO_1_ENABLED";
  private const string KEY_VIDEO_2_ENABLED = "VIDEO_2_ENABLED";
  private const string KEY_VIDEO_3_ENABLED = "VIDEO_3_ENABLED";
  private const string KEY_SAVE_GAME_COINS_FOR_RESUME = "SAVE_GAME_COINS_FOR_RESUME";
  /// <summary>
  /// This key is written with SetFloat and read with GetFloat, unlike the others, which are ints.
  /// </summary>
  private const string KEY_SPEED_LEVEL_STAGE = "GAME_SPEED_LEVEL_STAGE";

  public static void StartNewGame () {
    // Clearing the save first makes HaveSavedGame return false until SaveGame runs again.
    EndGame();
    PlayerRepository playerRepository = new PlayerRepository();
    GameModel.stage = 0;
    GameModel.score = 0;
    GameModel.lives = playerRepository.GetLife();
    GameModel.gameLives = 0;
    GameModel.video1Enabled = true;
    GameModel.video2Enabled = true;
    GameModel.video3Enabled = true;
    GameModel.coins = 0;
    GameModel.Progress = 0;
    GameModel.speedLevelStage = ApplicationRepository.GameSpeedStageStart;
    GameModel.isComboPowerEnabled = false;
    GameModel.slowPowerValue = 1f;
    GameModel.isNewRecord = false;
    GameModel.eggs = 0;
    GameModel.coinsForResume = ApplicationRepository.coinsForResume;
    GameModel.mission1Completed = true;
    GameModel.mission2Completed = true;
    GameModel.mission3Completed = true;
    GameModel.eggSoundLocked = false;
    InitGame();
  }
  public static void StartSavedGame () {
    // LoadGame already calls InitGame; the resets below also clear the per-stage fields that the
    // save does not hold, such as eggs and missions.
    LoadGame();
    GameModel.coins = 0;
    GameModel.Progress = 0;
    GameModel.isComboPowerEnabled = false;
    GameModel.slowPowerValue = 1f;
    GameModel.isNewRecord = false;
    GameModel.eggs = 0;
    GameModel.mission1Completed = true;
    GameModel.mission2Completed = true;
    GameModel.mission3Completed = true;
    GameModel.eggSoundLocked = false;
    Debug.Log("Start saveg game, stage: "+GameModel.stage);
    InitGame();
  }

  public static void NewStage () {
    GameModel.stage += 1;
    Debug.Log("NewStage: "+GameModel.stage);
    GameModel.coins = 0;
    GameModel.Progress = 0;
    GameModel.isComboPowerEnabled = false;
    GameModel.slowPowerValue = 1f;
    GameModel.eggs = 0;
    // With an increment of 0.5 and a max of 2, a value of 1.8 becomes 2.3 and is clamped to 2.
    GameModel.speedLevelStage += ApplicationRepository.GameSpeedStageIncrement;
    if (GameModel.speedLevelStage > ApplicationRepository.GameSpeedStageMax)
      GameModel.speedLevelStage = ApplicationRepository.GameSpeedStageMax;
    GameModel.mission1Completed = true;
    GameModel.mission2Completed = true;
    GameModel.mission3Completed = true;
    GameModel.eggSoundLocked = false;
  }

  public static void ReloadStage () {
    GameModel.coins = 0;
    GameModel.Progress = 0;
    GameModel.isComboPowerEnabled = false;
    GameModel.slowPowerValue = 1f;
    GameModel.eggs = 0;
    GameModel.mission1Completed = true;
    GameModel.mission2Completed = true;
    GameModel.mission3Completed = true;
    GameModel.eggSoundLocked = false;
  }

  public static int UpdateScore (bool stageCompleted) {
    int scoreOld = GameModel.score;
    if (stageCompleted) {
      // Eggs are multiplied by the number of completed missions (0 to 3), so 10 eggs with all
      // three missions add 30, and with none they add nothing. Eggs are not cleared here.
      GameModel.score = scoreOld + (GameModel.eggs * GetNumMissionCompleted());
    } else {
      GameModel.score = scoreOld + GameModel.eggs;
    }
    return GameModel.score;
  }
    /// <summary>
    /// Extra lives in gameLives are spent before lives, and neither goes below zero. For example,
    /// gameLives 1 and lives 2 become 0 and 2, and the method returns 2. With both at zero, nothing
    /// changes and it returns 0.
    /// </summary>
    public static int LostLife () {
    if (GameModel.gameLives > 0)
    {
      GameModel.gameLives -= 1;
    }
    else if (GameModel.lives > 0)
      GameModel.lives -= 1;
    return GameModel.lives + GameModel.gameLives;
  }

  public static int GetNumMissionCompleted () {
    return
      (GameModel.mission1Completed ? 1 : 0) +
      (GameModel.mission2Completed ? 1 : 0) +
      (GameModel.mission3Completed ? 1 : 0)
    ;
  }

  public static bool HaveSavedGame () {
    // A missing key reads as -1, and EndGame stores -1, so both mean no save. A stored stage of 0
    // also counts as no save.
    return PlayerPrefs.GetInt(KEY_SAVE_GAME_STAGE, -1) > 0;
  }

  public static int GetSavedStage () {
    // A missing key defaults to 1 here, unlike the -1 that HaveSavedGame uses.
    return PlayerPrefs.GetInt(KEY_SAVE_GAME_STAGE, 1);
  }

  public static int GetSavedScore () {
    return PlayerPrefs.GetInt(KEY_SAVE_GAME_SCORE, 0);
  }

  public static void SaveGame () {
    Debug.Log("SaveGame game, stage: "+GameModel.stage);
    PlayerPrefs.SetInt(KEY_SAVE_GAME_STAGE, GameModel.stage);
    PlayerPrefs.SetInt(KEY_SAVE_GAME_SCORE, GameModel.score);
    PlayerPrefs.SetInt(KEY_SAVE_GAME_LIVES, GameModel.lives);
    PlayerPrefs.SetInt(KEY_SAVE_GAME_EXTRA_LIVES, GameModel.gameLives);
    PlayerPrefs.SetInt(KEY_VIDEO_1_ENABLED, GameModel.video1Enabled ? 1 : 0);
    PlayerPrefs.SetInt(KEY_VIDEO_2_ENABLED, GameModel.video2Enabled ? 1 : 0);
    PlayerPrefs.SetInt(KEY_VIDEO_3_ENABLED, GameModel.video3Enabled ? 1 : 0);
    // Coins, eggs, progress and the mission flags are not persisted.
    PlayerPrefs.SetInt(KEY_SAVE_GAME_COINS_FOR_RESUME, GameModel.coinsForResume);

    PlayerPrefs.SetFloat(KEY_SPEED_LEVEL_STAGE, GameModel.speedLevelStage);
  }

  public static void LoadGame () {
    GameModel.stage = PlayerPrefs.GetInt(KEY_SAVE_GAME_STAGE, 1);
    GameModel.score = PlayerPrefs.GetInt(KEY_SAVE_GAME_SCORE, 0);
    GameModel.lives = PlayerPrefs.GetInt(KEY_SAVE_GAME_LIVES, 1);
    GameModel.gameLives = PlayerPrefs.GetInt(KEY_SAVE_GAME_EXTRA_LIVES, 0);
    GameModel.video1Enabled = PlayerPrefs.GetInt(KEY_VIDEO_1_ENABLED, 1) == 1;
    GameModel.video2Enabled = PlayerPrefs.GetInt(KEY_VIDEO_2_ENABLED, 1) == 1;
    GameModel.video3Enabled = PlayerPrefs.GetInt(KEY_VIDEO_3_ENABLED, 1) == 1;
    GameModel.coinsForResume = PlayerPrefs.GetInt(KEY_SAVE_GAME_COINS_FOR_RESUME, ApplicationRepository.coinsForResume);

    // With no default given, a missing key reads as 0; EndGame stores the start speed so that the
    // key exists after a new game.
    GameModel.speedLevelStage = PlayerPrefs.GetFloat(KEY_SPEED_LEVEL_STAGE);
    Debug.Log("lives = "+GameModel.lives + ", game lives = "+GameModel.gameLives);
    InitGame();
  }

  public static void UpdateLives () {
    // Only the two life counts are written, so lives can be stored mid-stage without rewriting
    // stage or score.
    PlayerPrefs.SetInt(KEY_SAVE_GAME_LIVES, GameModel.lives);
    PlayerPrefs.SetInt(KEY_SAVE_GAME_EXTRA_LIVES, GameModel.gameLives);
  }

  public static void EndGame () {
    Debug.Log("END GAME NOOOO");
    // The video flags are stored as 0 below, so LoadGame would read them as false after this call.
    PlayerPrefs.SetInt(KEY_SAVE_GAME_STAGE, -1);
    PlayerPrefs.SetInt(KEY_SAVE_GAME_SCORE, 0);
    PlayerPrefs.SetInt(KEY_SAVE_GAME_LIVES, 0);
    PlayerPrefs.SetInt(KEY_SAVE_GAME_EXTRA_LIVES, 0);
    PlayerPrefs.SetInt(KEY_VIDEO_1_ENABLED, 0);
    PlayerPrefs.SetInt(KEY_VIDEO_2_ENABLED, 0);
    PlayerPrefs.SetInt(KEY_VIDEO_3_ENABLED, 0);
    PlayerPrefs.SetInt(KEY_SAVE_GAME_COINS_FOR_RESUME, ApplicationRepository.coinsForResume);
    PlayerPrefs.SetFloat(KEY_SPEED_LEVEL_STAGE, ApplicationRepository.GameSpeedStageStart);
  }

  /// <summary>
  /// Only these four fields are reset here; the callers reset the rest.
  /// </summary>
  private static void InitGame () {
    GameModel.Progress = 0;
    GameModel.isComboPowerEnabled = false;
    GameModel.isNewRecord = false;
    GameModel.coins = 0;
  }
}
