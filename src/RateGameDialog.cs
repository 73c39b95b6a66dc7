/*
 * A dialog that appears with a double-speed show animation. It hides either at once or after its
 * hide animation, and it plays a click sound when hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RateGameDialog : MonoBehaviour
{
    public UIFXController uifxController;
    private Animator animator;

    public void ShowDialog()
    {
        this.gameObject.SetActive(true);
        // The animator is fetched only here, so ShowDialog must run before HideDialog(true).
        this.animator = this.GetComponent<Animator>();
        this.animator.speed = 2;
        this.animator.Play("DialogShow");
    }

    /// <summary>
    /// The overload plays the click.
    /// </summary>
    public void HideDialog()
    {
        this.HideDialog(false);
    }

    public void HideDialog(bool animated)
    {
        this.uifxController.ButtonClick();
        if (animated)
        {
            this.animator.Play("DialogHide");
            StartCoroutine(OnAnimationCloseCompleted());
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    IEnumerator OnAnimationCloseCompleted()
    {
        // Waits one frame so Play has switched the state. Then it checks each frame until the
        // current clip is no longer DialogHide or no clip remains, and only then deactivates the
        // dialog.
        yield return null;

        string animName = this.animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        while(animName == "DialogHide")
        {
            AnimatorClipInfo[] clips = this.animator.GetCurrentAnimatorClipInfo(0);
            if (clips.Length <= 0)
            {
                break;
            }

            animName = clips[0].clip.name;

            yield return null;
        }

        this.gameObject.SetActive(false);
    }
}
