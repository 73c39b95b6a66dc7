using UnityEngine;

/// <summary>
/// Has no behaviour; only Unity's empty Start and Update.
/// </summary>
public class WaveGameMode : MonoBehaviour {

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
