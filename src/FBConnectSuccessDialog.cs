/*
 * Shows a dialog with the player's name and Facebook avatar. ShowDialog activates it, plays
 * DialogShow at double speed, sets the name and starts LoadAvatar, which fetches a square picture
 * for the current access token's user and puts it in the avatar image. Hiding plays a click, then
 * either deactivates at once or plays DialogHide and deactivates from a coroutine once that clip
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class FBConnectSuccessDialog : MonoBehaviour
{

    public UIFXController uifxController;

    [Space(10)]
    public Image avatar;

    public Text nameText;

    /// <summary>
    /// Requested picture width and height in pixels; 128 asks for a 128 by 128 square.
    /// </summary>
    private int avatarSize = 128;
    private Animator animator;

    public void ShowDialog(string name)
    {
        gameObject.SetActive(true);
        animator = GetComponent<Animator>();
        animator.speed = 2;
        animator.Play("DialogShow");

        nameText.text = name;

        StartCoroutine(LoadAvatar());

    }

    public void HideDialog()
    {
        // HideDialog(bool) plays the click.
        HideDialog(false);
    }

    public void HideDialog(bool animated)
    {
        uifxController.ButtonClick();
        if (animated)
        {
            animator.Play("DialogHide");
            StartCoroutine(OnAnimationCloseCompleted());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private IEnumerator OnAnimationCloseCompleted()
    {
        yield return null;  // spacer frame
        var animName = animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        while (animName == "DialogHide")
        {
            var animInfo = animator.GetCurrentAnimatorClipInfo(0);
            if(animInfo.Length == 0)
                break;                
            animName = animInfo[0].clip.name;
            yield return null;  // spacer frame
        }

        gameObject.SetActive(false);
    }

    public IEnumerator LoadAvatar()
    {
        // Reads AccessToken.CurrentAccessToken, so a Facebook login must be active before
        // ShowDialog runs.
        var url = "https://graph.facebook.com/" + AccessToken.CurrentAccessToken.UserId + "/picture?width=" + avatarSize + "&height=" + avatarSize + "&type=square&redirect=true";
        WWW www = new WWW(url);
        Debug.Log(url + "\t" + www.error);
        // Yielding the WWW suspends the coroutine until the download finishes or fails.
        yield return www;

        // A failed download keeps the avatar as it is.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            Debug.Log("waiting" + www.bytesDownloaded);
            Texture2D photo = www.texture;
            // The rect covers the whole picture, whatever size the server sent.
            avatar.sprite = Sprite.Create(photo, new Rect(0, 0, photo.width, photo.height), new Vector2(0, 0));
        }
        www.Dispose();
    }

}
