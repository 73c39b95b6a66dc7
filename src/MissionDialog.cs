/*
 * Shows the pre-level mission dialog. ShowDialog writes the stage number, the three missions'
 * icons and descriptions, and the player's coins, lives and power-up counts, then activates the
 * object and plays DialogShow at the Animator's current speed. HideDialog either deactivates at
 * once or plays DialogHide and lets a coroutine deactivate once that clip ends, with no click
 * sound. ShowShopSale and HideShopSale only toggle the sale panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionDialog : MonoBehaviour {

    public StageNumberController stageNumber;

    [Space(10)]    
	public MissionIconController missionIconController1;
	public MissionIconController missionIconController2;
	public MissionIconController missionIconController3;

    public Text missionText1;
    public Text missionText2;
    public Text missionText3;

    [Space(10)]
    public Text coinsText;
    public Text lifeText;
    public Text numBombText;
    public Text numSlowPowerText;
    public Text numComboPowerText;

    [Space(10)]
    public GameObject shopSale;

    private Animator animator;

	void Start () {
    }

    /// <summary>
    /// Every field is filled before activation, and the Animator is fetched here, so an animated
    /// hide needs this call first.
    /// </summary>
    public void ShowDialog(PlayerRepository playerRepository, LevelModel levelModel) {
        stageNumber.SetValue(GameModel.stage);
        var missionRepository = new MissionRepository();
        missionIconController1.SetMission(levelModel.Mission1);
        missionIconController2.SetMission(levelModel.Mission2);
        missionIconController3.SetMission(levelModel.Mission3);

        missionText1.text = missionRepository.MissionDescription(levelModel.Mission1);
        missionText2.text = missionRepository.MissionDescription(levelModel.Mission2);
        missionText3.text = missionRepository.MissionDescription(levelModel.Mission3);

        coinsText.text = playerRepository.GetCoins().ToString();
        lifeText.text = playerRepository.GetLife().ToString();
        numBombText.text = playerRepository.GetNumBomb().ToString();
        numSlowPowerText.text = playerRepository.GetNumSlowPower().ToString();
        numComboPowerText.text = playerRepository.GetNumComboPower().ToString();

        gameObject.SetActive(true);
        animator = GetComponent<Animator>();
        animator.Play("DialogShow");
    }

    public void HideDialog() {
        HideDialog(false);
    }

    public void HideDialog(bool animated) {
        if (animated) {
            animator.Play("DialogHide");
            StartCoroutine(OnAnimationCloseCompleted());
        } else {
            gameObject.SetActive(false);
        }
    }

    private IEnumerator OnAnimationCloseCompleted() {
        // The wait lets the DialogHide state take effect before its clip name is read; the loop
        // then polls each frame until another clip or none is current.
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

    public void ShowShopSale() {
        shopSale.SetActive(true);
    }

    public void HideShopSale() {
        shopSale.SetActive(false);
    }
}
