/*
 * Draws one mission icon from a MissionModel. SetMission first hides every part, then turns on a
 * mix of overlay pieces (smoke, finger, denied, crash) for the mission type. It also shows the
 * target egg image and, for counted missions, the Times number. SetEnabled toggles the completed
 * marker, which Awake hides at first. HideAll must list every part that any branch can show;
 * otherwise a previous mission's pieces stay visible when the icon is reused.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionIconController : MonoBehaviour {

	public GameObject willow;
	public GameObject august;
	public GameObject bob;
	public GameObject clark;
	public GameObject frank;
	public GameObject dave;
	public GameObject lucy;
	public GameObject rudolph;
	public GameObject sammy;
	public GameObject valentine;
	public GameObject toby;
	public GameObject eggs;

	[Space(20)]
	public GameObject smoke;
	public GameObject finger;
	public GameObject denied;
	public GameObject crash;

	[Space(20)]
	public Text numText;

	[Space(20)]
	public GameObject completed;

	MissionModel mission;

	// Use this for initialization
	void Awake () {
		completed.SetActive(false);
	}

	void Start () {
		
	}

	/// <summary>
	/// A Type value not listed in the switch leaves the icon blank after HideAll.
	/// </summary>
	public void SetMission(MissionModel mission) {
		this.mission = mission;

		HideAll();

		Debug.Log("SET MISSION");

		switch(mission.Type) {
			// DONT_FAIL_A_SHOT is the only type shown without an egg image.
			case MissionModel.MissionType.DONT_FAIL_A_SHOT:
				DontFailAShot();
				break;
			case MissionModel.MissionType.DONT_MASH_X:
				DontMashX();
				break;
			case MissionModel.MissionType.MASH_ALL_EGGS:
				MashAllEggs();
				break;
			case MissionModel.MissionType.MASH_ALL_X:
				MashAllX();
				break;
			case MissionModel.MissionType.MASH_X_FOR_Y_TIMES:
				MashXForYTimes();
				break;
			case MissionModel.MissionType.MASH_N_EGGS:
				MashNEggs();
				break;
		}
	}

	public void SetEnabled(bool enabled) {
		completed.SetActive(enabled);
	}

	private void DontFailAShot() {
		crash.SetActive(true);
		finger.SetActive(true);
		denied.SetActive(true);
	}

	/// <summary>
	/// Uses the same finger and denied pair as DontFailAShot, but adds smoke and the target egg.
	/// </summary>
	private void DontMashX() {
		smoke.SetActive(true);
		finger.SetActive(true);
		denied.SetActive(true);

		Debug.Log("DONT MASH_X");

		ShowMissionEgg();
	}

	/// <summary>
	/// MashAllEggs and MashAllX show identical pieces, so on the icon they differ only by
	/// mission.Target through ShowMissionEgg.
	/// </summary>
	private void MashAllEggs() {
		smoke.SetActive(true);
		finger.SetActive(true);
		ShowMissionEgg();
	}

	private void MashAllX() {
		smoke.SetActive(true);
		finger.SetActive(true);

		ShowMissionEgg();
	}

	/// <summary>
	/// Times is written as plain text, so 5 shows "5"; MashNEggs shows exactly the same parts.
	/// </summary>
	private void MashXForYTimes() {

		ShowMissionEgg();
		numText.text = mission.Times.ToString();
		numText.gameObject.SetActive(true);
	}

	private void MashNEggs() {

		ShowMissionEgg();
		numText.text = mission.Times.ToString();
		numText.gameObject.SetActive(true);
	}

	/// <summary>
	/// Egg.All shows the group image, and a target missing from the switch shows no egg.
	/// </summary>
	private void ShowMissionEgg() {

		switch(mission.Target) {
			case Egg.Bob:
				bob.SetActive(true);
			break;
			case Egg.Clark:
				clark.SetActive(true);
			break;
			case Egg.Dave:
				dave.SetActive(true);
			break;
			case Egg.Frank:
				frank.SetActive(true);
			break;
			case Egg.Lucy:
				lucy.SetActive(true);
			break;
			case Egg.Sammy:
				sammy.SetActive(true);
			break;
			case Egg.Valentine:
				valentine.SetActive(true);
			break;
			case Egg.Willow:
				willow.SetActive(true);
			break;
			case Egg.Toby:
				toby.SetActive(true);
			break;
			case Egg.August:
				august.SetActive(true);
			break;
			case Egg.Rudolph:
				rudolph.SetActive(true);
			break;
			case Egg.All:
				eggs.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Also clears the number text, so an uncounted mission never shows a stale count from a reused
	/// icon.
	/// </summary>
	private void HideAll() {
		willow.SetActive(false);
		august.SetActive(false);
		bob.SetActive(false);
		frank.SetActive(false);
		clark.SetActive(false);
		dave.SetActive(false);
		lucy.SetActive(false);
		rudolph.SetActive(false);
		sammy.SetActive(false);
		valentine.SetActive(false);
		toby.SetActive(false);
		eggs.SetActive(false);

		smoke.SetActive(false);
		finger.SetActive(false);
		denied.SetActive(false);
		crash.SetActive(false);

		numText.text = "";
		numText.gameObject.SetActive(false);
	}
}
