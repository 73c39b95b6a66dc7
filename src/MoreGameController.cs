/*
 * Shows a screen promoting two other games, filled from a web request. Start fades the screen in,
 * hides both action buttons, shows a loading indicator and runs GetMoreGames. GetMoreGames
 * downloads JSON for the current language and parses it into MoreGamesModel. When both games are
 * present, it stores their store URLs and button texts and starts DownloadTexture. That coroutine
 * cuts both game pictures from one image, reveals the buttons, hides the loading indicator and
 * plays each picture's show effect. Escape or the close action fades out and loads the Main scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

/// <summary>
/// JsonUtility needs Serializable and fills only public fields whose names match the JSON keys.
/// </summary>
[Serializable]
public class MoreGamesItem
{
    public string name;
    public string desc;
    public string storeUrl;
    public string buttonText;
}

[Serializable]
public class MoreGamesModel {

    public string version;
    public string lastUpdate;
    public string texture;
    public MoreGamesItem primaryGame;
    public MoreGamesItem secondaryGame;
}

public class MoreGameController : MonoBehaviour {

    public FadeController fadeController;
    public UIFXController uifxController;
    public LocalizzationController localizzationController;

    [Space(10)]
    public GameObject actionButton1;
    public Text actionButton1Text;
    [Space(10)]
    public GameObject actionButton2;
    public Text actionButton2Text;
    [Space(10)]
    public GameObject loading;

    [Space(10)]
    public Image primaryGameImage;
    public Image secondaryGameImage;

    /// <summary>
    /// Set only by GetMoreGames, and read when the buttons are revealed and when they are pressed.
    /// </summary>
    private string actionUrlButton1;
    private string actionUrlButton2;
    private string action1Text;
    private string action2Text;

    void Start()
    {
        this.fadeController.In();

        this.actionButton1.SetActive(false);
        this.actionButton2.SetActive(false);

        // The pictures stay hidden and the loading indicator stays up until DownloadTexture
        // finishes.
        ShowLoading();

        StartCoroutine(GetMoreGames());
    }

    private void Update()
    {
        // On Android the back button is reported as Escape, so it closes the screen too.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.ActionClose();
        }
    }

    private void ShowLoading()
    {
        this.primaryGameImage.gameObject.SetActive(false);
        this.secondaryGameImage.gameObject.SetActive(false);
        
        this.loading.SetActive(true);
    }

    private void CloseLoading()
    {
        this.primaryGameImage.gameObject.SetActive(true);
        this.secondaryGameImage.gameObject.SetActive(true);

        this.loading.SetActive(false);
    }

    private IEnumerator GetMoreGames()
    {
        // The platform and the language from LocalizzationController form the request path.
        string platform = "android";
        string lang = this.localizzationController.Lang;
        Debug.Log("Start more games.. " + platform + "/" + lang);
        using (UnityWebRequest req = UnityWebRequest.Get("https://www.samplestudio.example/monstereggs-more-games/" + platform + "/" + lang + "/monstereggs-invasion"))
        {
            yield return req.Send();
            while (!req.isDone)
                yield return null;
            byte[] result = req.downloadHandler.data;
            var json = System.Text.Encoding.UTF8.GetString(result);
            MoreGamesModel moreGames = JsonUtility.FromJson<MoreGamesModel>(json);
            // Both games must be present before anything is stored. Otherwise only a log line is
            // written and DownloadTexture is not started.
            if (moreGames != null && moreGames.primaryGame != null && moreGames.secondaryGame != null)
            {
                Debug.Log("Found more games - last update: " + moreGames.lastUpdate);

                Debug.Log("Primary game name: " + moreGames.primaryGame.name + ", url: " + moreGames.primaryGame.storeUrl);
                Debug.Log("Secondary game name: " + moreGames.secondaryGame.name + ", url: " + moreGames.secondaryGame.storeUrl);

                this.actionUrlButton1 = moreGames.primaryGame.storeUrl;
                this.actionUrlButton2 = moreGames.secondaryGame.storeUrl;

                this.action1Text = moreGames.primaryGame.buttonText;
                this.action2Text = moreGames.secondaryGame.buttonText;

                // Started after the URLs and texts are stored, because DownloadTexture uses them
                // to decide which buttons to show.
                StartCoroutine(DownloadTexture(moreGames.texture));
            }
            else
            {
                Debug.Log("Get more games error!");
            }
        }
    }

    private IEnumerator DownloadTexture(string textureUrl)
    {
        WWW www = new WWW(textureUrl);
        yield return www;

        // One image holds both games: the primary one at y 1118 and the secondary one at y 94,
        // each 1486×930. The image must be at least 2048 tall, or Sprite.Create rejects the rect, so
        // a failed download or a smaller image leaves the images as they are.
        Texture2D texture = www.texture;
        if (string.IsNullOrEmpty(www.error) && texture.width >= 1486 && texture.height >= 2048)
        {
            // Texture coordinates start at the bottom, so the rect at y 1118 is the upper part of
            // the image and the one at y 94 the lower. The pivot (0,0) is each sprite's
            // bottom-left corner.
            this.primaryGameImage.sprite = Sprite.Create(texture, new Rect(0, 1118, 1486, 930), new Vector2(0, 0));
            this.secondaryGameImage.sprite = Sprite.Create(texture, new Rect(0, 94, 1486, 930), new Vector2(0, 0));
        }
        www.Dispose();
        // Set whether or not new sprites were made.
        this.primaryGameImage.preserveAspect = true;
        this.secondaryGameImage.preserveAspect = true;

        // A button is shown only when its URL is non-empty. It keeps its existing label when no
        // button text came with it.
        if (this.actionUrlButton1 != null && this.actionUrlButton1.Length > 0)
        {
            this.actionButton1.SetActive(true);

            if (this.action1Text != null && this.action1Text.Length > 0)
            {
                this.actionButton1Text.text = this.action1Text;
            }
        }

        if (this.actionUrlButton2 != null && this.actionUrlButton2.Length > 0)
        {
            this.actionButton2.SetActive(true);

            if (this.action2Text != null && this.action2Text.Length > 0)
            {
                this.actionButton2Text.text = this.action2Text;
            }
        }

        CloseLoading();
        // Each picture's object must have a FadeInZoomObject.
        this.primaryGameImage.GetComponent<FadeInZoomObject>().Show();
        this.secondaryGameImage.GetComponent<FadeInZoomObject>().Show();
    }

    public void ActionButton1()
    {
        // Reachable only once the button is shown, which needs a non-empty URL.
        Application.OpenURL(this.actionUrlButton1);
    }

    public void ActionButton2()
    {
        Application.OpenURL(this.actionUrlButton2);
    }

    public void ActionOpenSeeOtherGames()
    {
        Application.OpenURL("market://developer?id=Sample+Studio");
    }

    public void ActionClose()
    {
        this.uifxController.ButtonClick();
        // The callback is registered before Out starts the fade, so the Main scene loads when the
        // fade-out completes.
        this.fadeController.SetOnFadeOutCompleteAction((obj) =>
        {
            SceneManager.LoadScene("Main");
        }).Out();
    }
}
