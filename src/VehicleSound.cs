/*
 * Base for vehicle sound components. Start finds the BikeControl, plays the start sound, gives the
 * landing clips to every child WheelSound and subscribes to death, level-finish and restart
 * events. Death ends the interaction and then plays a random die clip. Finishing and restarting
 * only end the interaction, which unsubscribes and destroys the component.
 */
using UnityEngine;

public class VehicleSound : MonoBehaviour
{
	public AudioClip StartSound;
	public AudioClip[] LadingSounds;
	public AudioClip[] dieSounds;
	protected BikeControl Bike;

	protected virtual void Start ()
	{
		Bike = GetComponent<BikeControl>();

        if (StartSound != null)
            ESoundManager.PlaySound( StartSound);

		WheelSound[] wheel = GetComponentsInChildren<WheelSound>();
		foreach(WheelSound s in wheel)
		{
			s.SetLandingSoundsArray(LadingSounds);
		}

		Singletone<GamePlayController>.Instance.OnDieAction += OnDieAction;
		Singletone<GamePlayController>.Instance.OnLevelFinishedAction +=OnLevelFinishedAction;

		// Restart reuses the level-finished handler.
		Singletone<GamePlayController>.Instance.OnRestartAction += OnLevelFinishedAction;

	}

	void OnDieAction()
	{
		OnInteractionEnded ();

		// The integer Range excludes its upper bound, so with 3 clips the index is 0 to 2.
		int index = UnityEngine.Random.Range(0,dieSounds.Length);
        ESoundManager.PlaySound( dieSounds [index]);
	}

    void OnLevelFinishedAction()
    {
        OnInteractionEnded();
    }

    protected virtual void OnInteractionEnded()
    {
        Singletone<GamePlayController>.Instance.OnDieAction -= OnDieAction;
        Singletone<GamePlayController>.Instance.OnLevelFinishedAction -= OnLevelFinishedAction;
        Singletone<GamePlayController>.Instance.OnRestartAction -= OnLevelFinishedAction;
        // Destroy takes effect at the end of the frame, so OnDieAction still plays its die sound
        // after this call.
        Destroy(this);
    }

}
