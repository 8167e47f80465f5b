/*
 * Holds the shared defaults that every pooled sound's AudioSource copies in Awake.
 */
using UnityEngine;

public class EasySoundConfig
{
	public EasySoundConfig()
	{
	}
	
	public static float MAX_PAN_DISTANCE = 5f;
	public static AudioRolloffMode ROLLOF_FMODE  = AudioRolloffMode.Linear;
}
