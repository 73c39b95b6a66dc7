/*
 * Shows a modal confirm dialog for buying a power-up pack. ShowDialog activates the dialog, writes
 * the price, fills the count badge of the one image matching the type, then plays DialogShow at
 * double speed. HideDialog either hides at once or plays DialogHide and lets a coroutine wait for
 * that clip to end before deactivating. Both hide paths switch off all three images, so the next
 * ShowDialog shows only the image it turns on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BuyPowerUpsDialog : MonoBehaviour
{
    public Text priceText;
    public GameObject bombImage;
    public GameObject comboImage;
    public GameObject slowPowerImage;
    
    /// <summary>
    /// Assigned only in ShowDialog, so an animated hide relies on the dialog having been shown
    /// first.
    /// </summary>
    private Animator animator;

    void Start()
    {

    }

    public void ShowDialog(PowerUp.Type type, int count, int price)
    {
        this.gameObject.SetActive(true);
        priceText.text = price.ToString();

        // A type with no case here shows no image, though the price and animation are still set.
        switch (type)
        {
            case PowerUp.Type.Bomb:
                {
                    bombImage.SetActive(true);
                    // Each image holds a child named NumText whose Text shows the count, e.g.
                    // count 3 gives "x3".
                    bombImage.transform.Find("NumText").gameObject.GetComponent<Text>().text = "x" + count;
                    break;
                }
            case PowerUp.Type.SlowPower:
                {
                    slowPowerImage.SetActive(true);
                    slowPowerImage.transform.Find("NumText").gameObject.GetComponent<Text>().text = "x" + count;
                    break;
                }
            case PowerUp.Type.ComboPower:
                {
                    comboImage.SetActive(true);
                    comboImage.transform.Find("NumText").gameObject.GetComponent<Text>().text = "x" + count;
                    break;
                }
        }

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
        bombImage.SetActive(false);
        slowPowerImage.SetActive(false);
        comboImage.SetActive(false);
    }

    private IEnumerator OnAnimationCloseCompleted()
    {
        // Waits one frame so the Play call has taken effect before the clip is read, then polls
        // once per frame until the current clip on layer 0 is no longer DialogHide or the layer
        // reports no clip.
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
        bombImage.SetActive(false);
        slowPowerImage.SetActive(false);
        comboImage.SetActive(false);
    }
}
