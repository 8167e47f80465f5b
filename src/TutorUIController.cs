/*
 * Runs one tutorial step. StartTutor blocks input for about fifty frames, fades through black,
 * then plays the bundle matching the type, freezing time for every type except gas and tilt. When
 * the bundle finishes, time is restored, another fade runs and OnTutorAnimEnd is raised.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class TutorUIController : MonoBehaviour
{
	public GameObject fadePanel;
	public GameObject hintPanel;
	public GameObject tasksPanel;
	public GameObject finishHintPanel;

	public Text tasksText;

	public TutorUIBundle[] bundles;
	public Toggle[] toggles;

	private TutorUIBundle _currentBundle;

	private Image fadeImg;

	public event Action OnTutorAnimEnd = delegate {  };

	private Color black = Color.black;
	public GameObject ClickDelayPanel;
	private int LockCounter;

	void Awake () 
	{
		Image img = gameObject.GetComponent<Image>();
		img.enabled = false;
		// Stays disabled, so Update runs only while the input lock is active.
		enabled = false;
	}

	public void StartTutor(TutorialType type)
	{
		gameObject.SetActive(true);
		
		LockUI();

		_currentBundle = GetCurrentBundle(type);
		fadeImg = fadePanel.GetComponent<Image>();
		StartCoroutine(ToBlack());
		Invoke("StartAfterFade", 0.5f);
	}

	void Update()
	{
		LockCounter++;
		// Unlocks on the 51st frame after LockUI. UnlockUI also disables the component, which
		// stops the count.
		if (LockCounter > 50)
		{
			UnlockUI();
		}
	}

	public void SetProgress(int progress)
	{
		// Switches on the first progress toggles and leaves the rest; progress above
		// toggles.Length throws.
		for (int i = 0; i < progress; i++)
		{
			toggles[i].isOn = true;
		}
	}

	private void StartAfterFade()
	{
		Image img = gameObject.GetComponent<Image>();
		img.enabled = true;
		
		_currentBundle.OnTutorInfoFinish += TutorAnimFinish;
		_currentBundle.PlayTutor();
		
		if (_currentBundle.type != TutorialType.TutorialGas && _currentBundle.type != TutorialType.TutorialTilt)
		{
			TimeManager.SetTimeScale(0, false);
		}
	}
	
	private void TutorAnimFinish()
	{
		_currentBundle.OnTutorInfoFinish -= TutorAnimFinish;
		// Time is restored before scheduling, because Invoke and WaitForSeconds use scaled time
		// and stall at a zero scale.
		TimeManager.SetTimeScale(1, false);
		
		StartCoroutine(ToBlack());
		Invoke("FinishAfterFade", 0.25f);
	}

	private void FinishAfterFade()
	{
		Image img = gameObject.GetComponent<Image>();
		img.enabled = false;

		if (PlayerData.Instance.TutorType == TutorialType.TutorialGas)
		{
			hintPanel.SetActive(true);
		}

		OnTutorAnimEnd();
	}

	private TutorUIBundle GetCurrentBundle(TutorialType type)
	{
		foreach (var bundle in bundles)
		{
			if (bundle.type == type)
			{
				return bundle;
			}
		}
		return null;
	}
	private void LockUI()
	{
		Debug.Log("lock");
		ClickDelayPanel.SetActive(true);
		enabled = true;

		LockCounter = 0;
	}
	
	private void UnlockUI()
	{
		Debug.Log("Unlock");
		ClickDelayPanel.SetActive(false);
		enabled = false;
	}

	IEnumerator ToBlack()
	{
		black.a = 0;
		
		while (black.a < 1f)
		{
			// Alpha rises by 0.1 per frame, so each ramp takes about ten frames whatever the frame
			// rate.
			black.a += 0.1f;
			fadeImg.color = black; 
			yield return null;
		}
		
		black.a = 1f;
		yield return new WaitForSeconds(0.25f);
		
		while (black.a > 0f)
		{
			black.a -= 0.1f;
			fadeImg.color = black; 
			yield return null;
		}
		
		yield return new WaitForSeconds(0.1f);
	}
}
