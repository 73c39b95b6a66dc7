using System.Linq;
using UnityEngine;
using Xunit;

public class GameRulesTests
{
    static readonly int OK = MissionResponse.OK, GAMEOVER = MissionResponse.GAMEOVER;

    static GameObject Egg(string tag)
    {
        return new GameObject(tag) { tag = tag };
    }

    /// <summary>Hit, escape and empty-hit responses for one egg kind, then whether it still passes.</summary>
    static (int, int, int, bool) Judge(BaseLevelMission mission, string tag)
    {
        var egg = Egg(tag);
        // The tuple is evaluated left to right, so MissionCompleted sees the hit and escape just
        // judged.
        return (mission.CheckForHitEgg(egg), mission.CheckForEggEscaped(egg), mission.CheckForEmptyHit(), mission.MissionCompleted);
    }

    static GameRun GameScene()
    {
        var run = new GameRun(() => PlayerPrefs.SetInt("TUTORIAL_ALREADY_SHOWN", 1));
        run.Run("call MainController.ActionPlay", "wait 1");
        return run;
    }

    [Fact]
    public void MissionsAnswerHitsEscapesAndMissesByTheirRule()
    {
        Assert.Equal((OK, OK, OK, true), Judge(new DontMashXMission("Dave"), "Sammy"));
        Assert.Equal((GAMEOVER, OK, OK, false), Judge(new DontMashXMission("Dave"), "Dave"));
        Assert.Equal((OK, OK, OK, true), Judge(new MashAllXMission("Sammy"), "Dave"));
        Assert.Equal((OK, GAMEOVER, OK, false), Judge(new MashAllXMission("Sammy"), "Sammy"));
        Assert.Equal((OK, OK, OK, true), Judge(new MashAllEggsMission(new[] { "Frank", "Sammy" }), "Dave"));
        Assert.Equal((OK, GAMEOVER, OK, false), Judge(new MashAllEggsMission(new[] { "Frank", "Sammy" }), "Sammy"));
        Assert.Equal((OK, OK, GAMEOVER, true), Judge(new DontFailShotMission(), "Dave"));

        // Each Judge adds one hit, so the mission is completed after two hits, but not after one
        // or three.
        var exactly = new MashNEggsMission(2);
        Assert.Equal((OK, OK, OK, false), Judge(exactly, "Dave"));
        Assert.Equal((OK, OK, OK, true), Judge(exactly, "Sammy"));
        Assert.Equal((OK, OK, OK, false), Judge(exactly, "Frank"));

        // Only Willow counts, and the mission stays completed once two are reached.
        var atLeast = new MashXForYTimes("Willow", 2);
        Assert.Equal((OK, OK, OK, false), Judge(atLeast, "Willow"));
        Assert.Equal((OK, OK, OK, false), Judge(atLeast, "Dave"));
        Assert.Equal((OK, OK, OK, true), Judge(atLeast, "Willow"));
        Assert.Equal((OK, OK, OK, true), Judge(atLeast, "Willow"));
    }

    [Fact]
    public void AStageScoresItsEggsTimesTheMissionsKeptAndAFailedOneItsEggs()
    {
        int Score(int score, int eggs, bool completed, params bool[] missions)
        {
            GameModel.score = score;
            GameModel.eggs = eggs;
            GameModel.mission1Completed = missions[0];
            GameModel.mission2Completed = missions[1];
            GameModel.mission3Completed = missions[2];
            int result = GameUseCase.UpdateScore(completed);
            Assert.Equal(result, GameModel.score);
            return result;
        }
        // A completed stage adds its eggs times the missions kept: 10 + 10 × 3 = 40, and 10 + 7 ×
        // 1 = 17. A failed stage adds its eggs alone: 10 + 7 = 17.
        Assert.Equal(40, Score(10, 10, true, true, true, true));
        Assert.Equal(30, Score(10, 10, true, true, false, true));
        Assert.Equal(17, Score(10, 7, true, false, false, true));
        Assert.Equal(10, Score(10, 7, true, false, false, false));
        Assert.Equal(17, Score(10, 7, false, true, true, true));
    }

    [Fact]
    public void LosingALifeSpendsGameLivesFirstAndStopsAtZero()
    {
        GameModel.lives = 2;
        GameModel.gameLives = 1;
        // The one game life goes first, leaving lives at 2. Lives then fall to 0 and no lower.
        Assert.Equal(2, GameUseCase.LostLife());
        Assert.Equal((2, 0), (GameModel.lives, GameModel.gameLives));
        Assert.Equal(1, GameUseCase.LostLife());
        Assert.Equal(0, GameUseCase.LostLife());
        Assert.Equal(0, GameUseCase.LostLife());
        Assert.Equal((0, 0), (GameModel.lives, GameModel.gameLives));
    }

    [Fact]
    public void TheResumePriceStartsAtOneHundredAndGrowsByOneHundredPerResume()
    {
        using (var run = GameScene())
        {
            Assert.Equal(100, GameModel.coinsForResume);
            var presenter = run.Find<GameController>().Presenter;
            PlayerPrefs.SetInt("player_coins", 250);
            GameModel.coins = 60;
            // 250 stored + 60 run coins − 100 = 210, and the price becomes 200. The next resume
            // gives 210 − 200 = 10, so the 60 count only once.
            presenter.ResumeWithCoins();
            Assert.Equal((210, 200), (PlayerPrefs.GetInt("player_coins"), GameModel.coinsForResume));
            presenter.ResumeWithCoins();
            Assert.Equal((10, 300), (PlayerPrefs.GetInt("player_coins"), GameModel.coinsForResume));
            // 10 coins cannot pay 300, so nothing changes and the Store scene opens on the next
            // frame.
            presenter.ResumeWithCoins();
            Assert.Equal((10, 300), (PlayerPrefs.GetInt("player_coins"), GameModel.coinsForResume));
            Assert.Contains("[scene] Store", run.Run("wait 1"));
            GameUseCase.StartNewGame();
            Assert.Equal(100, GameModel.coinsForResume);
        }
    }

