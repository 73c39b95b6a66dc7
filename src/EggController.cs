/*
 * Moves one egg object from a start z along a direction given by the caller. Its movement and
 * animation speed are scaled by GameModel.Progress and the slow-power factor. StartRunning resets
 * the egg for reuse, restoring its renderers and collider and reading speed ranges from
 * ApplicationRepository, scaled by the stage level. Once z drops below eggEscapedPosition, the egg
 * asks the GamePresenter to record an escape; below endPositionZ it deactivates. hit plays a sound
 * chosen by tag, and crumble then hides the egg, shows the crumbled model and deactivates it after
 * three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EggController : MonoBehaviour {
	
	public GameObject eggModel;
	public GameObject shadowModel;
	public GameObject crumbledModel;

	public float startPositionZ = 45.0f;
	public float endPositionZ = -40.0f;
	public float eggEscapedPosition = -25.1f;

	public float speedMin;
	public float speedMax;

	public float animSpeedMin;
	public float animSpeedMax;

	private Vector3 direction = new Vector3(0, 0, 1);

	private float speedLevel;

	private GamePresenter presenter;

	private bool running;
	private bool crumbled;

	private Color brokenModelColor;

	private AudioController audioController;

	// Use this for initialization
	void Awake () {
		// Looked up in Awake so the presenter is available before any Update; this needs a
		// GameController in the scene.
		this.presenter = GameObject.FindObjectOfType<GameController> ().Presenter;
	}

	void Start() {
		crumbledModel.SetActive (false);
		this.audioController = GameObject.Find ("AudioController").GetComponent<AudioController>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Progress is used as the Lerp factor, and Mathf.Lerp clamps it to 0..1, so values outside
		// that range act as the ends.
		speedLevel = GameModel.Progress;


		Animator eggModelAnimator = eggModel.GetComponent<Animator>();
		if (eggModelAnimator) {
			eggModelAnimator.speed = Mathf.Lerp(this.animSpeedMin, this.animSpeedMax, speedLevel) * GameModel.slowPowerValue;
		}

		if (this.running) {
			// Distance per frame, for example: speedMin 10, speedMax 20, progress 0.5, slow factor
			// 1 and deltaTime 0.02 give 15 × 0.02 = 0.3 units.
			float dx = Mathf.Lerp(this.speedMin, this.speedMax, speedLevel) * GameModel.slowPowerValue * Time.deltaTime;
			this.gameObject.transform.position += direction * dx;

			// eggEscaped is called only after z passes the threshold, and running stops only when
			// it returns true, so a false result keeps the egg moving and asks again next frame.
			if (this.gameObject.transform.position.z < this.eggEscapedPosition && this.presenter.eggEscaped(this.gameObject)) {
				this.running = false;
			}

			// Checked even when the escape check has just stopped running in this same frame.
			if (this.gameObject.transform.position.z < this.endPositionZ) {
				this.running = false;
				this.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// posX sets the lane, while y is fixed at 0 and z at startPositionZ. The four speed values are
	/// recomputed on every call, overwriting any values set in the inspector.
	/// </summary>
	public void StartRunning(float posX, Vector3 direction) {
		this.direction = direction;
		this.gameObject.transform.position = new Vector3(posX, 0, this.startPositionZ);

		crumbledModel.SetActive (false);
		this.shadowModel.GetComponent<Renderer> ().enabled = true;
		foreach(Renderer renderer in this.eggModel.GetComponentsInChildren <Renderer>()) {
			renderer.enabled=true;
		}

		this.GetComponent<Collider> ().enabled = true;

		this.speedMin = ApplicationRepository.GameSpeedMin * GameModel.speedLevelStage;
		this.speedMax = ApplicationRepository.GameSpeedMax * GameModel.speedLevelStage;
		this.animSpeedMin = ApplicationRepository.GameAnimSpeedMin * GameModel.speedLevelStage;
		this.animSpeedMax = ApplicationRepository.GameAnimSpeedMax * GameModel.speedLevelStage;

		this.running = true;
		this.crumbled = false;
	}

	/// <summary>
	/// StartCoroutine runs crumble up to its first yield, so crumbled is already true when hit
	/// returns and a second hit returns false. The collider is disabled first so that later
	/// contacts stop.
	/// </summary>
	public bool hit(string tag = "") {
		if (!this.crumbled) {

			this.GetComponent<Collider> ().enabled = false;
			// eggSoundLocked suppresses only the sound; the egg still crumbles.
			if (!GameModel.eggSoundLocked) {

				if (tag == "Bob") {
					audioController.playBob ();
				} else if (tag == "Lucy") {
					audioController.playLucy ();
				} else {
					audioController.playHit ();
				}
			}

			StartCoroutine (crumble ());
			return true;
		} else {
			return false;
		}
	}
	
	public bool isCrumbled() {
		return this.crumbled;
	}

	public bool isRunning() {
		return this.running;
	}

	/// <summary>
	/// Idle means neither running nor crumbled, for example after an escape or before the first
	/// StartRunning.
	/// </summary>
	public bool isIdle() {
		return !this.crumbled && !this.running;
	}

	/// <summary>
	/// Hides the visuals and sets the state first, then waits 3 s so the crumbled model stays
	/// visible before the object deactivates.
	/// </summary>
	IEnumerator crumble() {

		this.shadowModel.GetComponent<Renderer> ().enabled = false;
		foreach(Renderer renderer in this.eggModel.GetComponentsInChildren <Renderer>()) {
			renderer.enabled=false;
		}

		this.running = false;
		this.crumbled = true;

		this.crumbledModel.SetActive (true);

		yield return new WaitForSeconds (3.0f);

		this.gameObject.SetActive (false);
	}
}
