/*
 * Fades this object's AudioSource over fadeTime seconds with a per-frame lerp coroutine: FadeIn
 * goes from silence to the volume read at Awake, and FadeOut goes from that volume back down to
 * silence.
 */
using System.Collections;
using UnityEngine;

public class AudioFade : MonoBehaviour
{
    public float fadeTime = 0.3f;

    private AudioSource audioSource;
    private float volumeDefault;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        // Read once, so later fades keep this as their target.
        volumeDefault = audioSource.volume;
    }

    public void FadeIn(){
        StartCoroutine(Fade(0f, volumeDefault));
    }

    public void FadeOut()
    {
        StartCoroutine(Fade(volumeDefault,0f));
    }

    IEnumerator Fade(float start, float end)
    {
        
        float elapsedTime = 0;
        float lerpedAmount = 0;
        while (elapsedTime <= fadeTime)
        {
            // With fadeTime 0.3, at 0.15 s the volume sits halfway between start and end.
            lerpedAmount = (elapsedTime / fadeTime);
            audioSource.volume = Mathf.Lerp(start, end, lerpedAmount);
            elapsedTime += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        // The loop can stop a frame short of the end, so the end volume is set here.
        audioSource.volume = end;
    }
}
