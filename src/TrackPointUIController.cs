/*
 * One track marker on the map, whose game object name is its track id. It registers with the map
 * controller, draws lock, select and star images from the track state, and shows up to two
 * friends' results beneath it. Presses and releases go to the map's scroll handling. A release
 * counts as a click only if the pointer barely moved, which selects the point and opens the info
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TrackPointUIController : MonoBehaviour
{
	public Image defaultImage;
	public Image selectImage;
	public Image activeImage;

	public Image star1;
	public Image star2;
	public Image star3;

	public Text trackNumber;

	private MapUIController _mainController;
	private Animator _animator;
	private bool _selected;
	private TrackTemplate _tpl;

	private FriendResultUIController friend1;
	private FriendResultUIController friend2;

	/// <summary>
	/// Largest fraction of screen width or height the pointer may travel between press and release
	/// while still counting as a click.
	/// </summary>
	private const float MAX_SHIFT_DELTA = 0.03f;
	private Vector3 _StartMousePosition = Vector3.zero;


	public TrackTemplate Track { get { return _tpl; } }

	public string TrackId { get { return gameObject.name; } }


	private void Awake()
	{

		_animator = GetComponent<Animator>();
		_mainController = FindObjectOfType<MapUIController>();
		_mainController.RegisterTrackPoint(this);

		_tpl = TracksConfig.Instance.GetTrackTemplate(TrackId);
		UpdatePointUI();

		GameObject friendsListPanel = ResourcesManager.LoadObjectPrefab("MapSectors/FriendsListPanel");
		// Parented to this marker with unit scale and zero offset, so it sits on the point.
		friendsListPanel.transform.SetParent(transform);
		RectTransform friendsListRect = friendsListPanel.GetComponent<RectTransform>();
		friendsListRect.localScale = Vector3.one;
		friendsListRect.anchoredPosition = Vector2.zero;
		
			FriendResultUIController[] friendResults = friendsListPanel.GetComponentsInChildren<FriendResultUIController>(true);
			// Expects at least two FriendResultUIController children, inactive ones included;
			// fewer throws on indexing.
			friend1 = friendResults[0];
			friend1.SetMainController(_mainController);
			friend2 = friendResults[1];
			friend2.SetMainController(_mainController);
		
			// Passes the track index plus one. Only the first two entries are shown, and any row
			// without data keeps its prefab state.
			List<ST_FriendProgress> info = ST_WebServerManager.GetFirendsProgressOnTrack(_tpl.Index + 1);
			
			if (info.Count >= 1)
			{
				friend1.gameObject.SetActive(true);
				friend1.SetFriendInfo(info[0]);
			}
			
			if (info.Count >= 2)
			{
				friend2.gameObject.SetActive(true);
				friend2.SetFriendInfo(info[1]);
			}
	}

	public void OnTrackPointClick()
	{
		// Clicks on a closed track do nothing, not even the sound.
		if (_tpl.State == TrackState.Closed) { return; }
		ESoundManager.PlaySound(GameConfig.CLICK_SOUND);
		if (!_selected)
		{
			_selected = true;
			_mainController.ShowTrackInfoPanel(this);
			_animator.SetBool("Selected", true);
		}
		UpdatePointUI();
	}

	public void OnTrackPointDown()
	{
		_mainController.OnRootPanelPointerDownFake();
		_StartMousePosition = Input.mousePosition;
	}

	public void OnTrackPointUp()
	{
		_mainController.OnRootPanelPointerUpFake();
		Vector3 UpMousePos = Input.mousePosition;

		// On a 1000-pixel-wide screen the pointer may move at most 30 pixels across; a longer drag
		// fires no click.
		if (Mathf.Abs(_StartMousePosition.x - UpMousePos.x) / Screen.width <= MAX_SHIFT_DELTA &&
		    Mathf.Abs(_StartMousePosition.y - UpMousePos.y) / Screen.height <= MAX_SHIFT_DELTA)
		{
			OnTrackPointClick();
		}
	}
	
	public void DeselectPoint()
	{
		_selected = false;
		_animator.SetBool("Selected", false);
		UpdatePointUI();
	}

	private void UpdatePointUI()
	{
		// Only the Closed case turns the default image back on; every other state leaves it off.
		defaultImage.enabled = false;

		switch (_tpl.State)
		{
			case TrackState.Closed:
			{
				defaultImage.enabled = true;
				activeImage.enabled = false;
				selectImage.enabled = false;
				
				star1.enabled = false;
				star2.enabled = false;
				star3.enabled = false;
				break;
			}
			case TrackState.Played:
			{
				activeImage.enabled = !_selected;
				selectImage.enabled = _selected;
				
				star1.enabled = false;
				star2.enabled = false;
				star3.enabled = false;
				break;
			}
			case TrackState.Bronze:
			{
				activeImage.enabled = !_selected;
				selectImage.enabled = _selected;

				star1.enabled = true;
				star2.enabled = false;
				star3.enabled = false;
				break;
			}
			case TrackState.Silver:
			{
				activeImage.enabled = !_selected;
				selectImage.enabled = _selected;

				star1.enabled = true;
				star2.enabled = true;
				star3.enabled = false;
				break;
			}
			case TrackState.Gold:
			{
				activeImage.enabled = !_selected;
				selectImage.enabled = _selected;

				star1.enabled = true;
				star2.enabled = true;
				star3.enabled = true;
				break;
			}
		}
	}
}
