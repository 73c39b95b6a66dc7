/*
 * Confirms a Facebook logout in an animated panel. ShowDialog activates the object, stores its
 * Animator and plays DialogShow at double speed. Either HideDialog form plays a click first, then
 * the panel is deactivated immediately or after DialogHide, with a coroutine polling each frame
 * until that clip is no longer current. An animated hide depends on ShowDialog having run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FBLogoutConfirmDialog : MonoBehaviour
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
