/*
 * Shows a confirm dialog by playing the show animation at double speed. It hides the dialog either
 * at once or by playing the hide animation at normal speed and waiting for it to finish before
 * deactivating. ShowDialog must run first, because it fetches the Animator that the hide path
 * uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExitConfirmDialog : MonoBehaviour
{
	private Animator animator;

	// Use this for initialization
	void Start () {
		
	}

    public void ShowDialog()
    {
        this.gameObject.SetActive(true);

        animator = GetComponent<Animator>();
		animator.speed = 2.0f;
        animator.Play("DialogShow");
    }

	public void HideDialog()
	{
		HideDialog(false);
	}

	public void HideDialog(bool animated) {
		if (animated) {
			// The speed reset is needed because ShowDialog left the Animator at 2.
			animator.speed = 1.0f;
			animator.Play("DialogHide");
			StartCoroutine (OnAnimationCloseCompleted ());
		} else {
			this.gameObject.SetActive(false);
		}
	}

	IEnumerator OnAnimationCloseCompleted () {
		yield return null;
		// Same polling as the result dialog: the object deactivates once the layer 0 clip is no
		// longer DialogHide or no clip is playing.
		string animName = animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;
		while (animName == "DialogHide") {
			AnimatorClipInfo[] clipInfo = animator.GetCurrentAnimatorClipInfo (0);
			if (clipInfo.Length == 0) {
				break;
			}
			animName = clipInfo [0].clip.name;
			yield return null;
		}

		this.gameObject.SetActive(false);
	}
}
