/*
 * Keeps its RectTransform at InitialRect: position (x, y) and size (width, height), in the
 * canvas's units. InitialRect starts as the rect the panel has on Awake; scripts and animations
 * then move or resize the panel by changing it, and the change shows from the next frame.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class UIHightDependence : MonoBehaviour
{
	public Rect InitialRect;

	private RectTransform _RectTransform;

	void Awake()
	{
		_RectTransform = GetComponent<RectTransform>();
		InitialRect = new Rect(_RectTransform.anchoredPosition.x, _RectTransform.anchoredPosition.y,
			_RectTransform.sizeDelta.x, _RectTransform.sizeDelta.y);
	}

	void LateUpdate()
	{
		_RectTransform.anchoredPosition = new Vector2(InitialRect.x, InitialRect.y);
		_RectTransform.sizeDelta = new Vector2(InitialRect.width, InitialRect.height);
	}
}
