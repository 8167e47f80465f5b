/*
 * Looks up the "Track" layer index at start, replacing the default of 9; a collision with anything
 * but the track vibrates the device when the vibration setting is on.
 */
using UnityEngine;

public class CollisionForVibro : MonoBehaviour
{
	public CollisionForVibro()
	{
	}

	private int trackLayer = 9;


	private void Start()
	{
		this.trackLayer = LayerMask.NameToLayer("Track");
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.layer != this.trackLayer)
		{
			if (Singletone<PlayerData>.Instance.TouchSense)
			{
				Handheld.Vibrate();
			}
		}
	}
}
