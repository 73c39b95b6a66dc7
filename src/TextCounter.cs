using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a number in the Text on its own GameObject, either at once or counting up to it.
/// </summary>
public class TextCounter : MonoBehaviour
{
    /// <summary>
    /// Seconds a count takes from its first number to its last.
    /// </summary>
    public float duration = 1f;

    private Text label;
    private Coroutine counting;

    /// <summary>
    /// Shows n at once; a count still running is stopped so it cannot overwrite n.
    /// </summary>
    public void SetValue(int n)
    {
        StopCount();
        Show(n);
    }

    /// <summary>
    /// Shows from, then counts up to to over duration seconds, ending exactly on to. A new count
    /// replaces one still running.
    /// </summary>
    public void StartCount(int from, int to)
    {
        StopCount();

        if (duration <= 0f)
        {
            Show(to);
            return;
        }

        counting = StartCoroutine(Count(from, to));
    }

    private void StopCount()
    {
        if (counting != null)
        {
            StopCoroutine(counting);
            counting = null;
        }
    }

    /// <summary>
    /// Each frame shows the value reached so far, rounded; the last step shows to itself.
    /// </summary>
    private IEnumerator Count(int from, int to)
    {
        float elapsed = 0f;
        Show(from);

        while (elapsed < duration)
        {
            yield return null;
            elapsed += Time.deltaTime;
            Show(Mathf.RoundToInt(Mathf.Lerp(from, to, Mathf.Min(elapsed / duration, 1f))));
        }

        Show(to);
        counting = null;
    }

    /// <summary>
    /// The Text is fetched on first use, so a call made before Awake still finds it.
    /// </summary>
    private void Show(int n)
    {
        if (label == null)
        {
            label = GetComponent<Text>();
        }

        label.text = n.ToString();
    }
}
