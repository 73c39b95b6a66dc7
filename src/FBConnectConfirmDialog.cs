/*
 * Shows and hides a confirmation panel by animation. ShowDialog activates the object, fetches its
 * Animator and plays DialogShow at double speed. HideDialog plays a click, then either deactivates
 * at once or plays DialogHide and leaves a coroutine to deactivate once that clip stops being
 * current. An animated hide needs the Animator that ShowDialog stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FBConnectConfirmDialog : MonoBehaviour
{

    public UIFXController uifxController;

    private Animator animator;

    public void ShowDialog()
    {
        gameObject.SetActive(true);
        animator = GetComponent<Animator>();
        animator.speed = 2;
        animator.Play("DialogShow");
    }

    public void HideDialog()
    {
        // HideDialog(bool) plays the click.
        HideDialog(false);
    }

    public void HideDialog(bool animated)
    {
        uifxController.ButtonClick();
        if (animated)
        {
            animator.Play("DialogHide");
            StartCoroutine(OnAnimationCloseCompleted());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private IEnumerator OnAnimationCloseCompleted()
    {
        yield return null;  // spacer frame
        var animName = animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        while (animName == "DialogHide")
        {
            var animInfo = animator.GetCurrentAnimatorClipInfo(0);
            if(animInfo.Length == 0)
                break;                
            animName = animInfo[0].clip.name;
            yield return null;  // spacer frame
        }

        gameObject.SetActive(false);
    }
}
