/*
 * Runs a slide tutorial: currentStep indexes the one visible entry in slides, dots mirror that
 * index, and the navigation buttons are switched by position. Start fades in and picks the
 * language-specific version of slide two. On the last slide the navigation is hidden and restart
 * is shown, together with play or ok depending on TutorialScene.NextSceneIsGame. ActionClose fades
 * out and then loads either the game or the Main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialController : MonoBehaviour
{
    public LocalizzationController localizzationController;
    public FadeController fadeController;
    public UIFXController uifxController;

    /// <summary>
    /// Slides are shown one at a time, in array order, by NextSlide, PrevSlide and ActionRestart.
    /// </summary>
    [Space(10)]
    public GameObject[] slides;
    /// <summary>
    /// Dot i is lit when i equals currentStep.
    /// </summary>
    [Space(10)]
    public DotController[] dots;

    /// <summary>
    /// Only one of these is shown, chosen in Start; any language other than "it" gets the English
    /// slide.
    /// </summary>
    [Space(10)]
    public GameObject slide02_IT;
    public GameObject slide02_EN;

    [Space(10)]
    public GameObject prevButton;
    public GameObject nextButton;
    /// <summary>
    /// Shown in place of prevButton on the first slide.
    /// </summary>
    public GameObject prevButtonDisabled;

    [Space(10)]
    public GameObject restartButton;
    public GameObject playButton;
    public GameObject okButton;


    /// <summary>
    /// Index of the visible slide; it starts at 0.
    /// </summary>
    int currentStep;

    // Use this for initialization
    void Start()
    {
        fadeController.In();
        this.currentStep = 0;



        if (localizzationController.Lang == "it")
        {
            slide02_IT.SetActive(true);
            slide02_EN.SetActive(false);
        } else {
            slide02_IT.SetActive(false);
            slide02_EN.SetActive(true);
        }

        UpdateDots();
    }

    /// <summary>
    /// Hides the current slide and shows the next one. The next button is hidden on the last slide,
    /// which keeps the index in range.
    /// </summary>
    public void NextSlide()
    {
        uifxController.ButtonClick();

        //current slide to nothing
        slides[currentStep].SetActive(false);

        //next slide to current
        currentStep += 1;
        slides[currentStep].SetActive(true);


        // With 5 slides, reaching step 4 hides navigation and shows restart, plus play when the
        // next scene is the game or ok otherwise.
        if (currentStep == slides.Length - 1)
        {
            prevButton.SetActive(false);
            nextButton.SetActive(false);
            prevButtonDisabled.SetActive(false);

            restartButton.SetActive(true);
            playButton.SetActive(TutorialScene.NextSceneIsGame);
            okButton.SetActive(!TutorialScene.NextSceneIsGame);

        } else {
            prevButton.SetActive(true);
            nextButton.SetActive(true);
            prevButtonDisabled.SetActive(false);

            restartButton.SetActive(false);
            playButton.SetActive(false);
            okButton.SetActive(false);

        }

        UpdateDots();

    }

    /// <summary>
    /// Steps back one slide; on the first slide the prev button is swapped for its disabled
    /// placeholder.
    /// </summary>
    public void PrevSlide()
    {
        uifxController.ButtonClick();

        //current slide to nothing
        slides[currentStep].SetActive(false);
        //prev slide to current
        currentStep -= 1;
        slides[currentStep].SetActive(true);


        if (currentStep == 0)
        {
            prevButton.SetActive(false);
            nextButton.SetActive(true);
            prevButtonDisabled.SetActive(true);

            restartButton.SetActive(false);
            playButton.SetActive(false);
            okButton.SetActive(false);

        } else if (currentStep == 1)
        {
            prevButton.SetActive(true);
            nextButton.SetActive(true);
            prevButtonDisabled.SetActive(false);

            restartButton.SetActive(false);
            playButton.SetActive(false);
            okButton.SetActive(false);
        } else {
            prevButton.SetActive(true);
            nextButton.SetActive(true);
            prevButtonDisabled.SetActive(false);

            restartButton.SetActive(false);
            playButton.SetActive(false);
            okButton.SetActive(false);
        }
    
        UpdateDots();
    }

    public void ActionClose()
    {
        uifxController.ButtonClick();
        // The scene change waits for the fade-out callback, and Out() starts the fade only after
        // that callback is registered.
        fadeController.SetOnFadeOutCompleteAction((FadeController obj) =>
        {
            if (TutorialScene.NextSceneIsGame)
            {
                GameScene.Run(true);
            } else {
                SceneManager.LoadScene("Main");
            }
        }).Out();
    }

    public void ActionRestart()
    {
        uifxController.ButtonClick();

        // Every slide is hidden rather than just the current one, and then step 0 is shown with
        // the first-slide button layout.
        for (int i = 0; i < slides.Length; i++)
        {
            slides[i].SetActive(false);
        }

        this.currentStep = 0;
        slides[currentStep].SetActive(true);


        prevButton.SetActive(false);
        nextButton.SetActive(true);
        prevButtonDisabled.SetActive(true);

        restartButton.SetActive(false);
        playButton.SetActive(false);
        okButton.SetActive(false);

        UpdateDots();

    }

    private void UpdateDots()
    {
        for (int i = 0; i < dots.Length; i++)
        {
            dots[i].Enable(i == currentStep);
        }
    }
}
