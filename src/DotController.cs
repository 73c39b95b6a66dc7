/*
 * Toggles a pair of objects so exactly one of enableDot and disableDot is active.
 */
using UnityEngine;

public class DotController : MonoBehaviour
{
    public GameObject enableDot;
    public GameObject disableDot;


    public void Enable(bool enable)
    {
        enableDot.SetActive(enable);
        disableDot.SetActive(!enable);
    }
}
