using UnityEngine.SceneManagement;

public class StoreScene
{
    static string SCENE_NAME = "Store";
    public enum StoreScenePanel {PowerUps, Life, Coins, FullVersion}
    /// <summary>
    /// Static fields carry state across the scene load, since the Store scene reads them after
    /// LoadScene.
    /// </summary>
    public static StoreScenePanel ActivePanel;
    public static string BackScene;

    /// <summary>
    /// Load Scene 
    /// </summary>
    public static void Run()
    {
        StoreScene.ActivePanel = StoreScenePanel.PowerUps;
        // The name is read before LoadScene so it records the scene the player came from.
        StoreScene.BackScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene(SCENE_NAME);
    }

    /// <summary>
    /// Load Scene and open specific panel
    /// </summary>
    /// <param name="panel">the panel to open</param>
    public static void Run(StoreScenePanel panel)
    {
        StoreScene.ActivePanel = panel;
        StoreScene.BackScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene(SCENE_NAME);
    }

    /// <summary>
    /// Load Scene and open life panel
    /// </summary>
    public static void RunAtLifePanel()
    {
        StoreScene.ActivePanel = StoreScenePanel.Life;
        StoreScene.BackScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene(SCENE_NAME);
    }

    /// <summary>
    /// Load Scene and open coins panel
    /// </summary>
    public static void RunAtCoinsPanel()
    {
        StoreScene.ActivePanel = StoreScenePanel.Coins;
        StoreScene.BackScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene(SCENE_NAME);
    }
}
