/*
 * Static helper that switches to the scene named Cast.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class CastSceneController
{
	static string SCENE_NAME = "Cast";

	public static void Run()
	{
		SceneManager.LoadScene(SCENE_NAME);
	}
}
