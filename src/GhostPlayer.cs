/*
 * Turns a spawned bike and rider into a replay ghost and drives it along recorded samples. Awake
 * strips every behaviour, collider, joint and rigidbody except the ones it needs, so nothing moves
 * it but this script. SetDataList supplies the samples and sets the starting pose. Once the
 * level-start event fires, Update places the bike between the two samples around the race timer's
 * current global time.
 */
using System.Collections.Generic;
using UnityEngine;

public class GhostPlayer : PlayerInfo
{
	public GameObject			                bikeObject;
	public List<GhostDataBundle>                DataBundleList;             // данные привязанные к занной гонке
	public List<GameObject>		                wheels		    = new List<GameObject>();
	public List<GameObject>		                suspensions		= new List<GameObject>();


	private Transform                           GhostTransform;
	private bool                                IsStarted;
	/// <summary>
	/// Current starts at 0 and Next at 1, and both move up together, so they always point to two
	/// neighbouring samples.
	/// </summary>
	private int                                 NextMovementPointIndex  = 1;
	private RaceTimer                           Timer;
	private int                                 CurrentMovementPointIndex;
	



	/// <summary>
	/// The cleanup runs in Awake, so the ghost has no physics or game logic before its first frame.
	/// </summary>
	void Awake() 
	{										// начинаем бороться с детьми привидения
		CleanPlayer ();
		Singletone<GamePlayController>.Instance.OnLevelStartedAction += OnLevelStartedActionHandler;
	}

	void Start()
	{
		// The timer is only read in Update after the race starts, so fetching it in Start is early
		// enough.
		Timer = RaceTimer.Instance;
	}

	void Update()
	{
		if (!IsStarted) return;			// принимаем данные для временнЫх точек "привидения"


        // Replay stops once Next reaches Count, and the ghost then holds its last pose. For
        // example, with samples at 0.5 s and 1.0 s and a timer at 0.75 s, dt is 0.5 and the bike
        // sits halfway between them.
        if (NextMovementPointIndex < DataBundleList.Count)
        {
                float dt = Mathf.InverseLerp(DataBundleList[CurrentMovementPointIndex].Time, 
				    DataBundleList[NextMovementPointIndex].Time, Timer.GetCurrentGlobalTime());

                UpdateGhostMovement(DataBundleList[CurrentMovementPointIndex],
                    DataBundleList[NextMovementPointIndex],
                    dt);


                //проверяет достигло ли время временной точки CurrentMovementPointIndex
                if (dt == 1)
                {
                    // InverseLerp clamps to 0..1, so dt becomes exactly 1 once the time passes the
                    // next sample. Only one segment is advanced per frame, so a frame that skips
                    // several samples catches up over the following frames.
                    CurrentMovementPointIndex++;
                    NextMovementPointIndex++;
                }
        }
	}

	void OnDestroy()
	{
		if(Singletone<GamePlayController>.HasInstance)
		{
			Singletone<GamePlayController>.Instance.OnLevelStartedAction -= OnLevelStartedActionHandler;
		}
	}




	/// <summary>
	/// Needs at least two samples. This puts the ghost at its first recorded pose before the race
	/// begins.
	/// </summary>
	public void SetDataList(List<GhostDataBundle> list)
	{
		DataBundleList = list;
		UpdateGhostMovement (DataBundleList [ 0 ], DataBundleList [ 1 ], 0);
	}




	// нагоняем порядок в данную ситуацию
	private void CleanPlayer ()
	{
		// GetComponent expects the Player to be on this same object.
		Player currentPlayer = GetComponent<Player>();

		bikeObject								= currentPlayer.bike.gameObject;
		GhostTransform							= bikeObject.transform;


		// Only the bike transform is driven from now on, so the rider is parented to it to follow.
		currentPlayer.rider.transform.parent = bikeObject.transform;

		foreach (Wheel2D wheel in currentPlayer.bike.parts.wheels)
		{
			wheels.Add (wheel.gameObject);
			suspensions.Add (wheel.suspension.gameObject);
		}


		// Every behaviour except GhostPlayer, Player and CustomizationPoint is removed, so the
		// ghost runs no game logic of its own.
		MonoBehaviour[] cs = currentPlayer.gameObject.GetComponentsInChildren<MonoBehaviour> ();
		foreach (MonoBehaviour c in cs)
		{
			if (c is GhostPlayer) continue;
			if (c is Player) continue;
			if (c is CustomizationPoint) continue;
			DestroyImmediate (c);
		}


		Collider[] cls = currentPlayer.gameObject.GetComponentsInChildren<Collider> ();
		foreach (Collider c in cls)
		{
			DestroyImmediate (c);
		}

		// Joints are removed before rigidbodies because Unity refuses to remove a Rigidbody that a
		// Joint still depends on.
		Joint[] j = currentPlayer.gameObject.GetComponentsInChildren<Joint> ();
		foreach (Joint oj in j)
		{
			DestroyImmediate (oj);
		}


		Rigidbody[] rgb = currentPlayer.gameObject.GetComponentsInChildren<Rigidbody> ();
		foreach (Rigidbody r in rgb) 
		{
			DestroyImmediate (r);
		}
		// Destroy is deferred, unlike DestroyImmediate, so the Player is only removed after the
		// component loops above have finished with it.
		Destroy (currentPlayer);
	}



	public void ApplayAppearance(BikeAppearance appearance)
	{
		// The material path is built from the enum name, for example BikeAppearance.Ghost loads
		// "Materials/Ghost".
		Material mat = Resources.Load<Material> ("Materials/" + appearance.ToString ());
		foreach(MeshRenderer render in GetComponentsInChildren<MeshRenderer>())
		{
			render.materials = new Material [] { mat };
			render.receiveShadows = false;
			render.castShadows = false;

			// A renderer that was disabled still gets the material first, and then is removed
			// entirely.
			if (!render.enabled)
			{
				DestroyImmediate (render);
			}
		}
	}


	private void OnLevelStartedActionHandler()
	{
		// Unsubscribes itself, so the replay is started only once.
		Singletone<GamePlayController>.Instance.OnLevelStartedAction -= OnLevelStartedActionHandler;
		IsStarted = true;
	}





	private void UpdateGhostMovement(GhostDataBundle prevPoint, GhostDataBundle nextPoint, float dt)
	{
		// The rotation is stored as Euler angles, so both ends are turned into quaternions before
		// blending.
		GhostTransform.position		= Vector3.Lerp (prevPoint.Position, nextPoint.Position, dt);
		GhostTransform.rotation		= Quaternion.Lerp (Quaternion.Euler (prevPoint.Rotation), Quaternion.Euler (nextPoint.Rotation), dt);


		// The loop count comes from the recorded sample. The wheels and suspensions lists are
		// indexed in the order CleanPlayer added them.
		for (int i = 0; i < nextPoint.WheelsPositions.Count; i++) 
		{
			suspensions[i].transform.localPosition = Vector3.Lerp (prevPoint.WheelsPositions [i], nextPoint.WheelsPositions [i], dt);
			// Wheel spin is not interpolated: each frame the wheel turns about its local x axis by
			// the negated recorded angular speed of the next sample.
			wheels[i].transform.Rotate (-nextPoint.WheelsAngularSpeeds [i], 0, 0);
		}
	}



}
