/*
 * Opens and closes a settings panel and refreshes it from stored state each time it is toggled.
 * The sound and music buttons turn white when enabled and grey when disabled, read from
 * ApplicationRepository. When the player is logged in to Facebook, a logout button appears and the
 * panel is made taller. This class only displays the stored settings and does not change them.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class SettingsController : MonoBehaviour {

    PlayerRepository playerRepository = new PlayerRepository();

    public GameObject settingsPanel;
    public UIFXController uifxController;
    public Button musicButton;
    public Button audioButton;
    public GameObject facebookLogoutButton;

    private bool panelOpened;

    /// <summary>
    /// The panel always starts closed, matching panelOpened being false.
    /// </summary>
    void Awake () {
        this.panelOpened = false;
        this.settingsPanel.SetActive (false);
    }

    void Start () {}

    public void TogglePanel () {
        this.uifxController.ButtonClick ();
        // The refresh runs before the panel opens, so it shows current settings. It also runs when
        // closing.
        this.UpdateUI ();

        if (this.panelOpened) {
            this.ClosePanel ();
        } else {
            this.OpenPanel ();
        }
    }

    public void ClosePanel () {
        this.panelOpened = false;
        this.settingsPanel.SetActive (false);
    }

    public void OpenPanel () {
        this.panelOpened = true;
        this.settingsPanel.SetActive (true);
    }

    public void DisableMusicButton () {
        musicButton.GetComponent<Image> ().color = Color.grey;
    }

    public void EnableMusicButton () {
        musicButton.GetComponent<Image> ().color = Color.white;
    }

    public void DisableAudioButton () {
        audioButton.GetComponent<Image> ().color = Color.grey;
    }

    public void EnableAudioButton () {
        audioButton.GetComponent<Image> ().color = Color.white;
    }

    private void UpdateUI () {
        if (ApplicationRepository.IsAudioEnabled ()) {
            this.EnableAudioButton ();
        } else {
            this.DisableAudioButton ();
        }

        if (ApplicationRepository.IsMusicEnabled ()) {
            this.EnableMusicButton ();
        } else {
            this.DisableMusicButton ();
        }

        RectTransform rectTransform = settingsPanel.GetComponent<RectTransform> ();
        if (playerRepository.IsFacebookLogged ()) {
            this.facebookLogoutButton.SetActive (true);
            // Only the height changes: 784 with the logout button and 644 without, a difference of
            // 140. The current width is kept.
            rectTransform.sizeDelta = new Vector2 (rectTransform.rect.width, 784);
        } else {
            this.facebookLogoutButton.SetActive (false);
            rectTransform.sizeDelta = new Vector2 (rectTransform.rect.width, 644);
        }
    }

}
