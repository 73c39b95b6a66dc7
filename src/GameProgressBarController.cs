/*
 * Mirrors a progress value onto a UI Image's fill, clamped to 0..1 on each set; Start shows the
 * initial full bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameProgressBarController : MonoBehaviour {

	public Image progressBar;

    private float progress = 1f;
    public float Progress {
        get {
            return progress;
        }
        set {
            progress = value;
            progressBar.fillAmount = Mathf.Clamp01(progress);
        }
    }

    void Start() {
        progressBar.fillAmount = progress;
    }
}
