/*
 * Positions the sibling ScrollRect by converting content-space coordinates into its normalized
 * scroll positions. Start jumps to the default position, and ScrollToAnimate eases from the
 * current position to a child's anchored position over a given time. Both paths force a canvas
 * layout update and wait one frame before reading or writing positions, so content and viewport
 * sizes are current.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewController : MonoBehaviour
{
	private float defaultHorizontalPosition = 0;
	private float defaultVerticalPosition = 0;
	private ScrollRect scrollRect;

	private float contentWidth = 0;
	private float contentHeight = 0;

    void Awake()
    {
        scrollRect = gameObject.GetComponent<ScrollRect>();
    }

    // Start is called before the first frame update
    void Start()
    {
        float horizontalNormalizedPosition = GetHorizontalNormalizedPosition(defaultHorizontalPosition);
        float verticalNormalizedPosition = GetVerticalNormalizedPosition(defaultVerticalPosition);

        StartCoroutine(SetScollViewPosition(horizontalNormalizedPosition, verticalNormalizedPosition));
    }

	/// <summary>
	/// Read only in Start, so both setters must run before it to take effect.
	/// </summary>
	public void SetDefaultVerticalPosition(float defaultVerticalPosition) {
		this.defaultVerticalPosition = defaultVerticalPosition;
	}

	public void SetDefaultHorizontalPosition(float defaultHorizontalPosition) {
		this.defaultHorizontalPosition = defaultHorizontalPosition;
	}

	public void ScrollToAnimate(RectTransform rectTransform, float time){
		float horizontalNormalizedPosition = GetHorizontalNormalizedPosition(rectTransform.anchoredPosition.x);
        float verticalNormalizedPosition = GetVerticalNormalizedPosition(rectTransform.anchoredPosition.y);

		StartCoroutine(SetScrollViewPositionAnimate(horizontalNormalizedPosition, verticalNormalizedPosition, time));
	}

	private float GetHorizontalNormalizedPosition(float position)
    {
        // Both converters return 1 + position / scrollable size, clamped to 0..1: with content
        // 1000 wide and viewport 400, position -300 gives 1 + (-300 / 600) = 0.5 and position 0
        // gives 1.
        contentWidth = scrollRect.content.rect.width - scrollRect.viewport.rect.width;
        return Mathf.Clamp01(1 + position / contentWidth);
    }

    private float GetVerticalNormalizedPosition(float position)
    {
        contentHeight = scrollRect.content.rect.height - scrollRect.viewport.rect.height;
        return Mathf.Clamp01(1 + position / contentHeight);
    }

    private IEnumerator SetScollViewPosition(float horizontalNormalizedPosition, float verticalNormalizedPosition)
    {
        Canvas.ForceUpdateCanvases();
        yield return null;
        scrollRect.horizontalNormalizedPosition = horizontalNormalizedPosition;
        scrollRect.verticalNormalizedPosition = verticalNormalizedPosition;
        Canvas.ForceUpdateCanvases();
    }

	private IEnumerator SetScrollViewPositionAnimate(float horizontalNormalizedPosition, float verticalNormalizedPosition, float time){
		Canvas.ForceUpdateCanvases();
        yield return null;

		float hStart = scrollRect.horizontalNormalizedPosition;
		float vStart = scrollRect.verticalNormalizedPosition;

		float elapsedTime = 0;
        float lerpedAmount = 0;

        while (elapsedTime <= time)
        {
			// SmoothStep eases the factor so the scroll starts and ends slowly; the start values
			// are read after the layout wait.
			lerpedAmount = Mathf.SmoothStep(0,1, (elapsedTime / time));
			scrollRect.horizontalNormalizedPosition = Mathf.Lerp(hStart, horizontalNormalizedPosition, lerpedAmount);
        	scrollRect.verticalNormalizedPosition = Mathf.Lerp(vStart, verticalNormalizedPosition, lerpedAmount);
			// Forcing a canvas update each step applies the new position before the frame ends.
			Canvas.ForceUpdateCanvases();
            elapsedTime += Time.deltaTime;

            // Yield here
            yield return new WaitForEndOfFrame();
        }
	} 
}
