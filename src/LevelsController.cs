using UnityEngine;

/// <summary>
/// Has no behaviour; only Unity's empty Start and Update.
/// </summary>
public class LevelsController : MonoBehaviour {

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