    static (int, int, int, int, bool, int, float) Run()
    {
        return (GameModel.stage, GameModel.score, GameModel.lives, GameModel.gameLives, GameModel.video2Enabled, GameModel.coinsForResume, GameModel.speedLevelStage);
    }

    static void SetRun(int stage, int score, int lives, int gameLives, bool video2, int price, float speed)
    {
        (GameModel.stage, GameModel.score, GameModel.lives, GameModel.gameLives) = (stage, score, lives, gameLives);
        (GameModel.video2Enabled, GameModel.coinsForResume, GameModel.speedLevelStage) = (video2, price, speed);
    }

    [Fact]
    public void ASavedGameIsAStageAboveZeroAndLoadsAsSaved()
    {
        using (var run = new GameRun())
        {
            Assert.False(GameUseCase.HaveSavedGame());
            // A stored stage of -1 or 0 is not a saved game.
            foreach (var stage in new[] { -1, 0 })
            {
                PlayerPrefs.SetInt("SAVE_GAME_STAGE", stage);
                Assert.False(GameUseCase.HaveSavedGame());
            }
            SetRun(5, 321, 2, 1, false, 300, 1.4f);
            GameUseCase.SaveGame();
            Assert.True(GameUseCase.HaveSavedGame());
            SetRun(9, 0, 0, 0, true, 100, 1f);
            GameUseCase.LoadGame();
            Assert.Equal((5, 321, 2, 1, false, 300, 1.4f), Run());

            // A new game clears the save, so loading gives the defaults: stage -1, price 100,
            // speed 1.
            GameUseCase.StartNewGame();
            Assert.False(GameUseCase.HaveSavedGame());
            GameUseCase.LoadGame();
            Assert.Equal((-1, 0, 0, 0, false, 100, 1f), Run());
        }
    }

    [Fact]
    public void StagesCycleBackToTheFirstAfterTheLast()
    {
        // There are 35 stages, and stage n uses (n − 1) mod 35 + 1, so 72 gives 2.
        Assert.Same(StageRepository.GetLevelModel(1), StageRepository.GetLevelModel(36));
        Assert.Same(StageRepository.GetLevelModel(35), StageRepository.GetLevelModel(70));
        Assert.Same(StageRepository.GetLevelModel(2), StageRepository.GetLevelModel(72));
        Assert.NotSame(StageRepository.GetLevelModel(1), StageRepository.GetLevelModel(35));
    }

    /// <summary>Exposes the generator's pick, as LevelGeneratorRow makes it for each lane.</summary>
    class Picker : LevelGeneratorRow
    {
        public Picker(LevelModel level, LevelGeneratorListener listener) : base(level, listener) { }

        public string Pick()
        {
            var egg = getEggObject();
            return egg == null ? "none" : egg.tag;
        }
    }

    [Fact]
    public void EggsAreChosenByWeightWithOneLucyALevel()
    {
        using (var run = GameScene())
        {
            var mission = new MissionModel(MissionModel.MissionType.DONT_FAIL_A_SHOT, global::Egg.All);
            var level = new LevelModel(mission, mission, mission) { DaveWeight = 3, SammyWeight = 1, LucyWeight = 1, MaxNumLucy = 2 };
            // A fixed seed keeps the counts within their ranges on every run.
            UnityEngine.Random.InitState(11);
            var picker = new Picker(level, run.Find<GameController>().Presenter);
            var picks = Enumerable.Range(0, 5000).Select(i => picker.Pick()).ToList();
            // Out of a total weight of 5, Dave takes 3/5 of 5000 ≈ 3000 and Sammy 1/5 ≈ 1000.
            // Lucy's 1/5 yields one Lucy and then no egg, though MaxNumLucy is 2.
            Assert.InRange(picks.Count(p => p == "Dave"), 2800, 3200);
            Assert.InRange(picks.Count(p => p == "Sammy"), 900, 1100);
            Assert.Equal(1, picks.Count(p => p == "Lucy"));
            Assert.InRange(picks.Count(p => p == "none"), 900, 1100);
            Assert.Empty(picks.Except(new[] { "Dave", "Sammy", "Lucy", "none" }));
        }
    }

    [Fact]
    public void EveryThirdGameHasAnInterstitialUnlessFullVersion()
    {
        using (var run = new GameRun())
        {
            // Every third call answers true, and the counter is back at 0 after the sixth.
            Assert.Equal(new[] { false, false, true, false, false, true }, Enumerable.Range(0, 6).Select(i => ApplicationRepository.HaveInterstitial()));
            Assert.Equal(0, PlayerPrefs.GetInt(ApplicationRepository.KEY_NUM_GAME_FOR_INTERSTITIAL, -1));
            ApplicationRepository.HaveInterstitial();
            ApplicationRepository.SetFullVersion(true);
            // With the full version no interstitial is given, and the counter stays at 1.
            Assert.False(ApplicationRepository.HaveInterstitial());
            Assert.False(ApplicationRepository.HaveInterstitial());
            Assert.Equal(1, PlayerPrefs.GetInt(ApplicationRepository.KEY_NUM_GAME_FOR_INTERSTITIAL, -1));
        }
    }
}
