/*
 * Turns pointer drags on a UI image into a direction clamped to the unit circle and moves the
 * first child image as a knob to match. Horizontal and Vertical return that direction, or the
 * keyboard axes while it is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class Joystick: MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler {
	private Image joystickBackgroundImg;
	private Image joystickImg;
	private Vector3 inputVector;

	void Start () {
		joystickBackgroundImg = GetComponent<Image> ();
		joystickImg = transform.GetChild (0).GetComponent<Image> ();
	}

	public virtual void OnPointerDown(PointerEventData ped){
		OnDrag (ped);
	}

	public virtual void OnPointerUp(PointerEventData ped){
		inputVector = Vector3.zero;
		joystickImg.rectTransform.anchoredPosition = Vector3.zero;
	}

	public virtual void OnDrag(PointerEventData ped){
		Vector2 pos;
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle (joystickBackgroundImg.rectTransform, ped.position, ped.pressEventCamera, out pos)) {
			Debug.Log ("Hello");
			pos.x = pos.x / joystickBackgroundImg.rectTransform.sizeDelta.x;
			pos.y = pos.y / joystickBackgroundImg.rectTransform.sizeDelta.y;

			// For a 200x200 background, local point (-50, 50) becomes (-0.25, 0.25) and then (0.5,
			// 0, -0.5), whose magnitude of about 0.71 is kept unchanged.
			inputVector = new Vector3 (pos.x * 2f + 1, 0, pos.y * 2f - 1);
			inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;
			// The knob's offset is at most a third of the background's size on each axis.
			joystickImg.rectTransform.anchoredPosition = new Vector3(inputVector.x*(joystickBackgroundImg.rectTransform.sizeDelta.x/3), inputVector.z*(joystickBackgroundImg.rectTransform.sizeDelta.y/3));
			Debug.Log (inputVector);
		}
	}

	public float Horizontal(){
		if (inputVector.x != 0)
			return inputVector.x;
		else
			return Input.GetAxis ("Horizontal");
	}

	public float Vertical(){
		if (inputVector.z != 0)
			return inputVector.z;
		else
			return Input.GetAxis ("Vertical");
	}
}
