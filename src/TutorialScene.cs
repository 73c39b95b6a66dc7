using UnityEngine.SceneManagement;


public class TutorialScene
{
    static string SCENE_NAME = "Tutorial";
    /// <summary>
    /// Chooses where the tutorial goes when it closes: the game on a first play, otherwise the Main
    /// scene.
    /// </summary>
    public static bool NextSceneIsGame;

    /// <summary>
    /// Load Tutorial Scene 
    /// </summary>
    public static void RunFromSettings()
    {
        TutorialScene.NextSceneIsGame = false;
        SceneManager.LoadScene(SCENE_NAME);
    }

    /// <summary>
    /// Load Tutorial Scene for the first time the user plays
    /// </summary>
    public static void RunFirstGame()
    {
        TutorialScene.NextSceneIsGame = true;
        SceneManager.LoadScene(SCENE_NAME);
    }
}
