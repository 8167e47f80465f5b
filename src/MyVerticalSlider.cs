/*
 * Vertical slider whose 0 to 1 value maps the handle's y between Min and Max; it is moved by
 * dragging or by holding the up and down buttons, which step the value by 0.01 each fixed update.
 * BGFill scales in y with the value. DisableSlider hides the handle and fills fully; EnableSlider
 * shows it again at the current value.
 */
using UnityEngine;
using System;

public class MyVerticalSlider : MonoBehaviour {
	
	public Camera Cam;
	
	public RectTransform Handler;
	public RectTransform Min;
	public RectTransform Max;
	public RectTransform BGFill;
	
	private bool isMoveingByDrag = false;
	private bool isMoveingDown = false;
	private bool isMoveingUp = false;
	private bool IsEnabled = true;
	private float sliderValue;
	private Vector3 HandlerPoint;
	private Vector3 MinPoint;
	private Vector3 MaxPoint;
	private float HandlerX;

	public event Action<float> OnValueChanged = delegate {};
	
	public float SliderValue {
		get {
			return sliderValue;
		}
		set {
			if(sliderValue != value) {
				// The change test uses the unclamped value, so holding a button at 1 keeps firing
				// OnValueChanged(1).
				float newValue = Mathf.Clamp(value, 0, 1);
				MoveBGByValue(newValue);
				OnValueChanged(newValue);
				sliderValue = newValue;
			}
		}
	}
	
	void Awake () {
		if(Cam == null) {
			Cam = Camera.main;
		}
	}
	
	// Use this for initialization
	void Start () {
		HandlerPoint = Cam.WorldToScreenPoint(Handler.transform.position);
		MinPoint = Min.transform.position;
		MaxPoint = Max.transform.position;
		HandlerX = Handler.transform.position.x;
		
		MoveHandlerByValue();
	}
	
	void FixedUpdate () {
		if(!IsEnabled)
			return;
		if(isMoveingByDrag) {
			MoveToPos(Input.mousePosition);
		}	
		if(isMoveingUp) {
			// Up lowers the value towards Min, which the clamp in MoveToPos expects to sit above
			// Max.
			SliderValue -= 0.01f;
			MoveHandlerByValue();
		}
		if(isMoveingDown) {
			SliderValue += 0.01f;
			MoveHandlerByValue();
		}
	}

	void MoveToPos(Vector3 pos) {
		Vector3 posInCameraInX = new Vector3(HandlerPoint.x, pos.y, HandlerPoint.z);
		Vector3 posInWorld = Cam.ScreenToWorldPoint(posInCameraInX);
		// The bounds are Max.y then Min.y, so Min must lie above Max for the clamp to hold the
		// handle between them.
		posInWorld.y = Mathf.Clamp(posInWorld.y, MaxPoint.y, MinPoint.y);
		Handler.transform.position = posInWorld;
		
		SliderValue = GetDistanceInValue(MinPoint, Handler.transform.position, MaxPoint);
	}


	public void DisableSlider() {
		IsEnabled = false;
		Handler.gameObject.SetActive(false);
		// The disabled look is a full fill whatever the value.
		BGFill.transform.localScale = new Vector3(1, 1, 1);
	}
	public void EnableSlider() {
		IsEnabled = true;
		Handler.gameObject.SetActive(true);

		MoveHandlerByValue();
	}

	public void ButtonDownDown() {
		isMoveingDown = true;
	}
	
	public void ButtonDownUp() {
		isMoveingDown = false;
	}
	
	public void ButtonUpDown() {
		isMoveingUp = true;
	}
	
	public void ButtonUpUp() {
		isMoveingUp = false;
	}
	
	public void StartMove () {
		HandlerPoint = Cam.WorldToScreenPoint(Handler.transform.position);
		isMoveingByDrag = true;
	}
	
	public void StopMove() {
		isMoveingByDrag = false;
	}
	
	public void MoveBGByValue(float val) {
		BGFill.transform.localScale = new Vector3(BGFill.transform.localScale.x, val, BGFill.transform.localScale.z);
	}
	
	public void MoveHandlerByValue() {
		float handlerY = GetDistanceFromValue(MinPoint, SliderValue, MaxPoint);
		Handler.transform.position = new Vector3(HandlerX, handlerY, Handler.transform.position.z);
	}

	/// <summary>
	/// Sets the field and the handle directly, with no fill update and no OnValueChanged.
	/// </summary>
	public void MoveHandlerByValue(float val) {
		float handlerY = GetDistanceFromValue(MinPoint, val, MaxPoint);
		sliderValue = val;
		Handler.transform.position = new Vector3(HandlerX, handlerY, Handler.transform.position.z);
	}

	float GetDistanceFromValue(Vector3 start, float val, Vector3 end) {
		return Mathf.Lerp(start.y, end.y, val);
	}
	
	
	float GetDistanceInValue(Vector3 start, Vector3 current, Vector3 end) {
		return Mathf.InverseLerp(start.y, end.y, current.y);
	}
}
