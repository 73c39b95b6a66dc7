/*
 * Fires the ShowFromDayBox or ShowFromVideoBox trigger on goGiftPanel's Animator, looking the
 * Animator up on each call.
 */
using UnityEngine;

public class GiftAnimationAction : MonoBehaviour
{
    public GameObject goGiftPanel;
    
    public void AnimStartShowFromDayBox() {
        goGiftPanel.GetComponent<Animator>().SetTrigger("ShowFromDayBox");
    }

    public void AnimStartShowFromVideoBox() {
        goGiftPanel.GetComponent<Animator>().SetTrigger("ShowFromVideoBox");
    }
}
