/*
 * Shows the game-over panel. ShowDialog activates it, fills the egg, coin and stage values, counts
 * the score up from startScore to score, and plays the show animation at double speed. It then
 * stamps a new record or hides the stamp, and shows the restart button only on stage 1. HideDialog
 * either deactivates the panel at once or plays the hide animation and deactivates it once that
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOverDialog : MonoBehaviour
{
    public StageNumberController stageNumberController;
    public Text numEggsLabel;
    public Text numCoinsLabel;
    public TextCounter scoreLabel;
    public GameObject newRecordGO;
    public GameObject restartButton;

    public StampController newRecord;

    private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowDialog(int stage, int numEggs, int numCoins, int startScore, int score, bool isNewRecord)
    {
        gameObject.SetActive(true);

        // animator is first set here, so HideDialog(true) needs ShowDialog to have run.
        animator = GetComponent<Animator>();
        numEggsLabel.text = numEggs.ToString();
        numCoinsLabel.text = numCoins.ToString();
        stageNumberController.SetValue(stage);
        scoreLabel.StartCount(startScore, score);

        animator.speed = 2f;
        animator.Play("DialogShow");

        if (isNewRecord) {
            newRecord.Stamp();
        } else {
            newRecord.SetEnabled(false);
        }

        if (stage == 1) {
            restartButton.SetActive(true);
        } else {
            restartButton.SetActive(false);
        }
    }

    public void HideDialog()
    {
        HideDialog(false);
    }

    public void HideDialog(bool animated)
    {
        if (animated) {
            animator.speed = 1f;
            animator.Play("DialogHide");
            StartCoroutine(OnAnimationCloseCompleted());
        } else {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits one frame so the hide clip is current, then polls each frame until another clip plays
    /// or none does, and then deactivates the panel.
    /// </summary>
    IEnumerator OnAnimationCloseCompleted()
    {
        yield return null;
        string animName = animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        while (animName == "DialogHide") {
            AnimatorClipInfo[] clipInfo = animator.GetCurrentAnimatorClipInfo(0);
            if (clipInfo.Length == 0)
            {
                break;
            }
            animName = clipInfo[0].clip.name;
            yield return null;
        }
        gameObject.SetActive(false);
    } 

}
