/*
 * Shrinks the object uniformly to pressedScale while a pointer is held on it and restores scale 1
 * on release, but only while the Button on the same object is interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonPressedScale : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public float pressedScale = 0.9f;

	private Button button;
    // Start is called before the first frame update
    void Start()
    {
		button = gameObject.GetComponent<Button>();

    }

    public void OnPointerDown(PointerEventData eventData) {	
		if (button.interactable) {
			transform.localScale = new Vector3(pressedScale, pressedScale, pressedScale);
    	}
    }

    public void OnPointerUp(PointerEventData eventData) {
		if (button.interactable) {
				transform.localScale = new Vector3(1f, 1f, 1f);
    	}
    }
}
