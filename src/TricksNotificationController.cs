/*
 * Shows two on-screen banners during play: one for tricks with their time bonus and one for
 * general information. After a banner finishes animating it is hidden by moving its rect to x
 * -1500. The controller lives across scenes and follows the gameplay controller's restart, death
 * and finish events to switch the notification camera on and off. A trick banner stays up while
 * the same trick repeats. It is hidden only once its animation has ended and ResetLastTrick has
 * cleared the trick, whichever of the two happens last. The appear sound plays at most once per
 * second.
 */
using UnityEngine;

public class TricksNotificationController : SingletonePrefab<TricksNotificationController>
{
	private const float StartNotXPos = -1500f;
	
	public BaseNotificationsUI InfoNotification;
	public TrickNotificationsUI TrickNotification;

	public Camera NotificationsUICamera;

	public float NotificationStillTime = 0.5f;

	private Tricks LastTrick;

	private bool TrickAnimationEnded;
	private bool SoundCanPlay = true;

	[SerializeField] private Color32 Top1Color = Color.white;
	[SerializeField] private Color32 Bot1Color = Color.black;
	
	[SerializeField] private Color32 Top2Color = Color.white;
	[SerializeField] private Color32 Bot2Color = Color.black;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		Singletone<GamePlayController>.Instance.OnRestartAction += EnableNotification;
		Singletone<GamePlayController>.Instance.OnDieAction += DisableNotification;
		Singletone<GamePlayController>.Instance.OnLevelFinishedAction += DisableNotification;
		TrickNotification.OnNotificationAnimationEnd += TrickNotificationEndHandler;
		InfoNotification.OnNotificationAnimationEnd += InfoNotificationEndHandler;

		// Both banners get the same two colour pairs in the same order.
		InfoNotification.AddColorToList (Top1Color, Bot1Color);
		InfoNotification.AddColorToList (Top2Color, Bot2Color);
		TrickNotification.AddColorToList (Top1Color, Bot1Color);
		TrickNotification.AddColorToList (Top2Color, Bot2Color);
	}

	void OnDestroy()
	{
		// This check comes first because the gameplay controller may already be gone when this
		// object is destroyed.
		if (Singletone<GamePlayController>.HasInstance)
		{
			Singletone<GamePlayController>.Instance.OnRestartAction -= EnableNotification;
			Singletone<GamePlayController>.Instance.OnDieAction -= DisableNotification;
			Singletone<GamePlayController>.Instance.OnLevelFinishedAction -= DisableNotification;
		}

		TrickNotification.OnNotificationAnimationEnd -= TrickNotificationEndHandler;
		InfoNotification.OnNotificationAnimationEnd -= InfoNotificationEndHandler;
		
	}

	
	public void ResetLastTrick()
	{
		LastTrick = Tricks.none;
		// If the animation has already finished, the hide is scheduled here; otherwise
		// TrickNotificationEndHandler schedules it when the animation ends.
		if (TrickAnimationEnded)
		{
			Invoke("HideTrickNotifiaction", NotificationStillTime);
		}
	}
	
	public void ShowTrickNotification(string textToken, float bonusTime, Tricks currentTrick, TricksNotificationColor color = TricksNotificationColor.Default, string prefix = "")
	{
		string sec = SA_Singleton<LocalizationController>.instance.GetLocalizedString ("sec");
		// The time text updates on every call, so a repeated trick refreshes its bonus without
		// replaying the animation. For example, 1.5 shows as "-1.50" followed by the localized
		// seconds word.
		TrickNotification.TrickParametersText.text = string.Format ("-{0:F2} " + sec + ".", bonusTime);
		
		if (LastTrick != currentTrick)
		{
			LastTrick = currentTrick;
			TrickNotification.SetBackgroundColor (color);
			PlaySound ();
			Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway (TrickNotification.gameObject);
			TrickAnimationEnded = false;
			TrickNotification.SetNotificationText (prefix + SA_Singleton<LocalizationController>.instance.GetLocalizedString (textToken));
		}
	}

	public void ShowInfoNotification(string textToken, TricksNotificationColor color = TricksNotificationColor.Default, string prefix = "", string postfix = "")
	{
		PlaySound ();
		InfoNotification.SetNotificationText (prefix + SA_Singleton<LocalizationController>.instance.GetLocalizedString (textToken) + postfix);
		InfoNotification.SetBackgroundColor (color);
		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway (InfoNotification.gameObject);
	}

	private void EnableNotification()
	{
		NotificationsUICamera.enabled = true;
	}
	
	private void DisableNotification()
	{
		NotificationsUICamera.enabled = false;
	}

	public void SetActiveUI(bool active)
	{	
		if (active)
		{
			EnableNotification ();
		}
		else 
		{
			DisableNotification ();
		}
	}
	
	
	private void TrickNotificationEndHandler()
	{
		TrickAnimationEnded = true;
		if (LastTrick == Tricks.none)
		{
			// The banner hides only if the trick has already been reset, so a trick still in
			// progress keeps it on screen.
			Invoke("HideTrickNotifiaction", NotificationStillTime);
		}
	}
	
	private void InfoNotificationEndHandler()
	{
		Invoke("HideInfoNotifiaction", NotificationStillTime);
	}

	private void HideInfoNotifiaction()
	{
		// The banner is hidden by shifting its rect to x -1500 rather than by deactivating it.
		InfoNotification.GetComponent<UIHightDependence>().InitialRect.x = StartNotXPos;
	}

	private void HideTrickNotifiaction()
	{
		TrickNotification.GetComponent<UIHightDependence>().InitialRect.x = StartNotXPos;
	}

	private void UnlockSound()
	{
		SoundCanPlay = true;
	}

	private void PlaySound()
	{
		if (SoundCanPlay)
		{
			ESoundManager.PlaySound (GameConfig.INFO_APPEARED_SOUND);
			// SoundCanPlay blocks further plays until UnlockSound runs one second later, so a
			// burst of notifications plays a single sound.
			SoundCanPlay = false;
			Invoke ("UnlockSound", 1f);
		}
	}
}
