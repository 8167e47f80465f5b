/*
 * Horizontal drag slider that maps the handle's world x between Min and Max to a 0 to 1 value,
 * scales BGFill in x to match, and raises OnValueChanged. StartMove and StopMove bracket a drag.
 * While dragging, FixedUpdate moves the handle to the pointer's screen x at the handle's captured
 * screen y and depth.
 */
using UnityEngine;
using System;

public class MyHorizontalSlider : MonoBehaviour {

	public Camera Cam;

	public RectTransform Handler;
	public RectTransform Min;
	public RectTransform Max;
	public RectTransform BGFill;

	private bool isMoveing = false;
	private float sliderValue;
	private Vector3 HandlerPoint;
	private Vector3 MinPoint;
	private Vector3 MaxPoint;

	public event Action<float> OnValueChanged = delegate {};

	public float SliderValue {
		get {
			return sliderValue;
		}
		set {
			// The fill and the event get the new value before the field stores it, so a handler
			// reading SliderValue still sees the old value.
			if(sliderValue != value) {
				MoveBGByValue(value);
				OnValueChanged(value);
				sliderValue = value;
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

		MoveHandlerByValue();
	}
	
	void FixedUpdate () {
		if(isMoveing) {
			MinPoint = Min.transform.position;
			MaxPoint = Max.transform.position;

			// Keeps the handle's screen y and depth so only x follows the pointer.
			Vector3 posInCameraInX = new Vector3(Input.mousePosition.x, HandlerPoint.y, HandlerPoint.z);
			Vector3 posInWorld = Cam.ScreenToWorldPoint(posInCameraInX);
			posInWorld.x = Mathf.Clamp(posInWorld.x, MinPoint.x, MaxPoint.x);
			Handler.transform.position = posInWorld;

			// E.g. Min x 0, Max x 4 and handle at 1 give 0.25.
			SliderValue = GetDistanceInValue(MinPoint, Handler.transform.position, MaxPoint);
		}
	}

	public void StartMove () {
		HandlerPoint = Cam.WorldToScreenPoint(Handler.transform.position);
		isMoveing = true;
	}

	public void StopMove() {
		isMoveing = false;
	}

	public void MoveBGByValue(float val) {
		BGFill.transform.localScale = new Vector3(val, BGFill.transform.localScale.y, BGFill.transform.localScale.z);
	}


	public void MoveHandlerByValue() {
		float handlerX = GetDistanceFromValue(MinPoint, SliderValue, MaxPoint);
		Handler.transform.position = new Vector3(handlerX, Handler.transform.position.y, Handler.transform.position.z);
	}

	float GetDistanceFromValue(Vector3 start, float val, Vector3 end) {
		return Mathf.Lerp(start.x, end.x, val);
	}


	float GetDistanceInValue(Vector3 start, Vector3 current, Vector3 end) {
		return Mathf.InverseLerp(start.x, end.x, current.x);
	}
}
