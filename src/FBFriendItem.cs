using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One leaderboard row: name in upper case, "lv." plus level, score and avatar.
/// </summary>
public class FBFriendItem : MonoBehaviour
{

    public Image avatar;
    public Text username;
    public Text level;
    public Text score;

    private int avatarSize = 128;

    /// <summary>
    /// facebookId is the Facebook user id, which LoadAvatar puts into the picture URL.
    /// </summary>
    public void Bind(string username, string facebookId, string level, string score)
    {
        this.username.text = username.ToUpper();
        this.level.text = "lv." + level;
        this.score.text = score;
        StartCoroutine(LoadAvatar(facebookId));
    }

    public IEnumerator LoadAvatar(string facebookId)
    {
        // Square picture avatarSize pixels wide from the Graph picture endpoint.
        var url = "https://graph.facebook.com/" + facebookId + "/picture?width=" + avatarSize + "&height=" + avatarSize + "&type=square&redirect=true";
        WWW www = new WWW(url);
        Debug.Log(url + "\t" + www.error);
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
