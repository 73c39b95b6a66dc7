using UnityEngine;

public class CameraSettings : MonoBehaviour {

	public Vector3 rotation;

	// Use this for initialization
	void Awake () {
		// Rotates relative to the rotation already set in the scene, adding to it rather than
		// replacing it.
		this.gameObject.transform.Rotate(rotation);
	}
}
