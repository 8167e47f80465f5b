/*
 * Runs the in-level tutorial in two stages, first basic gas control and then tilting. On load it
 * marks gameplay as tutorial mode, creates the overlay and tutorial UI prefabs, and turns off the
 * normal game camera. LateUpdate then glides the camera from the start point to the bike; once the
 * camera has nearly stopped, it hands control back to the game camera and starts the tutorial
 * animation. Checkpoints feed PointTriggered, which counts progress and, after two checkpoints,
 * moves to the tilt stage by respawning the bike at the first tilt checkpoint. A finish point
 * loads the garage. The stage is stored in PlayerData.TutorType, and the gas and time-scale
 * handlers check it.
 */
using UnityEngine;
using System;

public class TutorController : MonoBehaviour 
{
	/// <summary>
	/// This is the number of checkpoints in the first stage before the switch to the tilt stage.
	/// </summary>
	private const int TUTOR_MOVE_CHECKPOINTS = 2;
	private const int TUTOR_CLIMB_STEPS = 1;
	private const int TUTOR_FLIP_STEPS = 2;
	private const int TUTOR_WHEELIE_STEPS = 2;

	/// <summary>
	/// Raised when the first stage is completed; the empty handler lets it be raised with no
	/// subscribers.
	/// </summary>
	public static event Action TutorPointTriggered = delegate {};

	public Camera mainCamera;
	GamePlayCamera gpCamera;

	public GameObject startPoint;
	/// <summary>
	/// Starting velocity for SmoothDamp, which rewrites it each frame. Its x part decides when the
	/// glide is over.
	/// </summary>
	private Vector3 cameraVelocity = new Vector3 (0.5f, 0f, 0f);
	bool cameraMov = true;

	public BasePointTriger[] checkPoints;
	public BasePointTriger[] tiltCheckPoints;

	private GameObject tutorGO;
	private TutorOverlayController tutorOverlay;
	private TutorUIController tutorUI;
	private bool transitionStarted = false;

	private int tutorProgress;

	void Awake()
	{
		Singletone<GamePlayController>.Instance.IsTutorialMode = true;

		gpCamera = mainCamera.GetComponent<GamePlayCamera>();
		// The game camera stays off so it does not compete with the scripted glide in LateUpdate,
		// and it is turned back on when the glide ends.
		gpCamera.enabled = false;
		startPoint.GetComponent<MeshRenderer>().enabled = false;

		tutorGO = Instantiate (Resources.Load ("Prefabs/TutorOverlay")) as GameObject;
		tutorGO.SetActive (false);
		tutorOverlay = tutorGO.GetComponent<TutorOverlayController> ();

		GameObject tutorUIGO = Instantiate(Resources.Load("Prefabs/TutorUI")) as GameObject;
		tutorUI = tutorUIGO.GetComponent<TutorUIController>();
	}

	void Start()
	{
		UpdateGameUIForTutor();

		tutorGO.transform.parent = Singletone<GameUIController>.Instance.gameObject.transform;
		tutorGO.transform.localPosition = Vector3.zero;
		tutorGO.transform.localScale = new Vector3(45f, 45f, 45f);

		tutorUI.gameObject.transform.SetParent(Singletone<GameUIController>.Instance.gameObject.transform);
		RectTransform tutorRT = tutorUI.GetComponent<RectTransform>();
		tutorRT.anchoredPosition = Vector2.zero;
		tutorRT.sizeDelta = Vector2.zero;
		tutorRT.localScale = Vector3.one;
		tutorUI.gameObject.transform.localPosition = Vector3.zero;

		foreach (BasePointTriger point in checkPoints)
		{
			point.OnPointTriggered += PointTriggered;
		}
		foreach (BasePointTriger point in tiltCheckPoints)
		{
			point.OnPointTriggered += PointTriggered;
		}
	}

	void LateUpdate ()
	{
		// The glide waits for a player to exist, because its target is the bike's position.
		if (cameraMov && Singletone<GamePlayController>.Instance.CurrentPlayer != null)
		{
			if (!transitionStarted)
			{
				transitionStarted = true;
				// The camera snaps to the start point once, on the first frame a player exists, so
				// the glide always begins there.
				mainCamera.transform.position = startPoint.transform.position;
			}

			mainCamera.transform.position = Vector3.SmoothDamp(
				mainCamera.transform.position, 
				Singletone<GamePlayController>.Instance.CurrentPlayer.bike.transform.position + gpCamera.positionOffset,
				ref cameraVelocity, 1.0f);
			mainCamera.transform.LookAt(gpCamera.target.position);

			// The glide ends once horizontal speed drops below 0.1; control then passes to
			// GamePlayCamera and the tutorial UI starts.
			if (Mathf.Abs(cameraVelocity.x) < 0.1f)
			{
				gpCamera.enabled = true;
				cameraMov = false;

				LoadTutorUI();
			}
		}
	}

	private void UpdateGameUIForTutor()
	{
		if (Singletone<PlayerData>.Instance.TutorType == TutorialType.TutorialFirst)
		{
			Singletone<GameUIController>.Instance.HideGoBreak();
			Singletone<GameUIController>.Instance.Helmet.SetActive(false);
			Singletone<GameUIController>.Instance.HideLeftRight();
			Singletone<GameUIController>.Instance.HideUI();
			Singletone<GameUIController>.Instance.BreakButton.SetActive(false);
		}
		else if (Singletone<PlayerData>.Instance.TutorType == TutorialType.TutorialTilt)
		{
			Singletone<GameUIController>.Instance.Helmet.SetActive(false);
			Singletone<GameUIController>.Instance.HideUI();
			Singletone<GameUIController>.Instance.ShowGoBreak();
			Singletone<GameUIController>.Instance.ShowLeftRight();
		}
	}

