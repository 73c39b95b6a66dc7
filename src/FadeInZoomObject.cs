/*
 * Plays a one-shot fade-and-grow intro on a UI Image, easing its alpha from alphaStart to alphaEnd
 * and its uniform scale from zoomStart to zoomEnd through animationCurve. The coroutine applies
 * the start values at once, waits delay seconds, then updates both each frame until duration has
 * passed; Start runs it when autoPlay is set, otherwise Start hides the object until Show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeInZoomObject : MonoBehaviour
{
    public float duration = 1.0f;
    public bool autoPlay = true;
    public float delay = 0;

    [Space(10)]
    public AnimationCurve animationCurve;

    [Space(10)]
    [Header("FadeIn")]
    public float alphaStart = 0.0f;
    public float alphaEnd = 1.0f;

    [Header("ZoomIn")]
    public float zoomStart = 0.0f;
    public float zoomEnd = 1f;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("FadeInZoom Start()");

        if (autoPlay)
        {
            gameObject.SetActive(true);
            StartCoroutine(ShowAnimation());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void Show(){
        // Activation comes first because a coroutine can't be started on an inactive object.
        gameObject.SetActive(true);
        StartCoroutine(ShowAnimation());
    }

    private IEnumerator ShowAnimation()
    {
        Image image = gameObject.GetComponent<Image>();

        float scale = 0;
        Color imageColor = image.color;
        image.color = new Color(imageColor.r, imageColor.g, imageColor.b, alphaStart);
        gameObject.transform.localScale = new Vector3(zoomStart, zoomStart, zoomStart);

        yield return new WaitForSeconds(delay);
        
        for (float timer = 0; timer < duration; timer += Time.deltaTime)
        {
            float progress = timer / duration;

            float easeAmout = animationCurve.Evaluate(progress);

            imageColor = image.color;
            // Mathf.Lerp clamps its factor to 0..1, so curve values beyond that range hold at the
            // start or end values instead of overshooting.
            image.color = new Color(imageColor.r, imageColor.g, imageColor.b, Mathf.Lerp(alphaStart, alphaEnd, easeAmout));

            scale = Mathf.Lerp(zoomStart, zoomEnd, easeAmout);
            gameObject.transform.localScale = new Vector3(scale, scale, scale);

            yield return null;
        }

        // The loop stops one frame short of the end, so the end values are set here.
        image.color = new Color(image.color.r, image.color.g, image.color.b, alphaEnd);
        gameObject.transform.localScale = new Vector3(zoomEnd, zoomEnd, zoomEnd);
    }
}
