/*
 * Offers to resume a level with a draining countdown. ShowDialog stores a close callback, toggles
 * the three video buttons, shows the resume price, plays DialogShow and starts CountDownAnimation.
 * If the countdown runs out without StopCountdown, the dialog hides itself with animation, and the
 * close coroutine deactivates it and then calls the callback; a non-animated hide skips the
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResumeDialog : MonoBehaviour
{
    public GameObject video1Button;
    public GameObject video2Button;
    public GameObject video3Button;

    [Space(10)]
    public Text resumePriceText;

    [Space(10)]
    public Image level;

    /// <summary>
    /// Read only to compare the resume price with the player's coins.
    /// </summary>
    private PlayerRepository playerRepository = new PlayerRepository();
    private bool countdown;
    private Animator animator;
    private Action<ResumeDialog> onCloseCompleted;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowDialog(bool video1ButtonEnabled, bool video2ButtonEnabled, bool video3ButtonEnabled, int resumePrice, Action<ResumeDialog> onCloseCompleted)
    {
        this.onCloseCompleted = onCloseCompleted;
        gameObject.SetActive(true);
        animator = GetComponent<Animator>();
        video1Button.SetActive(video1ButtonEnabled);
        video2Button.SetActive(video2ButtonEnabled);
        video3Button.SetActive(video3ButtonEnabled);

        resumePriceText.text = resumePrice.ToString();        
        // A price above the coins turns the text red: price 100 with 80 coins is red, with 100
        // coins it stays white.
        if (resumePrice > playerRepository.GetCoins()) {
            resumePriceText.color = new Color(1f, 0.14f, 0.12f);
        } else {
            resumePriceText.color = new Color(1f, 1f, 1f);
        }

        animator.speed = 2;
        animator.Play("DialogShow");
        StartCoroutine(CountDownAnimation());
    }

    public void HideDialog()
    {
        HideDialog(false);
    }

    public void HideDialog(bool animated)
    {
        if (animated)
        {
            animator.speed = 2;
            animator.Play("DialogHide");
            StartCoroutine(OnAnimationCloseCompleted());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void StopCountdown()
    {
        countdown = false;
    }

    private IEnumerator OnAnimationCloseCompleted()
    {
        yield return null;  // spacer frame
        var animName = animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        while (animName == "DialogHide")
        {
            var animInfo = animator.GetCurrentAnimatorClipInfo(0);
            if (animInfo.Length == 0)
                break;
            animName = animInfo[0].clip.name;
            yield return null;  // spacer frame
        }
        gameObject.SetActive(false);
        if (onCloseCompleted != null)
        {
            onCloseCompleted(this);
        }
    }

    private IEnumerator CountDownAnimation()
    {
        // Set on each start, so a StopCountdown made before ShowDialog has no effect.
        countdown = true;

        level.fillAmount = 1f;
        // The bar stays full for 0.9 seconds, then drains linearly over 4; one second in,
        // fillAmount is 0.75.
        yield return new WaitForSeconds(0.9f);
        float time = 0f;
        const float duration = 4f;
        while (time < duration && countdown)
        {
            time += Time.deltaTime;
            level.fillAmount = 1f - (time / duration);
            yield return null;
        }
        // StopCountdown, even during the first wait, skips the automatic hide.
        if (countdown)
            HideDialog(true);
    }
}
