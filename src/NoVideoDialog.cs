/*
 * Shows and hides a notice dialog at double animation speed. ShowDialog activates it and plays
 * DialogShow; HideDialog plays audioController's click, then deactivates at once or plays
 * DialogHide and leaves a coroutine to deactivate once that clip is no longer current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NoVideoDialog : MonoBehaviour {

    public AudioController audioController;

    private Animator animator;

	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

    public void ShowDialog() {
        gameObject.SetActive(true);
        animator = GetComponent<Animator>();
        animator.speed = 2;
        animator.Play("DialogShow");    
    }

    public void HideDialog() {
        HideDialog(false);
    }

    public void HideDialog(bool animated) {
        audioController.Click();
        if (animated) {
            // Speed is set again here, so the hide runs at double speed even if it changed after
            // showing.
            animator.speed = 2;
            animator.Play("DialogHide");
            StartCoroutine(OnAnimationCloseCompleted());
        } else {
            gameObject.SetActive(false);
        }
    }

    private IEnumerator OnAnimationCloseCompleted() {
        yield return null;  // spacer frame
        var animName = animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        while (animName == "DialogHide") {
            var animInfo = animator.GetCurrentAnimatorClipInfo(0);
            if(animInfo.Length == 0)
                break;                
            animName = animInfo[0].clip.name;
            yield return null;  // spacer frame
        }
        gameObject.SetActive(false);
    }

}
