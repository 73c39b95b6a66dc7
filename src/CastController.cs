/*
 * Runs the Cast scene: it fades in on start, and on Escape or the close action it plays a click,
 * then fades out and loads the Main scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CastController : MonoBehaviour
{
	public FadeController fadeController;
	public ScrollViewController scrollViewController;
	public UIFXController uifxController;

	void Start()
	{
		fadeController.In();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			CloseAction();
		}
	}

	public void CloseAction()
	{
		uifxController.ButtonClick();
		fadeController.SetOnFadeOutCompleteAction(obj =>
		{
			SceneManager.LoadScene("Main");
		}).Out();
	}
}
