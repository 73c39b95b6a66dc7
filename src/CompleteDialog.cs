/*
 * Shows the end-of-stage result dialog. From a level's missions, the completion flags and the
 * scores, it marks each completed mission and counts one star per completed mission. It then
 * counts the score up, stamps the earned stars and an optional new-record badge, and reveals
 * multiplier badges one after another. ShowDialog must run before HideDialog(true), because it
 * caches the Animator that the hide path plays on. Hiding either deactivates the object at once or
 * plays the hide animation and waits for it in a coroutine before deactivating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompleteDialog : MonoBehaviour
{
    public GameObject background;

    public StageNumberController stageNumber;

    [Space(10)]
    public StampController star1;
    public StampController star2;
    public StampController star3;

    [Space(10)]
    public StampController newRecord;

    [Space(10)]
    public MissionIconController missionIconController1;
    public MissionIconController missionIconController2;
    public MissionIconController missionIconController3;

    [Space(10)]
    public TextCounter scoreText;
    public Text eggText;
    public Text coinsText;

    [Space(10)]
    public Animator x2Multiplier;
    public Animator x3Multiplier;
    public Animator x4Multiplier;

    /// <summary>
    /// Number of completed missions, from 0 to 3. ShowStamp and ShowMultiplier both read it, so it
    /// must be set before either runs.
    /// </summary>
    private int starsCollected;

    private bool isNewRecord;
	private Animator animator;

	// Use this for initialization
	void Start()
    {

	}

	/// <summary>
	/// The object is activated first because Unity cannot start coroutines on an inactive object.
	/// The score text is set to startScore and then counts up to finalScore.
	/// </summary>
	public void ShowDialog(LevelModel levelModel, int eggs, int coins, bool mission1Completed, bool mission2Completed, bool mission3Completed, int startScore, int finalScore, bool isNewRecord)
    {
        this.gameObject.SetActive(true);
        this.isNewRecord = isNewRecord;

        stageNumber.SetValue(GameModel.stage);

        missionIconController1.SetMission(levelModel.Mission1);
        missionIconController2.SetMission(levelModel.Mission2);
        missionIconController3.SetMission(levelModel.Mission3);

        eggText.text = eggs.ToString();
        coinsText.text = coins.ToString();

        scoreText.SetValue(startScore);

        // Reset on every call, so a dialog that is shown again does not carry over stars from the
        // previous stage.
        starsCollected = 0;

        missionIconController1.SetEnabled(mission1Completed);
        if (mission1Completed)
        {
            starsCollected++;
        }

        missionIconController2.SetEnabled(mission2Completed);
        if (mission2Completed)
        {
            starsCollected++;
        }

        missionIconController3.SetEnabled(mission3Completed);
        if (mission3Completed)
        {
            starsCollected++;
        }

        // The Animator is fetched here rather than in Start, which leaves it unset until the
        // dialog is first shown.
        animator = GetComponent<Animator>();
        animator.Play("DialogShow");

        scoreText.StartCount(startScore, finalScore);

        ShowStamp();

        // ShowMultiplier runs as a coroutine, so ShowDialog returns before any multiplier badge
        // appears.
        StartCoroutine(ShowMultiplier());
    }

    public void HideDialog()
    {
        HideDialog(false);
    }

	/// <summary>
	/// The parameterless overload takes the non-animated path.
	/// </summary>
	public void HideDialog(bool animated) {
		if (animated) {
			animator.Play ("DialogHide");
			StartCoroutine (OnAnimationCloseCompleted ());
		} else {
			this.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Stamps the first starsCollected stars and disables the rest. delay ends as the delay of the
    /// last stamped star: with 2 stars it is star2.delay, so the new-record stamp follows 0.4 after
    /// that. With 0 stars, delay stays 0 and the new-record stamp uses 0.4.
    /// </summary>
    private void ShowStamp()
    {
        float delay = 0;

        if (starsCollected > 0)
        {
            star1.Stamp();
            delay = star1.delay;

        }
        else
        {
            star1.SetEnabled(false);
        }

        if (starsCollected > 1)
        {
            star2.Stamp();
            delay = star2.delay;
        }
        else
        {
            star2.SetEnabled(false);
        }

        if (starsCollected > 2)
        {
            star3.Stamp();
            delay = star3.delay;
        }
        else
        {
            star3.SetEnabled(false);
        }

        if (isNewRecord)
        {
            newRecord.delay = delay + 0.4f;
            newRecord.Stamp();
        }
        else
        {
            newRecord.SetEnabled(false);
        }
    }

	/// <summary>
	/// Waits one frame so DialogHide becomes the current clip. It then polls every frame until the
	/// layer 0 clip changes or no clip is playing, and only then deactivates the object.
	/// </summary>
	IEnumerator OnAnimationCloseCompleted () {
		yield return null;
		string animName = animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;
		while (animName == "DialogHide") {
			AnimatorClipInfo[] clipInfo = animator.GetCurrentAnimatorClipInfo (0);
			if (clipInfo.Length == 0) {
				break;
			}
			animName = clipInfo [0].clip.name;
			yield return null;
		}

		this.gameObject.SetActive(false);
	}

    /// <summary>
    /// Hides all three badges and waits 0.7 s. It then shows x2, x3 and x4 for at least 1, 2 and 3
    /// stars, with 0.3 s between them. With 0 stars, no badge appears.
    /// </summary>
    IEnumerator ShowMultiplier()
    {
        x2Multiplier.gameObject.SetActive(false);
        x3Multiplier.gameObject.SetActive(false);
        x4Multiplier.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.7f);

        if (starsCollected > 0)
        {
            x2Multiplier.gameObject.SetActive(true);
            x2Multiplier.Play("MultiplierAnimation");
            yield return new WaitForSeconds(0.3f);
        }

        if (starsCollected > 1)
        {
            x3Multiplier.gameObject.SetActive(true);
            x3Multiplier.Play("MultiplierAnimation");
            yield return new WaitForSeconds(0.3f);
        }

        if (starsCollected > 2)
        {
            x4Multiplier.gameObject.SetActive(true);
            x4Multiplier.Play("MultiplierAnimation");
        }
    }
}
