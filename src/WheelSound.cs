/*
 * Plays one of the bike's landing sounds, picked at random, each time its wheel touches down.
 */
using UnityEngine;

public class WheelSound : MonoBehaviour
{
	private AudioClip[] _LandingSounds;

	public void SetLandingSoundsArray(AudioClip[] sounds)
	{
		_LandingSounds = sounds;
	}

	void OnCollisionEnter(Collision collision)
	{
		if (_LandingSounds == null || _LandingSounds.Length == 0) return;

		ESoundManager.PlaySound(_LandingSounds[Random.Range(0, _LandingSounds.Length)], transform.position);
	}
}
