/*
 * Adds a looping AudioSource for the clip in Awake, only if the saved sound volume exceeds zero.
 */
using UnityEngine;

public class GamePlayStaticSound : MonoBehaviour {
	public AudioClip clip;

	private void Awake () {
		if(Singletone<PlayerData>.Instance.SoundVolume > 0){
			var source = gameObject.AddComponent<AudioSource>();
			source.clip = clip;
			source.loop = true;
			source.Play();
		}

	}

}
