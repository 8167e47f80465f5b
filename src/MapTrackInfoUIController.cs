/*
 * Drives the map's track info panel: it picks the starting leaderboard scope, keeps the global and
 * friends toggles exclusive and shows the track label. It switches between the leaderboard view,
 * the connection warning and the preloader according to the game-service connection. While the
 * store is open it also blurs the main camera, through store events subscribed in Start and
 * removed in OnDestroy. Pointer and button handlers forward to the MapUIController found in Awake.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MapTrackInfoUIController : MonoBehaviour
{
	public Camera MainCamera;
	public GameObject trackInfoPanel;
	public ToggleButtonUIController globalButton;
	public ToggleButtonUIController friendsButton;
	public Text levelLabel;
	public Text connectionWarning;
	public Text generalWarning;
	public Button connectButton;
	public Image preloader;

	private Animator _animator;
	private MapUIController _mainController;
	private bool _storeOnScreen;
	private bool _visible = false;

	public bool StoreOnScreen { get { return _storeOnScreen; } }

	private void Awake()
	{
		_animator = GetComponent<Animator>();
		_mainController = FindObjectOfType<MapUIController>();

		// Needs a MapUIController in the scene with a selected point. If the template or
		// leaderboard lookup returns null, neither toggle is enabled here.
		TrackTemplate tpl = TracksConfig.Instance.GetTrackTemplate(_mainController.SelectedPoint.TrackId);
		if (tpl != null)
		{
			UM_Leaderboard leaderboard = UM_GameServiceManager.Instance.GetLeaderboard(UltimateMobileSettings.Instance.Leaderboards[tpl.Index].id);
			if (leaderboard != null)
			{
				// Friends scope is chosen only when the friends all-time list already holds at
				// least one score; an empty list falls back to global.
				if (leaderboard.GetScoresList(UM_TimeSpan.ALL_TIME, UM_CollectionType.FRIENDS).Count > 0)
				{
					_mainController.LeadersType = UM_CollectionType.FRIENDS;
					friendsButton.EnableButton();
				}
				else
				{
					_mainController.LeadersType = UM_CollectionType.GLOBAL;
					globalButton.EnableButton();
				}
			}
		}

		// Each toggle clears the other once it turns itself on, so at most one stays selected
		// after a click.
		globalButton.OnToggled += () =>
		{
			friendsButton.DisableButton();
		};
		
		friendsButton.OnToggled += () =>
		{
			globalButton.DisableButton();
		};

		levelLabel.font = SA_Singleton<LocalizationController>.instance.GetFont(levelLabel);
		
	}

	private void Start()
	{
		StoreUIController.ActionStoreHide += ActionStoreHide;
		StoreUIController.ActionStoreShow += ActionStoreShow;

		if (UM_GameServiceManager.Instance.IsConnected)
		{
			connectionWarning.enabled = false;
			connectButton.gameObject.SetActive(false);
		}
		else
		{
			connectionWarning.enabled = true;
			connectButton.gameObject.SetActive(true);
			preloader.enabled = false;
		}
	}

	private void OnDestroy()
	{
		StoreUIController.ActionStoreHide -= ActionStoreHide;
		StoreUIController.ActionStoreShow -= ActionStoreShow;
	}

	public void ShowPlayersInfo(bool visible)
	{
		if (UM_GameServiceManager.Instance.IsConnected)
		{
			_animator.SetBool("PlayersInfoIn", visible);
			connectionWarning.enabled = false;
			generalWarning.enabled = false;
			connectButton.gameObject.SetActive(false);
			// The preloader shows while the players list is hidden and hides once it is shown.
			// SetPreloader can override it later.
			preloader.enabled = !visible;
		}
		else
		{
			connectionWarning.enabled = true;
			connectButton.gameObject.SetActive(true);
			preloader.enabled = false;
		}
	}

	public void ShowPanel(string trackId)
	{
		// The _visible flag keeps a repeated call from restarting the fade-in, while the label is
		// still refreshed on every call.
		if (!_visible)
		{
			_visible = true;
			trackInfoPanel.SetActive(true);
			_animator.SetBool("PanelFadeIn", true);
		}
		TrackTemplate tpl = TracksConfig.Instance.GetTrackTemplate(trackId);
		// A localized word "Track" and a TrackNumber of 5 give "Track 5". An unknown id yields a
		// null template and throws here.
		levelLabel.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("track") + " " + tpl.TrackNumber.ToString();
	}

	public void SetInfo(string trackId)
	{
		TrackTemplate tpl = TracksConfig.Instance.GetTrackTemplate(trackId);
		levelLabel.text = SA_Singleton<LocalizationController>.instance.GetLocalizedString("track") + " " + tpl.TrackNumber.ToString();
	}

	public void SetPreloader(bool dataLoaded)
	{
		preloader.enabled = !dataLoaded;
	}

	public void HidePanel()
	{
		// The panel object stays active; only the animator fades it out.
		_visible = false;
		_animator.SetBool("PanelFadeIn", false);
	}

	public void OnPointerDown()
	{
		_mainController.SetScroll(false);
	}
	
	public void OnPointerUp()
	{
		_mainController.SetScroll(true);
	}

	public void OnRaceClick()
	{
		PlayClickSound();
		_mainController.RaceButtonClick();
	}
	
	public void PlayClickSound()
	{
		ESoundManager.PlaySound(GameConfig.CLICK_SOUND);
	}

	public void OnConnectClick()
	{
		Debug.Log("+++ OnConnectClick");
		PlayClickSound();
		ST_GameServiceManager.Instance.Connect();
	}

	private void ActionStoreShow()
	{
		_storeOnScreen = true;
		GarageBlurOn();
	}

	private void ActionStoreHide()
	{
		_storeOnScreen = false;
		GarageBlurOff();
	}

	private void GarageBlurOn()
	{
		MainCamera.GetComponent<BlurEffect>().enabled = true;
	}

	private void GarageBlurOff()
	{
		MainCamera.GetComponent<BlurEffect>().enabled = false;
	}
}
