/*
 * Writes the stage number with a suffix into this object's Text: 1 becomes "1s", 2 becomes "2n",
 * others get "t", as in "3t".
 */
using UnityEngine;
using UnityEngine.UI;

public class StageNumberController : MonoBehaviour
{
    public void SetValue(int stage)
    {
        var text = gameObject.GetComponent<Text>();
        if (stage == 1)
            text.text = stage.ToString() + "s";
        else if (stage == 2)
            text.text = stage.ToString() + "n";
        else
            text.text = stage.ToString() + "t";
    }
}
