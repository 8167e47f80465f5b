/*
 * Runs a horizontal snap carousel over the items in ContentList. Pointer-release and arrow-button
 * events arrive through static StoreUIController events. A release picks the item nearest the
 * screen's horizontal centre, and an arrow click steps CurrentIndex by one. Every move goes
 * through MoveTo, which slides this object's transform until the chosen item lines up with
 * CenterRect. StoreUIController.Instance.IsContentScrolling stays raised while the slide runs, and
 * setting CurrentIndex refreshes the arrows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinsContentController : MonoBehaviour 
{
	public List<GameObject> ContentList = new List<GameObject>();
	public Camera CanvasCamera;

	public RectTransform CenterRect;

	public GameObject LeftArrow;
	public GameObject RightArrow;
	private Vector3 DownPoint;

	/// <summary>
	/// Starts at 1 because GetNearest never settles on the first item, and UpdateArrows treats
	/// index 1 as the left end.
	/// </summary>
	private int _CurrentIndex = 1;

	private void OnEnable()
	{
		// Static events hold their subscribers, so each handler added here is removed again in
		// OnDisable.
		StoreUIController.PointerDownAction += OnMouseDown;
		StoreUIController.PointerUpAction += OnMouseUp;
		StoreUIController.RightButtonClick += MoveRight;
		StoreUIController.LeftButtonClick += MoveLeft;

		UpdateArrows();
	}

	private void OnDisable()
	{
		StoreUIController.PointerDownAction -= OnMouseDown;
		StoreUIController.PointerUpAction -= OnMouseUp;
		StoreUIController.RightButtonClick -= MoveRight;
		StoreUIController.LeftButtonClick -= MoveLeft;

		LeftArrow.SetActive(false);
		RightArrow.SetActive(false);
	}

	public void OnMouseDown()
	{

	}

	public void OnMouseUp()
	{
		if (ContentList.Count == 0)
		{
			return;
		}

		// Only x matters, because GetNearest compares world x positions alone.
		Vector3 pivot = new Vector3(Screen.width / 2, 0, 0);

		RectTransform target = GetNearest(pivot).GetComponent<RectTransform>();

		MoveTo(target);
	}

	RectTransform GetNearest(Vector3 pivot)
	{	
		Vector3 worldPivot = Camera.main.ScreenToWorldPoint(pivot);
		if (CanvasCamera != null)
		{
			worldPivot = CanvasCamera.ScreenToWorldPoint(pivot);
		}

		// Screen.width is the starting bound, so if no item is closer in x the first item stays
		// the pick.
		float distanceToPivot = Screen.width;
		RectTransform nearest = ContentList[0].GetComponent<RectTransform>();

		foreach (GameObject item in ContentList)
		{
			RectTransform itemRect = item.GetComponent<RectTransform>();
			float distance = worldPivot.x - itemRect.transform.position.x;
			if (Mathf.Abs(distance) < Mathf.Abs(distanceToPivot))
			{
				distanceToPivot = distance;
				nearest = itemRect;
			}
		}

		// A pick of the first item is swapped for the second, so pointer release never lands on
		// index 0.
		if (nearest == ContentList[0].GetComponent<RectTransform>())
		{
			nearest = ContentList[1].GetComponent<RectTransform>();
		}

		if (nearest == ContentList[ContentList.Count - 1].GetComponent<RectTransform>())
		{
			nearest = ContentList[ContentList.Count - 1].GetComponent<RectTransform>();
		}

		CurrentIndex = ContentList.IndexOf(nearest.gameObject);

		return nearest;
	}

	public void MoveRight()
	{		
		int nextIndex = CurrentIndex + 1;
		if (nextIndex < ContentList.Count)
		{
			CurrentIndex = nextIndex;
			MoveTo(ContentList[CurrentIndex].GetComponent<RectTransform>());
		}
	}

	public void MoveLeft()
	{
		int nextIndex = CurrentIndex - 1;
		if (nextIndex >= 0)
		{
			CurrentIndex = nextIndex;
			MoveTo(ContentList[CurrentIndex].GetComponent<RectTransform>());
		}
	}

	public int CurrentIndex
	{
		get
		{
			return _CurrentIndex;
		}
		set
		{
			_CurrentIndex = value;
			UpdateArrows();
		}
	}

	private void UpdateArrows()
	{
		if (CurrentIndex <= 1)
		{
			LeftArrow.SetActive(false);
		}
		else
		{
			LeftArrow.SetActive(true);
		}

		if (CurrentIndex == ContentList.Count - 1)
		{
			RightArrow.SetActive(false);
		}
		else
		{
			RightArrow.SetActive(true);
		}
	}

	private void MoveTo(RectTransform target)
	{	
		Vector3 center = CenterRect.position;

		// Example: CenterRect at x=0 and target at x=3 give distance -3, so a container at x=5 is
		// sent to x=2, which brings the target to the centre.
		float distance = center.x - target.position.x;

		Vector3 targetPos = Vector3.zero;

		targetPos = new Vector3(transform.position.x + distance, transform.position.y, transform.position.z);

		StoreUIController.Instance.IsContentScrolling = true;
		// Stopping any running slide first keeps a single coroutine writing transform.position.
		StopAllCoroutines();
		StartCoroutine(MovePart(targetPos));
	}

	IEnumerator MovePart(Vector3 targetPos)
	{
		float time = 0;
		while (time < 1)
		{
			// Each frame lerps from the current position by a fraction that grows by 0.1, so the
			// remaining gap shrinks faster each step and the loop ends after about ten frames.
			transform.position = Vector3.Lerp(transform.position, targetPos, time);
			time += 0.1f;
			yield return null;
		}

		StoreUIController.Instance.IsContentScrolling = false;
	}
}