	private void LoadTutorUI()
	{
		// AnimEnd unsubscribes itself, so each subscription handles a single animation end.
		tutorUI.OnTutorAnimEnd += AnimEnd;
		tutorUI.StartTutor(Singletone<PlayerData>.Instance.TutorType);
	}

	private void AnimEnd()
	{
		if (Singletone<PlayerData>.Instance.TutorType == TutorialType.TutorialFirst)
		{
			Singletone<GameUIController>.Instance.ShowGoBreak();
			Singletone<GameUIController>.Instance.BreakButton.SetActive(false);
		}
		else if (Singletone<PlayerData>.Instance.TutorType == TutorialType.TutorialTilt)
		{
			Singletone<GameUIController>.Instance.ShowGoBreak();
			Singletone<GameUIController>.Instance.RightTilt.SetActive(true);
			Singletone<GameUIController>.Instance.LeftTilt.SetActive(true);
		}

		tutorUI.OnTutorAnimEnd -= AnimEnd;
		tutorGO.SetActive(true);
		tutorOverlay.ZoomTo(Singletone<GameUIController>.Instance.Go.transform.position);

		if (Singletone<PlayerData>.Instance.TutorType == TutorialType.TutorialFirst)
		{
			tutorUI.tasksPanel.SetActive(true);

			// The gas handlers are wired only in the first stage and are never removed here. Both
			// check the stage, so they do nothing after the switch to tilting.
			Singletone<GameUIController>.Instance.OnGoPress += Gas;
			Singletone<GameUIController>.Instance.OnGoRelease += ReleaseGas;
		}
		else
		{
			tutorOverlay.gameObject.SetActive(false);
			tutorUI.hintPanel.SetActive(false);
			tutorUI.finishHintPanel.SetActive(true);
		}
	}

	private void PointTriggered(BasePointTriger point)
	{
		// Example: the second checkpoint of the first stage brings progress to 2, which switches
		// TutorType to the tilt stage and resets progress to 0. StartSeconTutorStage is then
		// scheduled after 1 second and the respawn after 1.8 seconds.
		tutorProgress++;
		tutorUI.SetProgress(tutorProgress);

		if (Singletone<PlayerData>.Instance.TutorType == TutorialType.TutorialFirst &&
			tutorProgress == TUTOR_MOVE_CHECKPOINTS)
		{
			tutorProgress = 0;
			// This re-subscribes for the tilt stage's intro animation, which StartSeconTutorStage
			// starts.
			tutorUI.OnTutorAnimEnd += AnimEnd;
			Singletone<PlayerData>.Instance.TutorType = TutorialType.TutorialTilt;
			TutorPointTriggered();
			Invoke("RespawnBikeForTiltTutor", 1.8F);

			Invoke("StartSeconTutorStage", 1f);
			SingletonePrefab<TricksNotificationController>.Instance.ShowInfoNotification ("well_done", TricksNotificationColor.Green);
		}

		// This check is separate from the stage switch, so any finish point ends the tutorial and
		// returns to the garage.
		if (point is FinishPointTriger)
		{
			Singletone<PlayerData>.Instance.TutorialEnded = true;
			Singletone<PlayerData>.Instance.UserReturnedFromMap = true;
			SA_Singleton<LevelLoader>.instance.LoadLevel (Scene.Garage);
		}
	}

	private void StartSeconTutorStage()
	{
		// Normal time is restored in case ReleaseGas had frozen it at 0.
		TimeManager.SetTimeScale (1f);
		tutorOverlay.gameObject.SetActive (false);
		tutorUI.hintPanel.SetActive (false);
		tutorUI.tasksPanel.SetActive (false);

		UpdateGameUIForTutor();
		tutorUI.StartTutor(Singletone<PlayerData>.Instance.TutorType);
	}

	private void RespawnBikeForTiltTutor()
	{
		// The first tilt checkpoint is registered as the respawn point before the restart, so the
		// tilt stage begins there.
		Singletone<GamePlayController>.Instance.RegisterNewCheckpoint(tiltCheckPoints[0].transform.position);
		Singletone<GamePlayController>.Instance.RestartLevel();
	}

	private void TitlLeft()
	{
	}

	private void TitlLeftReleace()
	{
	}

	private void TitRight()
	{
	}

	private void TitRightReleace()
	{
	}

	private void Gas()
	{
		if (Singletone<PlayerData>.Instance.TutorType == TutorialType.TutorialFirst)
		{
			tutorOverlay.gameObject.SetActive(false);
			tutorUI.hintPanel.SetActive(false);
			// Holding gas runs the game at normal speed. Releasing it freezes time and shows the
			// overlay and hint again, so the first stage advances only while gas is held.
			TimeManager.SetTimeScale(1f);
		}
	}

	private void ReleaseGas()
	{
		if (Singletone<PlayerData>.Instance.TutorType == TutorialType.TutorialFirst)
		{
			tutorOverlay.gameObject.SetActive(true);
			tutorUI.hintPanel.SetActive(true);
			TimeManager.SetTimeScale(0f);
		}
	}

	private void Break()
	{
	}

	private void ReelaseBreak()
	{
	}

}
