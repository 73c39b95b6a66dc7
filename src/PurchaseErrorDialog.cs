/*
 * Error dialog shown after a failed purchase, with the same show and hide flow as the store's
 * other dialogs. It activates and plays DialogShow at speed 2, then either deactivates at once or
 * plays DialogHide and deactivates from a coroutine when that clip ends.
 */
using System.Collections;
using UnityEngine;

public class PurchaseErrorDialog : MonoBehaviour
{
    /// <summary>
    /// Filled in by ShowDialog; HideDialog(true) needs it.
    /// </summary>
    private Animator animator;

    void Start()
    {

    }

    public void ShowDialog()
    {
        this.gameObject.SetActive(true);

        animator = GetComponent<Animator>();
        animator.speed = 2f;
        animator.Play("DialogShow");
    }

    public void HideDialog()
    {
        HideDialog(false);
    }

    public void HideDialog(bool animated)
    {
        if (animated)
        {
            animator.speed = 1f;
            animator.Play("DialogHide");

            StartCoroutine(OnAnimationCloseCompleted());
            return;
        }

        this.gameObject.SetActive(false);
    }

    private IEnumerator OnAnimationCloseCompleted()
    {
        // Skips a frame, then loops each frame while the current clip on layer 0 is DialogHide,
        // leaving early if the layer has no clip.
        yield return null;

        string animName = animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        while (animName == "DialogHide")
        {
            AnimatorClipInfo[] aInfo = animator.GetCurrentAnimatorClipInfo(0);

            if (aInfo.Length == 0)
            {
                break;
            }

            animName = aInfo[0].clip.name;
            yield return null;
        }

        this.gameObject.SetActive(false);
    }
}
