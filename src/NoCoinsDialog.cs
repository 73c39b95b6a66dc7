/*
 * Shows and hides a plain dialog through its Animator. ShowDialog activates it and plays
 * DialogShow at double speed, while HideDialog(true) plays DialogHide at normal speed and a
 * coroutine deactivates the object once that clip stops being current.
 */
using System.Collections;
using UnityEngine;

public class NoCoinsDialog : MonoBehaviour
{
    /// <summary>
    /// Set only in ShowDialog, so an animated hide expects ShowDialog to have run.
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
        // One frame passes before reading the clip so the hide animation has started.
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
