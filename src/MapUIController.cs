/*
 * Drives the track-selection map screen: it loads the map sector prefab for the player's current
 * track block, scrolls it horizontally by pointer drag, and shows a track info panel with a
 * leaderboard for the selected track point. Pointer callbacks only set flags, and Update consumes
 * them each frame in the order press, scroll or glide, release. Selecting a point, toggling global
 * or friends, and game-service callbacks all lead to UpdateScoresPanelUI. That method either
 * requests scores from the service or, once scores are cached, builds topScoresLB, filters it and
 * fills the player rows through LeaderboardsUpdate. Events subscribed in Awake are unsubscribed in
 * OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class MapUIController : MonoBehaviour
{
	/// <summary>
	/// Number of leaderboard rows shown, number of scores requested per update, and the highest
	/// rank FilterTopScores keeps.
	/// </summary>
	private const int PLAYERS_COUNT = 6;
	public Camera mainCamera;
	public RectTransform mainCanvas;
	public RectTransform mapSectorPlaceholder;
	public RectTransform animsPanel;
	public RectTransform forestPanel;
	public MapTrackInfoUIController trackInfoPanel;
	/// <summary>
	/// LeaderboardsUpdate writes indices 0 to PLAYERS_COUNT - 1, so the array needs at least
	/// PLAYERS_COUNT entries.
	/// </summary>
	public PlayerInfoUIController[] _playerInfoUIControllers;
	public GameObject BackButton;

	/// <summary>
	/// Pointer position from the previous frame of a drag; Update subtracts the current position
	/// from it to get the scroll step.
	/// </summary>
	private Vector3 _startPoint = Vector3.zero;
	private RectTransform sectorPanel;

	/// <summary>
	/// Starts true so the first Update clears any drag state before a press arrives.
	/// </summary>
	private bool _pointerUp = true;
	private bool _draging;
	/// <summary>
	/// While set, the start of a drag keeps the selected point and the info panel open; only
	/// OnRootPanelPointerUpFake clears it.
	/// </summary>
	private bool _fake;
	private bool _pointerDown;
	private bool _isUIBlocked;
	private bool _enableScroll = true;

	/// <summary>
	/// Smoothed per-frame scroll step; together with the SmoothDamp velocity it keeps the map
	/// gliding after release.
	/// </summary>
	private float _deltax;
	private float _velocity;
	private TrackPointUIController _selectedPoint;
	private FriendResultUIController _activeFriend;
	private UM_CollectionType leadersType;
	/// <summary>
	/// Leaderboard ids already requested for the GLOBAL collection, so each global board is fetched
	/// at most once; friends requests are not recorded here.
	/// </summary>
	List<string> _CachedLeaderboards = new List<string>();
	/// <summary>
	/// Filled by RegisterTrackPoint and keyed by TrackId; Start and SelectedPoint index it
	/// directly, which throws KeyNotFoundException for an unregistered id.
	/// </summary>
	Dictionary<string, TrackPointUIController> _trackPoints = new Dictionary<string, TrackPointUIController>();


	/// <summary>
	/// Each row holds the name, the formatted time and the rank as a string, in that order.
	/// </summary>
	public List<string[]> topScoresLB = new List<string[]> { };

	#region MonoBehaviour methods
	void Awake ()
	{
		GetComponent<AudioSource>().volume = Singletone<PlayerData>.Instance.MusicVolume;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();

		// The prefab path is built from the current block, e.g. a block value of 3 loads
		// "MapSectors/MapSector_3".
		GameObject mapSector = ResourcesManager.LoadObjectPrefab ("MapSectors/MapSector_" + Singletone<PlayerData> .Instance.CurrentTrackBlock);
		mapSector.transform.SetParent (mapSectorPlaceholder);
		sectorPanel = mapSector.GetComponent<RectTransform> ();
		sectorPanel.localScale = Vector3.one;
		sectorPanel.anchoredPosition = Vector2.zero;

		// The sector prefab forwards its pointer events here, and these only raise flags that
		// Update reads.
		MapSectorUIController msc = mapSector.GetComponent<MapSectorUIController>();
		msc.OnPointerDown += OnRootPanelPointerDown;
		msc.OnPointerUp += OnRootPanelPointerUp;

		// size * (H - h) / h + size equals size * H / h; e.g. size 5, canvas height 640 and screen
		// height 1280 give 10. The canvas is then resized to the screen, so the clamps against
		// Screen.width work in pixels.
		float levelNewSize = mainCamera.orthographicSize  * ((Screen.height - mainCanvas.sizeDelta.y) / mainCanvas.sizeDelta.y) + mainCamera.orthographicSize;
		mainCamera.orthographicSize = levelNewSize;
		mainCanvas.sizeDelta =  new Vector2(Screen.width,Screen.height);

		// ReloadLeaderboards ignores a toggle for the collection type that is already active.
		trackInfoPanel.globalButton.OnToggled += () =>{
			ReloadLeaderboards(UM_CollectionType.GLOBAL);
		};

		trackInfoPanel.friendsButton.OnToggled += () =>{
			ReloadLeaderboards(UM_CollectionType.FRIENDS);
		};


		StoreUIController.ActionStoreHide += ActionStoreHide;
		StoreUIController.ActionStoreShow += ActionStoreShow;

		UM_GameServiceManager.OnPlayerConnected += HandleOnPlayerConnected;
		UM_GameServiceManager.ActionLeaderboardsInfoLoaded += HandleActionLeaderboardsInfoLoaded;

		Singletone<ST_GameServiceManager>.Instance.OnLeaderboardsUpdated += HandleOnLeaderboardsUpdated;


	}
	void OnDestroy ()
	{
		StoreUIController.ActionStoreHide -= ActionStoreHide;
		StoreUIController.ActionStoreShow -= ActionStoreShow;

		if(Singletone<ST_GameServiceManager>.HasInstance) {
			Singletone<ST_GameServiceManager>.Instance.OnLeaderboardsUpdated -= HandleOnLeaderboardsUpdated;
		}


		UM_GameServiceManager.OnPlayerConnected -= HandleOnPlayerConnected;
		UM_GameServiceManager.ActionLeaderboardsInfoLoaded -= HandleActionLeaderboardsInfoLoaded;
	}


	/// <summary>
	/// After sign-in, leaderboard info is loaded, and a successful result refreshes the scores
	/// panel through HandleActionLeaderboardsInfoLoaded.
	/// </summary>
	void HandleOnPlayerConnected () {
		SA_Singleton<UM_GameServiceManager>.Instance.LoadLeaderboardsInfo();

	}

	void HandleActionLeaderboardsInfoLoaded (UM_Result res) {
		if(res.IsSucceeded) {
			UpdateScoresPanelUI();
		}
	}

	void HandleOnLeaderboardsUpdated (UM_LeaderboardResult res) {
		if(res.IsSucceeded) {
			UpdateScoresPanelUI();
		}
	}


	/// <summary>
	/// If the last played track belongs to this block, the map is centred on its point and that
	/// point is selected.
	/// </summary>
	void Start () {
		if (NonMonoSingleton<TracksConfig>.Instance.Tracks[Singletone<PlayerData> .Instance.LastPlayedTrackId].Block.Id.Equals(Singletone<PlayerData>.Instance.CurrentTrackBlock)) {
			float pointX = mainCamera.WorldToScreenPoint (_trackPoints[Singletone<PlayerData>.Instance.LastPlayedTrackId].gameObject.transform.position).x;
			// The offset that brings the point to screen centre is clamped between right-edge
			// alignment and 0; e.g. screen 1000, sector 3000 and point at 2200 give -1700, within
			// [-2000, 0].
			float newPointX = Mathf.Clamp (Screen.width / 2f - pointX, Screen.width - sectorPanel.rect.width, 0);
			sectorPanel.anchoredPosition = new Vector2 (newPointX, sectorPanel.anchoredPosition.y);
			animsPanel.anchoredPosition = new Vector2 (newPointX, animsPanel.anchoredPosition.y);
			// The forest layer moves twice as far with doubled limits for parallax, so -1700
			// becomes -3400, within [-4000, 0].
			newPointX = Mathf.Clamp (newPointX * 2.0f, (Screen.width - sectorPanel.rect.width) * 2, 0);
			forestPanel.anchoredPosition = new Vector2 (newPointX, forestPanel.anchoredPosition.y);
			_trackPoints[Singletone<PlayerData>.Instance.LastPlayedTrackId].OnTrackPointClick ();
		}
	}

	void Update()
	{
		// While a level is loading or the store is shown, nothing scrolls and pending pointer
		// flags wait.
		if(_isUIBlocked || trackInfoPanel.StoreOnScreen) {
			return;
		}

		// A press starts a drag from the current pointer. A real press also deselects the point,
		// hides the info panel and hides the friend's name; a fake press leaves them.
		if(_pointerDown && _enableScroll)
		{
			_pointerDown = false;
			_draging = true;
			_startPoint = Input.mousePosition;


			if(_selectedPoint != null  && !_fake) {
				_selectedPoint.DeselectPoint();
				_selectedPoint = null;
			}

			if(!_fake) {
				trackInfoPanel.HidePanel();
				trackInfoPanel.ShowPlayersInfo(false);

				if(_activeFriend != null) {
					_activeFriend.HideName();
				}
			}

		}

		// Runs while dragging and, after release, while the SmoothDamp velocity remains, which
		// gives inertia.
		if(_draging || Mathf.Abs(_velocity) > 0.0001f)
		{
			Vector3 endPoint;
			if(_draging) {
				endPoint = Input.mousePosition;
			} else {
				// After release the target difference is 0, so _deltax decays towards 0 with a
				// smoothing time of 0.15 s.
				endPoint = _startPoint;
			}

			// Positive when the pointer moves left, and that moves the map left; e.g. 400 to 380
			// gives 20, and _deltax eases towards 20, lowering the panel x.
			float pointerDiff = _startPoint.x - endPoint.x;
            
			_deltax = Mathf.SmoothDamp(_deltax, pointerDiff, ref _velocity, 0.15f);

			float mapSectorNewX = Mathf.Clamp(sectorPanel.anchoredPosition.x - _deltax, Screen.width - sectorPanel.rect.width, 0);
			sectorPanel.anchoredPosition =  new Vector2(mapSectorNewX, sectorPanel.anchoredPosition.y);
			animsPanel.anchoredPosition = new Vector2(mapSectorNewX, animsPanel.anchoredPosition.y);
			float mapStarsNewX = Mathf.Clamp(forestPanel.anchoredPosition.x - _deltax * 2, ( Screen.width - sectorPanel.rect.width) * 2, 0);
			forestPanel.anchoredPosition =  new Vector2(mapStarsNewX, forestPanel.anchoredPosition.y);

			// Only movement since the last frame feeds the next difference.
			_startPoint = endPoint;
		}

		// Release ends the drag but keeps _velocity, so the glide above continues on later frames.
		if(_pointerUp && _enableScroll)
		{
			_pointerUp = false;
			_draging = false;
			_startPoint = Input.mousePosition;
		}
	}
	#endregion


	#region Public methods
	/// <summary>
	/// With nothing selected, falls back to the first track of the current block; e.g.
	/// FirstTrackIndex 7 gives "Track7". If no block matches it uses "Track1", and if several match
	/// the last one wins.
	/// </summary>
	public TrackPointUIController SelectedPoint
	{
		get
		{
			if(_selectedPoint == null) {
				int id = 1;
				foreach(TrackBlockTemplate t in NonMonoSingleton<TrackBlocksConfig>.Instance.BlocksList) {
					if(t.Id == Singletone<PlayerData> .Instance.CurrentTrackBlock) {
						id = t.FirstTrackIndex;
					}
				}
				string trackId = "Track" + id;
				Debug.LogWarning (trackId);
				return _trackPoints [trackId];
			}

			return _selectedPoint;
		}
	}

	public UM_CollectionType LeadersType 
	{
		get
		{
			return leadersType;
		}
		set
		{
			leadersType = value;
		}
	}

	/// <summary>
	/// At most one friend shows a name at a time, and picking the shown friend again hides it.
	/// </summary>
	public void SetActiveFriendPanel(FriendResultUIController friend)
	{
		if(_activeFriend == null)
		{
			_activeFriend = friend;
			_activeFriend.ShowName();
		}
		else
		{
			if(_activeFriend == friend)
			{
				_activeFriend.HideName();
				_activeFriend = null;
			}
			else
			{
				_activeFriend.HideName();
				_activeFriend = friend;
				_activeFriend.ShowName();
			}
		}
	}

	public void ShowTrackInfoPanel(TrackPointUIController trackPoint)
	{
		if(_isUIBlocked) {
			return;
		}

		// The first selection opens the panel; a later one deselects the old point and only swaps
		// the panel's content.
		if(_selectedPoint == null) {
			trackInfoPanel.ShowPanel(trackPoint.TrackId);
		}
		else {
			_selectedPoint.DeselectPoint();
			trackInfoPanel.SetInfo(trackPoint.TrackId);
		}

		_selectedPoint = trackPoint;

		Debug.Log("[MapUIController] [ShowTrackInfoPanel]");

		// The track template's Index picks the leaderboard from the configured list. A missing
		// rank-1 score means scores are not loaded, so PLAYERS_COUNT entries are requested;
		// results return via HandleOnLeaderboardsUpdated.
		if(SA_Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			Debug.Log("UM_GameServiceManager.State == GPConnectionState.STATE_CONNECTED");
			TrackTemplate trackTemplate = NonMonoSingleton<TracksConfig>.Instance.GetTrackTemplate(trackPoint.TrackId);
			UM_Leaderboard lb = SA_Singleton<UM_GameServiceManager>.Instance.GetLeaderboard(UltimateMobileSettings.Instance.Leaderboards[trackTemplate.Index].id);
			
			if(lb != null) {
				Debug.Log("Leaderboard lb != null");
				UM_Score score = lb.GetScore(1, UM_TimeSpan.ALL_TIME, leadersType);
				if(score == null) {
					if (leadersType == UM_CollectionType.GLOBAL){
						if(!_CachedLeaderboards.Contains(lb.id)) {
							Debug.Log("[MapUIController] [ShowTrackInfoPanel] [ST_GameServiceManager.Instance.UpdateLeaderboards]");
							Singletone<ST_GameServiceManager>.Instance.UpdateLeaderboards(lb.id, PLAYERS_COUNT, leadersType);
							_CachedLeaderboards.Add(lb.id);
						}
					} else {
						Debug.Log("[MapUIController] [ShowTrackInfoPanel] [ST_GameServiceManager.Instance.UpdateLeaderboards]");
						Singletone<ST_GameServiceManager>.Instance.UpdateLeaderboards(lb.id, PLAYERS_COUNT, leadersType);
					}
				} else {
					Debug.Log("[MapUIController] [UpdateScoresPanel]");
					UpdateScoresPanelUI ();
				}
			} else {
				Debug.Log("Leaderboard not found");
			}
			
		} else {
			Debug.Log("[UM_GameServiceManager.State] " + SA_Singleton<UM_GameServiceManager>.Instance.ConnectionSate);
		}
	}




	void ActionStoreHide()
	{
		BackButton.SetActive(true);
	}

	void ActionStoreShow()
	{
		BackButton.SetActive(false);
	}

	/// <summary>
	/// Marks the next drag as one that keeps the selection and info panel.
	/// </summary>
	public void OnRootPanelPointerDownFake()
	{
		_pointerDown = true;
		_fake = true;
	}
	
	public void OnRootPanelPointerUpFake()
	{
		_pointerUp = true;
		_fake = false;
	}

	public void OnRootPanelPointerDown()
	{
		_pointerDown = true;
	}

	public void OnRootPanelPointerUp()
	{
		_pointerUp = true;
	}

	/// <summary>
	/// While disabled, press and release flags stay pending and are acted on once scrolling is
	/// enabled again.
	/// </summary>
	public void SetScroll(bool enable)
	{
		_enableScroll = enable;
	}

	public void RaceButtonClick()
	{
		Debug.Log("+++ Map RaceButtonClick");
		if(_isUIBlocked) {
			return;
		}
		// Set before loading and not cleared in this class, so later map input, panel opening and
		// back clicks are ignored.
		_isUIBlocked = true;

		SA_Singleton<LevelLoader>.instance.LoadTrack(_selectedPoint.Track);
	}

	public void BackButtonClick()
	{
		Debug.Log("+++ MapUIController.Back");
		if(_isUIBlocked) {
			return;
		}

		ESoundManager.PlaySound(GameConfig.CLICK_SOUND);
		SA_Singleton<BlackLevelLoader>.instance.LoadLevel(Scene.TrackBlocks);
	}

	public void RegisterTrackPoint(TrackPointUIController point)
	{
		// For a duplicate TrackId the first registered point is kept.
		if(!_trackPoints.ContainsKey(point.TrackId))
			_trackPoints.Add(point.TrackId, point);
	}

	void ReloadLeaderboards(UM_CollectionType type) {

		Debug.Log("[MapUIController] [ReloadLeaderboards]");

		// Acts only on a change of collection type; it hides the rows, then requests scores or
		// shows cached ones as ShowTrackInfoPanel does.
		if(leadersType != type) {
			leadersType = type;
			trackInfoPanel.ShowPlayersInfo(false);
			TrackTemplate trackTemplate = NonMonoSingleton<TracksConfig>.Instance.GetTrackTemplate(_selectedPoint.TrackId);
			UM_Leaderboard lb = SA_Singleton<UM_GameServiceManager>.Instance.GetLeaderboard(UltimateMobileSettings.Instance.Leaderboards[trackTemplate.Index].id);
			if(lb != null) {
				
				UM_Score score = lb.GetScore(1, UM_TimeSpan.ALL_TIME, leadersType);
				if(score == null) {
					if (leadersType == UM_CollectionType.GLOBAL){
						if(!_CachedLeaderboards.Contains(lb.id)) {
							Debug.Log("[MapUIController] [ReloadLeaderboards] [ST_GameServiceManager.Instance.UpdateLeaderboards]");
							Singletone<ST_GameServiceManager>.Instance.UpdateLeaderboards(lb.id, PLAYERS_COUNT, leadersType);
							_CachedLeaderboards.Add(lb.id);
						}
					} else {
						Debug.Log("[MapUIController] [ReloadLeaderboards] [ST_GameServiceManager.Instance.UpdateLeaderboards]");
						Singletone<ST_GameServiceManager>.Instance.UpdateLeaderboards(lb.id, PLAYERS_COUNT, leadersType);
					}
				} else {
					UpdateScoresPanelUI ();
				}
			}
		}
	}

	void UpdateScoresPanelUI() {
		Debug.Log("[MapUIController] [UpdateScoresPanelUI]");
		if(_selectedPoint != null) {
			// Rows are rebuilt from scratch on each successful pass.
			topScoresLB.Clear();
			TrackTemplate trackTemplate = NonMonoSingleton<TracksConfig>.Instance.GetTrackTemplate(_selectedPoint.TrackId);
			Debug.Log(trackTemplate);
			Debug.Log(trackTemplate.Index);
			
			UM_Leaderboard lb = SA_Singleton<UM_GameServiceManager>.Instance.GetLeaderboard(UltimateMobileSettings.Instance.Leaderboards[trackTemplate.Index].id);
			if(lb != null) {
				UM_Score score = lb.GetScore(1, UM_TimeSpan.ALL_TIME, leadersType);
				if(score == null) {
					if (leadersType == UM_CollectionType.GLOBAL){
						if(!_CachedLeaderboards.Contains(lb.id)) {
							Debug.Log("[MapUIController] [UpdateScoresPanelUI] [ST_GameServiceManager.Instance.UpdateLeaderboards]");
							Singletone<ST_GameServiceManager>.Instance.UpdateLeaderboards(lb.id, PLAYERS_COUNT, leadersType);
							_CachedLeaderboards.Add(lb.id);
						}
					} else {
						Debug.Log("[MapUIController] [UpdateScoresPanelUI] [ST_GameServiceManager.Instance.UpdateLeaderboards]");
						Singletone<ST_GameServiceManager>.Instance.UpdateLeaderboards(lb.id, PLAYERS_COUNT, leadersType);
					}
				} else {
					Debug.Log("Showing teh scores");

					foreach (UM_Score s in lb.GetScoresList(UM_TimeSpan.ALL_TIME, leadersType)) {
						string[] scores = new string[3];
						// Null or empty player names are shown as "Noname".
						if(s.Player.Name != null && !s.Player.Name.Equals(string.Empty)){
							scores[0] = s.Player.Name;
						}
						else{
							scores[0] = "Noname";
						}	
						scores[1] = convertGoogleScoreToTime(s.LongScore);
						scores[2] = Convert.ToString(s.Rank);

						topScoresLB.Add(scores);
					}
					FilterTopScores ();
					LeaderboardsUpdate (topScoresLB);
				}
			} else {
				Debug.Log("LB is null");
			}
		} else {
			Debug.Log("WFTTTTTT");
		}
	}
	
	/// <summary>
	/// Keeps rows ranked 1 to PLAYERS_COUNT in their order, parsing the rank back from the string
	/// at index 2.
	/// </summary>
	void FilterTopScores(){
		List<string[]> tempTopScoresLB = new List<string[]>();
		for(int i = 0; i < topScoresLB.Count; i++){
			if(int.Parse(topScoresLB[i][2]) > 0 && int.Parse(topScoresLB[i][2]) <= PLAYERS_COUNT) {
				tempTopScoresLB.Add(topScoresLB[i]);
			}
		}
		topScoresLB = tempTopScoresLB;
	}
	
	/// <summary>
	/// The score is read as milliseconds and hours are dropped; e.g. 83456 gives "01:23:456" (D2
	/// pads only to two digits), and 3723000 gives "02:03:00".
	/// </summary>
	public string convertGoogleScoreToTime(long score){
		TimeSpan span = TimeSpan.FromMilliseconds(score);
		string convertedScore = string.Format("{0:D2}:{1:D2}:{2:D2}", span.Minutes, span.Seconds, span.Milliseconds);
		return convertedScore;
	}
	
	
	void LeaderboardsUpdate(List<string[]> leaderboards) {
		try{

			Debug.Log("[MapUIController] Leaderboards " + leaderboards);
			Debug.Log("[MapUIController] PlayerInfoUIControllers " + _playerInfoUIControllers);
			foreach (PlayerInfoUIController player in _playerInfoUIControllers) {
				player.SetVisible(false);
			}

			// count is the smaller of PLAYERS_COUNT and the number of rows.
			int count = ((PLAYERS_COUNT <= leaderboards.Count) ? PLAYERS_COUNT : leaderboards.Count);
		
			// Maps rank to row, keeping the first row for a duplicate rank.
			Dictionary<int, string[]> scores = new Dictionary<int, string[]>();
			for (int i = 0; i < count; i++) {
				if(!scores.ContainsKey(int.Parse(leaderboards[i][2])))
					scores.Add(int.Parse(leaderboards[i][2]), new string[]{leaderboards[i][0], leaderboards[i][1],leaderboards[i][2]});
			}		
			TrackTemplate trackTemplate = NonMonoSingleton<TracksConfig>.Instance.GetTrackTemplate(_selectedPoint.TrackId);
			UM_Leaderboard lb = SA_Singleton<UM_GameServiceManager>.Instance.GetLeaderboard(UltimateMobileSettings.Instance.Leaderboards[trackTemplate.Index].id);
			Debug.Log("[MapUIController] lb " + lb);
			UM_Score score = null;
			// Row rank - 1 is filled for ranks 1 to count; e.g. four rows ranked 1, 2, 3 and 5
			// fill rows 0 to 2, and rank 5 is not shown.
			for (int i = 1; i < count + 1; i++) {
				if(scores.ContainsKey(i)) {
					score = lb.GetScore(int.Parse(scores[i][2]), UM_TimeSpan.ALL_TIME, leadersType);
					_playerInfoUIControllers[i-1].SetVisible(true);
					_playerInfoUIControllers[i-1].SetValues(scores[i][0], scores[i][1], scores[i][2], score.Player);
					Debug.Log(scores[i][0] + " " + scores[i][1] + " " + scores[i][2] + " " + score.Player);
				}
			}
			
			// A current player ranked PLAYERS_COUNT or lower is shown in row count, or the last
			// row when count is already PLAYERS_COUNT; e.g. three rows and rank 10 use row 3.
			if(lb.CurrentPlayerScoreLoaded)
			{
				score = lb.GetCurrentPlayerScore(UM_TimeSpan.ALL_TIME, leadersType);
				Debug.Log("[MapUIController] score! " + score);
				if(score != null)
				{
					Debug.Log("[MapUIController] score " + score);
					if(score.Rank >= PLAYERS_COUNT)
					{
						count = ((count < PLAYERS_COUNT) ? count : PLAYERS_COUNT - 1);
						Debug.Log("count " + count);

						_playerInfoUIControllers[count].SetVisible(true);
						_playerInfoUIControllers[count].SetValues(score.Player.Name, convertGoogleScoreToTime(score.LongScore), score.Rank.ToString(), score.Player);
					}
				}
			}
			
			else
			{
				// Without a loaded player score, leaderboard info is requested; on Android the
				// success event reruns UpdateScoresPanelUI.
				if(Application.platform == RuntimePlatform.Android)
					SA_Singleton<UM_GameServiceManager>.Instance.LoadLeaderboardsInfo();
				else if(Application.platform == RuntimePlatform.IPhonePlayer)
					GameCenterManager.LoadLeaderboardInfo(lb.IOSId);
			}

			trackInfoPanel.ShowPlayersInfo(true);
			trackInfoPanel.SetPreloader(true);

		}
		catch(System.Exception e) {
			// An exception is logged, and the ShowPlayersInfo and SetPreloader calls are then
			// skipped.
			Debug.Log("Leaderboards error, message: " + e);
		}
	}


	#endregion
}
