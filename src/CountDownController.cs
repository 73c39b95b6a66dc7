/*
 * Runs a three-two-one-go countdown as a coroutine, activating each number object one second apart
 * with a tick sound and then a final go sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CountDownController : MonoBehaviour
{
    public AudioController audioController;
    public GameObject num3;
    public GameObject num2;
    public GameObject num1;
    public GameObject go;

    public void StartCountDown(){
        StartCoroutine(Animation());
    }

    private IEnumerator Animation()
    {
        num3.SetActive(true);
        audioController.PlayCountdown();
        yield return new WaitForSeconds(1.0f);
        num2.SetActive(true);
        audioController.PlayCountdown();
        yield return new WaitForSeconds(1.0f);
        num1.SetActive(true);
        audioController.PlayCountdown();
        yield return new WaitForSeconds(1.0f);
        go.SetActive(true);
        audioController.PlayCountdownZero();
        yield return new WaitForSeconds(1.1f);
        // Earlier numbers stay active under later ones; all four are hidden together 1.1 s after
        // go, about 4.1 s after StartCountDown.
        num3.SetActive(false);
        num2.SetActive(false);
        num1.SetActive(false);
        go.SetActive(false);
    }
}
