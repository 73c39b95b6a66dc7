/*
 * Fades a full-screen colour overlay built in code: Out raises its alpha from 0 to 1 over fadeTime
 * and leaves the screen covered, while In lowers it from 1 to 0 and then deactivates the object.
 * Out and In only set the start time and mode; Update advances the fade each frame, pins the end
 * alpha, returns to Idle and calls the matching callback from the chainable setters.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FadeController : MonoBehaviour
{
    private enum Mode
    {
        FadeIn,
        FadeOut,
        Idle
    }

    public float fadeTime = 0.3f;
    public Color color = Color.black;

    private RawImage rawImage;
    private Texture2D texture2D;
    private float startTime;
    private Mode mode = Mode.Idle;
    /// <summary>
    /// Each receives this controller when its fade finishes; null actions are skipped.
    /// </summary>
    private Action<FadeController> onFadeOutCompleteAction;
    private Action<FadeController> onFadeInCompleteAction;


    void Awake()
    {
        initComponents();
        gameObject.SetActive(false);
        Debug.Log("AWAKE FADE controller");
    }

    // Start is called before the first frame update
    void Start()
    {

        
    }

    public void Out()
    {
        Debug.Log("FADE OUT Start");
        gameObject.SetActive(true);
        // Elapsed time is measured from Time.time, so it follows scaled game time.
        startTime = Time.time;
        mode = Mode.FadeOut;
    }

    public void In()
    {
        Debug.Log("FADE IN Start");
        gameObject.SetActive(true);
        startTime = Time.time;
        mode = Mode.FadeIn;
    }

    void Update()
    {
        switch (mode)
        {
            case Mode.FadeOut:
                // With fadeTime 0.3, 0.1 s after Out the alpha is 0.1 / 0.3, about 0.33.
                float elapsedTime = Time.time - startTime;
                if (elapsedTime >= fadeTime)
                {
                    // The last frame can overshoot fadeTime, so alpha is set to exactly 1 instead
                    // of the ratio.
                    rawImage.color = new Color(color.r, color.g, color.b, 1);
                    mode = Mode.Idle;
                    Debug.Log("FADE OUT Completed");
                    if (onFadeOutCompleteAction != null)
                    {
                        onFadeOutCompleteAction(this);
                    }
                }
                else
                {
                    rawImage.color = new Color(color.r, color.g, color.b, elapsedTime / fadeTime);
                }
                break;

            case Mode.FadeIn:
                
                float elapsedTime2 = Time.time - startTime;
                if (elapsedTime2 >= fadeTime)
                {
                    rawImage.color = new Color(color.r, color.g, color.b, 0);
                    mode = Mode.Idle;
                    Debug.Log("FADE IN Completed");
                    gameObject.SetActive(false);
                    if (onFadeInCompleteAction != null)
                    {
                        onFadeInCompleteAction(this);
                    }
                }
                else{
                    rawImage.color = new Color(color.r, color.g, color.b, 1 - elapsedTime2 / fadeTime);
                }

                
                break;
        }
    }

    public FadeController SetOnFadeOutCompleteAction(Action<FadeController> onFadeOutCompleteAction)
    {
        this.onFadeOutCompleteAction = onFadeOutCompleteAction;
        return this;
    }
    public FadeController SetOnFadeInCompleteAction(Action<FadeController> onFadeInCompleteAction)
    {
        this.onFadeInCompleteAction = onFadeInCompleteAction;
        return this;
    }



    private void OnDestroy()
    {
        // A texture created in code is not freed with the GameObject, so it is destroyed here.
        if(texture2D != null){
            Destroy(texture2D);
        }
    }

    private void initComponents()
    {
        Canvas canvas = gameObject.AddComponent<Canvas>();
        canvas.renderMode = UnityEngine.RenderMode.ScreenSpaceOverlay;
        canvas.sortingOrder = 100;
        // With an EventSystem present, this lets the full-screen image catch pointer hits meant
        // for UI underneath while the overlay is active.
        GraphicRaycaster gr = gameObject.AddComponent<GraphicRaycaster>();

        GameObject imgObj = new GameObject("~Fade_Image");
        rawImage = imgObj.AddComponent<RawImage>();

        imgObj.transform.SetParent(gameObject.transform, false);
        RectTransform rectTranform = imgObj.GetComponent<RectTransform>();
        // Zero offsets with anchors from 0 to 1 stretch the image over the whole canvas.
        rectTranform.anchorMin = Vector2.zero;
        rectTranform.anchorMax = Vector2.one;
        rectTranform.offsetMin = Vector2.zero;
        rectTranform.offsetMax = Vector2.zero;

        // A 1x1 white pixel lets rawImage.color alone decide the overlay's colour and alpha.
        texture2D = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        texture2D.SetPixels(0, 0, 1, 1, new Color[] { Color.white });
        texture2D.Apply(true, true);

        rawImage.texture = texture2D;

        rawImage.color = new Color(color.r, color.g, color.b, 0);
    }


}
