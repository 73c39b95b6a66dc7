/*
 * Shows a price dialog and hides it again. ShowDialog writes the price, activates the object,
 * fetches the Animator and plays DialogShow at speed 2. HideDialog either deactivates at once or
 * plays DialogHide at speed 1, then deactivates once layer 0 leaves that clip.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BuyLifeDialog : MonoBehaviour
{
    public Text priceText;
    private Animator animator;

    void Start()
    {

    }
    public void ShowDialog(int price)
    {
        priceText.text = $"{price}";
        gameObject.SetActive(true);
        animator = GetComponent<Animator>();
        animator.speed = 2;
        animator.Play("DialogShow");
    }

    public void HideDialog()
    {
        HideDialog(false);
    }

    /// <summary>
    /// ShowDialog must run first, because only it assigns animator; an animated hide before then
    /// has no Animator to use.
    /// </summary>
    public void HideDialog(bool animated)
    {
        if(animated)
        {
            animator.speed = 1;
            animator.Play("DialogHide");
            StartCoroutine(OnAnimationCloseCompleted());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    IEnumerator OnAnimationCloseCompleted()
    {
        yield return null; //wait for animator to change state.

        var animName = animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;

        while (animName == "DialogHide")
        {
            var info = animator.GetCurrentAnimatorClipInfo(0);
            if (info.Length == 0)
            {
                break;
            }
            animName = info[0].clip.name;
            yield return null;
        }

        gameObject.SetActive(false);
    }
}
