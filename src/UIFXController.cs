/*
 * Loads the button click sound at Start, applies the saved audio on/off setting, plays the sound
 * on ButtonClick and unloads it on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFXController : MonoBehaviour
{
    /// <summary>
    /// AudioCenter handle, passed back to playSound and unloadSound.
    /// </summary>
    private int click;

    // Use this for initialization
    void Start()
    {
        click = AudioCenter.loadSound("button_click");

        if (ApplicationRepository.IsAudioEnabled())
        {
            AudioCenter.Unmute();
        }
        else
        {
            AudioCenter.Mute();
        }
    }

    void OnDestroy()
    {
        AudioCenter.unloadSound(click);
    }

    public void ButtonClick()
    {
        AudioCenter.playSound(click);
    }
}
