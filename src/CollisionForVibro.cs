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

	private int index = 9;


	private void Start()
	{
		this.index = LayerMask.NameToLayer("Track");
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.layer != this.index)
		{
			if (Singletone<PlayerData>.Instance.TouchSense)
			{
				Handheld.Vibrate();
			}
		}
	}
}
