/*
 * Builds and navigates a carousel of special-offer products. CreateAllContent walks the product
 * config and instantiates one item for each base special whose base and discounted variants are
 * all unbought. SetPositionAndResize then widens this container and centres the first item.
 * Pointer release and arrow events from StoreUIController move CurrentIndex, and MoveTo slides the
 * container until that item sits at CenterRect. Each successful purchase clears and rebuilds the
 * whole list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpecialsContentCreator : MonoBehaviour
{
	/// <summary>
	/// Each special has a base id and three discounted variants; owning any of the four hides that
	/// special.
	/// </summary>
	private const string MADDADDY_SPECIAL     = "maddaddy_special";
	private const string MADDADDY_SPECIAL_30  = "maddaddy_special_discount_30";
	private const string MADDADDY_SPECIAL_50  = "maddaddy_special_discount_50";
	private const string MADDADDY_SPECIAL_70  = "maddaddy_special_discount_70";

	private const string FASTMAX_SPECIAL      = "fastmax_special";
	private const string FASTMAX_SPECIAL_30   = "fastmax_special_discount_30";
	private const string FASTMAX_SPECIAL_50   = "fastmax_special_discount_50";
	private const string FASTMAX_SPECIAL_70   = "fastmax_special_discount_70";

	private const string RAGEROVER_SPECIAL    = "ragerover_special";
	private const string RAGEROVER_SPECIAL_30 = "ragerover_special_discount_30";
	private const string RAGEROVER_SPECIAL_50 = "ragerover_special_discount_50";
	private const string RAGEROVER_SPECIAL_70 = "ragerover_special_discount_70";


	/// <summary>
	/// Private and filled only by CreateAllContent, so items are never set in the Inspector.
	/// </summary>
	private List<GameObject> ContentList = new List<GameObject>();
	public Camera CanvasCamera;

	public RectTransform CenterRect;

	public GameObject LeftArrow;
	public GameObject RightArrow;

	private Vector3 DownPoint;

	private int _CurrentIndex;

	void Start()
	{		
		UpdateContent();			

		// Subscribed in Start and removed in OnDestroy, so purchases rebuild the list even while
		// the object is disabled.
		ST_BillingManager.SuccesPurchaseEvent += UpdateContent;
	}

	void OnDestroy()
	{
		ST_BillingManager.SuccesPurchaseEvent -= UpdateContent;
	}

	private void OnEnable()
	{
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

	void UpdateContent()
	{
		// Destroy is deferred to the end of the frame, but the list is cleared at once, so old
		// items drop out of navigation immediately.
		DestroyAllContent();
		CreateAllContent();
	}

	private void CreateAllContent()
	{
		int counter = 0;

		foreach (var item in NonMonoSingleton<ST_ProductConfig>.Instance.ProductsList)
		{
			if (item.ItemID == ST_Item.Speacials)
			{

                // Only the three base ids create items; discounted ids and any other special fall
                // through the switch.
                switch (item.Id)
                {
                    case MADDADDY_SPECIAL:
                        if (!Singletone<ST_BillingManager>.Instance.IsPurchased(MADDADDY_SPECIAL) && 
                            !Singletone<ST_BillingManager>.Instance.IsPurchased(MADDADDY_SPECIAL_30) && 
                            !Singletone<ST_BillingManager>.Instance.IsPurchased(MADDADDY_SPECIAL_50) && 
                            !Singletone<ST_BillingManager>.Instance.IsPurchased(MADDADDY_SPECIAL_70))
                        {
                            // counter rises before each CreateContent, so the first shown special
                            // takes slot 1, not 0.
                            counter++;
                            CreateContent(item.Id, counter);
                        }
                        break;
                    case FASTMAX_SPECIAL:
                        if (!Singletone<ST_BillingManager>.Instance.IsPurchased(FASTMAX_SPECIAL) && 
                            !Singletone<ST_BillingManager>.Instance.IsPurchased(FASTMAX_SPECIAL_30) && 
                            !Singletone<ST_BillingManager>.Instance.IsPurchased(FASTMAX_SPECIAL_50) && 
                            !Singletone<ST_BillingManager>.Instance.IsPurchased(FASTMAX_SPECIAL_70))
                        {
                            counter++;
                            CreateContent(item.Id, counter);
                        }
                        break;
                    case RAGEROVER_SPECIAL:
                        if (!Singletone<ST_BillingManager>.Instance.IsPurchased(RAGEROVER_SPECIAL) && 
                            !Singletone<ST_BillingManager>.Instance.IsPurchased(RAGEROVER_SPECIAL_30) &&
                            !Singletone<ST_BillingManager>.Instance.IsPurchased(RAGEROVER_SPECIAL_50) &&
                            !Singletone<ST_BillingManager>.Instance.IsPurchased(RAGEROVER_SPECIAL_70))
                        {
                            counter++;
                            CreateContent(item.Id, counter);
                        }
                        break;
                }
			}
		}

		SetPositionAndResize();
	}

	private void DestroyAllContent()
	{
		foreach (var item in ContentList)
		{
			Destroy(item);
		}
		ContentList.Clear();
	}

	private void SetPositionAndResize()
	{		
		int contentCount = ContentList.Count;
		if (contentCount > 0)
		{			
			RectTransform thisRectTransform = gameObject.GetComponent<RectTransform>();
			UIHightDependence uIHightDependence = gameObject.GetComponent<UIHightDependence>();
			RectTransform parentRectTransform = gameObject.transform.parent.gameObject.GetComponent<RectTransform>();

			// Every item is sized from the first one's width.
			float itemWidth = ContentList[0].GetComponent<RectTransform>().sizeDelta.x;
			
			// Example: three items 200 wide give a container 800 wide, one item width more than
			// the items themselves.
			float fullWidth = itemWidth * (contentCount + 1);

			uIHightDependence.InitialRect = new Rect(0, 0, fullWidth, thisRectTransform.rect.height);
			thisRectTransform.sizeDelta = new Vector2(fullWidth, thisRectTransform.rect.height);
		}
		else
		{
			return;
		}

		// Reached only with at least one item; the first item becomes current and the container
		// jumps so that item is already centred.
		CurrentIndex = 0;

		Vector3 center = CenterRect.position;
		float distance = center.x - ContentList[CurrentIndex].GetComponent<RectTransform>().position.x;

		Vector3 targetPos = new Vector3(transform.position.x + distance, transform.position.y, transform.position.z);
		transform.position = targetPos;
		// The distance is now near zero, so this call mainly raises the scrolling flag and runs a
		// short slide when the object is active.
		MoveTo(ContentList[CurrentIndex].GetComponent<RectTransform>());
	}

	void CreateContent(string n, int index)
	{				
		GameObject special = ResourcesManager.LoadTrackStoreSpecial(n);

		// SetParent keeps the world transform by default, so the scale is reset to one afterwards.
		special.transform.SetParent(transform);
		special.transform.localScale = Vector3.one;

		RectTransform rT = special.GetComponent<RectTransform>();		

		float offset = 10;

		// Example: slot 2 with width 200 and the 10-unit gap lands at x=420.
		special.transform.localPosition = new Vector3(index * (rT.sizeDelta.x + offset), 0);

		ContentList.Add(special);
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

		Vector3 pivot = new Vector3(Screen.width / 2, 0, 0);

		RectTransform target = GetNearest(pivot).GetComponent<RectTransform>();

		MoveTo(target);
	}

	/// <summary>
	/// Unlike in CoinsContentController, any item, including the first and last, can be picked
	/// here.
	/// </summary>
	RectTransform GetNearest(Vector3 pivot)
	{	
		Vector3 worldPivot = Camera.main.ScreenToWorldPoint(pivot);
		if (CanvasCamera != null)
		{
			worldPivot = CanvasCamera.ScreenToWorldPoint(pivot);
		}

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
		if (CurrentIndex == 0)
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

		// An empty list overrides both checks above: with Count 0 and CurrentIndex 0, the
		// right-arrow test compares against -1 and would leave that arrow shown.
		if (ContentList.Count == 0)
		{
			RightArrow.SetActive(false);
			LeftArrow.SetActive(false);
		}	
	}

	private void MoveTo(RectTransform target)
	{				
		Vector3 center = CenterRect.position;

		float distance = center.x - target.position.x;

		Vector3 targetPos = Vector3.zero;
		targetPos = new Vector3(transform.position.x + distance, transform.position.y, transform.position.z);
        // StartCoroutine cannot run on an inactive object, and a purchase can rebuild the list
        // while the store is hidden; then nothing moves and the flag is left as it was.
        if (gameObject.activeInHierarchy)
        {
		    StoreUIController.Instance.IsContentScrolling = true;
		    StopAllCoroutines();
		    StartCoroutine(MovePart(targetPos));
        }
	}

	IEnumerator MovePart(Vector3 targetPos)
	{
		float time = 0;
		while (time < 1)
		{
			// Each frame lerps from the current position by a fraction that grows by 0.1, so the
			// loop ends after about ten frames.
			transform.position = Vector3.Lerp(transform.position, targetPos, time);
			time += 0.1f;
			yield return null;
		}

		StoreUIController.Instance.IsContentScrolling = false;
	}
}
