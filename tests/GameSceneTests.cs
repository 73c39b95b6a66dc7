using UnityEngine;
using Xunit;

public class GameSceneTests
{
    [Fact]
    public void CompletingAStageShowsStarsScoreAndSavesTheGame()
    {
        using (var run = new GameRun(() => PlayerPrefs.SetInt("TUTORIAL_ALREADY_SHOWN", 1)))
        {
            run.Run("call MainController.ActionPlay", "wait 1", "call GameController.PlayAction", "wait 3.2");
            run.Play("Dave", 30);
            Assert.True(run.Shown("GameController/completeDialog"));
            Assert.Equal(1, PlayerPrefs.GetInt("SAVE_GAME_STAGE", -1));
        }
    }
}
