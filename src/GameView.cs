/*
 * Declares the calls the game screen must answer: lives, coins and power-up counts, the power
 * buttons and progress bar, the missions, the mission, complete, game-over, resume, exit and
 * no-video dialogs, hit feedback, shop and sale, shake, and the moves to game over or the main
 * menu. UnityEngine is imported only for showHitEmpty's Vector3.
 */
using UnityEngine;

/// <summary>
/// What GamePresenter asks of the game screen; GameController implements it.
/// </summary>
public interface GameView
{
    void UpdateLives(int lives, int gameLives);

    void UpdateCoins(int coins, int gameCoins);

    void UpdatePowerUps(int bomb, int combo, int slow);

    void UpdateComboPowerButton(bool active, float level);

    void UpdateSlowPowerButton(bool active, float level);

    void UpdateGameProgressBar(float progress);

    void ShowMissionOnTopBar(LevelModel levelModel);

    void ShowMissionDialog(PlayerRepository playerRepository, LevelModel levelModel);

    void ShowNoVideoDialog();

    /// <summary>
    /// Takes the level, eggs and coins, one flag per mission, the starting and final score, and
    /// whether the score is a new record.
    /// </summary>
    void ShowCompleteDialog(LevelModel levelModel, int eggs, int coins, bool mission1Completed, bool mission2Completed, bool mission3Completed, int startScore, int finalScore, bool isNewRecord);

    void CloseCompleteDialog();

    void ShowGameOverDialog(int stage, int numEggs, int numCoins, int startScore, int score, bool isNewRecord);

    void CloseGameOverDialog();

    /// <summary>
    /// One enabled flag per video button, plus the price of resuming.
    /// </summary>
    void ShowResumeDialog(bool video1ButtonEnabled, bool video2ButtonEnabled, bool video3ButtonEnabled, int resumePrice);

    void CloseResumeDialog();

    void StopResumeCountdown();

    void ShowExitConfirmDialog();

    void showHitEmpty(Vector3 position);

    void failedMission1();

    void failedMission2();

    void failedMission3();

    void ShowShop(StoreScene.StoreScenePanel panel);

    void ShowSale();

    void HideSale();

    void Shake();

    void GameOver();

    void BackToMain();
}
