/*
 * Plays a stamp-in effect. Start hides the stamp, and Stamp runs a coroutine that sets the
 * starting alpha and scale, waits delay seconds, shows the stamp and plays the particles, then
 * fades and shrinks it toward the end values over starAnimDuration. At the end it plays a sound
 * picked by this object's tag and shakes objectShaker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StampController : MonoBehaviour {

    public ObjectShaker objectShaker;

    [Header("GameObject")]
    public ParticleSystem particlesSystem;
    public GameObject stamp;

    [Space(10)]
    public AudioController audioController;

    [Header("Params")]
    public float delay = 0f;
    public float alphaStart = 0f;
    public float alphaEnd = 1f;
    public float sizeStart = 1.4f;
    public float sizeEnd = 1f;

    [Space(10)]
    public float starAnimDuration = 0.3f;

	void Start () {
        stamp.SetActive(false);
	}
	
	public void Stamp () {
        StartCoroutine(AnimStamp());
    }

    public void SetEnabled(bool enabled) {
        stamp.SetActive(enabled);
    }

    IEnumerator AnimStamp() {

        var image = stamp.GetComponent<Image>();
        var scale = 1f;

        // Only alpha is changed; the image's own RGB is kept each time.
        var color = image.color;
        image.color = new Color(color.r, color.g, color.b, alphaStart);
        stamp.transform.localScale = new Vector3(sizeStart, sizeStart, sizeStart);

        yield return new WaitForSeconds(delay);

        stamp.SetActive(true);
        particlesSystem.Play();

        // Ratio runs from 0 toward 1 but never reaches it, so alphaEnd and sizeEnd are set after
        // the loop.
        for (float t = 0; t < starAnimDuration; t += Time.deltaTime) {
            // With the defaults, at t 0.15 the ratio is 0.5 and the scale 1.2, halfway from 1.4 to
            // 1.
            var ratio = t / starAnimDuration;

            color = image.color;
            image.color = new Color(color.r, color.g, color.b, Mathf.Lerp(alphaStart, alphaEnd, ratio));

            scale = Mathf.Lerp(sizeStart, sizeEnd, ratio);
            stamp.transform.localScale = new Vector3(scale, scale, scale);
            yield return null;
        }

        color = image.color;
        image.color = new Color(color.r, color.g, color.b, alphaEnd);
        stamp.transform.localScale = new Vector3(sizeEnd, sizeEnd, sizeEnd);

        // Tags other than Star and Stamp play no sound; the shake still happens.
        if (gameObject.tag == "Star")
            audioController.Star();
        else if (gameObject.tag == "Stamp")
            audioController.Stamp();

        objectShaker.shake();
    }
}
