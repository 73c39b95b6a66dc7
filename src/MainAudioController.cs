/*
 * Loads the open-box sound on Start, plays it through OpenBox and unloads that handle when
 * destroyed.
 */
using UnityEngine;

public class MainAudioController : MonoBehaviour
{
    private int openBox;

    void Start()
    {
        openBox = AudioCenter.loadSound("openbox");
    }

    void OnDestroy()
    {
        AudioCenter.unloadSound(openBox);
    }

    public void OpenBox()
    {
        AudioCenter.playSound(openBox);
    }
}
