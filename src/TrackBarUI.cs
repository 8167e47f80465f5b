/*
 * Draws a horizontal race progress bar. On start it measures the track from the start trigger to
 * the finish trigger, places a mark for each checkpoint and shows the player's pin. Each physics
 * step it maps the bike's x offset from the start onto the bar, and once a ghost is reported it
 * moves the first entry of PlayerPins the same way. It also places death and test-drive record
 * signs on request.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;


public class TrackBarUI : Singletone<TrackBarUI>
{
	public GameObject CheckPointUI;
	
	public RectTransform TrackBar;
	
	public GameObject LastDieSign;
	
	public GameObject TestDriveRecordSign;
	
	public PlayerPinUI[] PlayerPins;
	
	public PlayerPinUI SinglePlayerPin;
	
	private RectTransform _rect;
	
	private StartPointTriger start;
	
	private float TrackLenght;
	
	private float LastSinglePlayerPos;
	
	private bool _ghostEnabled;
	
	private GameObject DeathMark;
	
	private GhostPlayer GhostPlayer;

	private void Awake()
	{
		ST_GhostController.GhostCreated += this.EnableGhostPlayerPin;
	}
	
	private void OnDestroy()
	{
		ST_GhostController.GhostCreated -= this.EnableGhostPlayerPin;
	}
	
	private void Start()
	{
		this.start = UnityEngine.Object.FindObjectOfType<StartPointTriger>();
		FinishPointTriger finishPointTriger = UnityEngine.Object.FindObjectOfType<FinishPointTriger>();
		// Track length is finish x minus start x, so positions along the bar assume the finish
		// lies to the right of the start.
		this.TrackLenght = finishPointTriger.transform.position.x - this.start.transform.position.x;
		CheckPointTriger[] checkPoints = UnityEngine.Object.FindObjectsOfType<CheckPointTriger>();

		foreach (CheckPointTriger checkPointTriger in checkPoints)
		{
			float xPos = checkPointTriger.transform.position.x - this.start.transform.position.x;
			this.CreateCheckPointUI(this.GetPositionByXCoord(xPos));
		}
		this.EnableSinglePlayerPin();
	}
	
	private void FixedUpdate()
	{
		if (Singletone<GamePlayController>.Instance.IsTutorialMode)
		{
			return;
		}

		// Without a current player the last known offset is reused, so the pin stays where it was.
		if (Singletone<GamePlayController>.Instance.CurrentPlayer != null)
		{
			this.LastSinglePlayerPos = Singletone<GamePlayController>.Instance.CurrentPlayer.bike.transform.position.x - this.start.transform.position.x;
		}
		this.SinglePlayerPin.rect.localPosition = this.GetPositionByXCoord(this.LastSinglePlayerPos);
		if (this._ghostEnabled)
		{
			PlayerPinUI playerPinUI = this.PlayerPins[0];
			float xPos = this.GhostPlayer.bikeObject.transform.position.x - this.start.transform.position.x;
			playerPinUI.rect.localPosition = this.GetPositionByXCoord(xPos);
		}
	}
	
	private void EnableGhostPlayerPin(GhostPlayer pl)
	{
		// Pins are 7% of the bar width wide and 1.5 times that tall, so a 400-unit bar gives 28 by
		// 42.
		float pinWidth = this.TrackBar.rect.width * 0.07f;
		float pinHeight = pinWidth * 1.5f;
		this.PlayerPins[0].gameObject.SetActive(true);
		this.PlayerPins[0].rect.sizeDelta = new Vector2(pinWidth, pinHeight);
		this.GhostPlayer = pl;
		this._ghostEnabled = true;
	}
	
	private void EnableSinglePlayerPin()
	{
		float pinWidth = this.TrackBar.rect.width * 0.07f;
		float pinHeight = pinWidth * 1.5f;
		this.SinglePlayerPin.gameObject.SetActive(true);
		this.SinglePlayerPin.rect.sizeDelta = new Vector2(pinWidth, pinHeight);
	}
	
	/// <summary>
	/// Converts a world x offset from the start into a local x on a bar centred at zero. With a
	/// width of 400 and a track length of 200, offset 50 is a quarter of the track, or 100 units;
	/// subtracting half the width gives -100. Offset 250 would give 300 and is clamped to 200, and
	/// negative offsets clamp to -200.
	/// </summary>
	private Vector3 GetPositionByXCoord(float xPos)
	{
		float trackFraction = xPos / this.TrackLenght;
		float barX = trackFraction * this.TrackBar.rect.width;
		return new Vector3(Mathf.Clamp(barX - this.TrackBar.rect.width / 2f, -this.TrackBar.rect.width / 2f, this.TrackBar.rect.width / 2f), 0f, 0f);
	}
	
	private void CreateCheckPointUI(Vector3 pos)
	{
		GameObject checkPointMark = UnityEngine.Object.Instantiate(this.CheckPointUI) as GameObject;
		// The mark is parented to the bar with its world transform kept, so its scale is reset to
		// one and its position is then set in local space.
		checkPointMark.transform.SetParent(base.transform);
		checkPointMark.SetActive(true);
		RectTransform markRect = checkPointMark.GetComponent<RectTransform>();
		markRect.localScale = Vector3.one;
		markRect.localPosition = pos;
	}
	
	public RectTransform rect
	{
		get
		{
			if (this._rect == null)
			{
				this._rect = base.GetComponent<RectTransform>();
			}
			return this._rect;
		}
	}
	
	public void SetDeathPoint()
	{
		this.LastDieSign.SetActive(true);
		// Copies the single-player pin's world x and keeps the sign's own y and z.
		this.LastDieSign.transform.position = new Vector3(this.SinglePlayerPin.transform.position.x, this.LastDieSign.transform.position.y, this.LastDieSign.transform.position.z);
	}
	
	public void SetTestDriveRecordPoint(float x)
	{
		this.TestDriveRecordSign.SetActive(true);
		// Unlike SetDeathPoint, this takes its world x directly from the caller.
		this.TestDriveRecordSign.transform.position = new Vector3(x, this.TestDriveRecordSign.transform.position.y, this.TestDriveRecordSign.transform.position.z);
	}
}
