/*
 * Static flags for the game scene; Run records whether a new game was asked for and loads the
 * scene named Game.
 */
using UnityEngine.SceneManagement;

public class GameScene {
	
    private static string SCENE_NAME = "Game";

	public static bool NewGame = false;
	public static bool FromResume = false;

	public static void Run(bool newGame) {
		NewGame = newGame;

		SceneManager.LoadScene(SCENE_NAME);
	}

}
