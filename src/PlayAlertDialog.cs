/*
 * Shows and hides a dialog through its Animator. ShowDialog activates the object and plays
 * DialogShow at double speed. HideDialog either deactivates the object at once or plays DialogHide
 * and lets a coroutine deactivate it once that clip is no longer current.
 */
using System.Collections;
using UnityEngine;

public class PlayAlertDialog : MonoBehaviour
{
    public UIFXController uifxController;

    /// <summary>
    /// Fetched in ShowDialog, so an animated HideDialog needs ShowDialog to have run first.
    /// </summary>
    private Animator animator;

    public void ShowDialog()
    {
        gameObject.SetActive(true);
        animator = GetComponent<Animator>();

        animator.speed = 2f;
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
        // Attende un frame prima di leggere le animazioni attivate
        yield return null;

        string animName = animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        // The loop ends when the current clip is no longer DialogHide, or when no clip info is
        // left.
        while (animName == "DialogHide")
        {
            // Controllo che non siano rimaste animazioni attive
            AnimatorClipInfo[] current = animator.GetCurrentAnimatorClipInfo(0);
            if (current.Length == 0) break;

            animName = current[0].clip.name;
            yield return null;
        }

        // Nasconde il Dialog
        gameObject.SetActive(false);
    }
}
