/*
 * The info panel of one tutorial stage. PlayTutor shows it for ShowTime seconds of real time
 * (the game may be paused meanwhile), hides it and raises OnTutorInfoFinish.
 */
using UnityEngine;
using System;
using System.Collections;

public class TutorUIBundle : MonoBehaviour
{
	public TutorialType type;

	public float ShowTime = 2f;

	public event Action OnTutorInfoFinish = delegate { };

	public void PlayTutor()
	{
		gameObject.SetActive(true);
		StartCoroutine(ShowInfo());
	}

	IEnumerator ShowInfo()
	{
		float endTime = Time.realtimeSinceStartup + ShowTime;
		while (Time.realtimeSinceStartup < endTime)
		{
			yield return null;
		}

		gameObject.SetActive(false);
		OnTutorInfoFinish();
	}
}
