/*
 * Runs a two-step tutorial. Triggers call ShowTutorialByState, which pauses time and shows the
 * first or the second hint in turn, and a tap in Update hides the pending hint, resumes time and
 * restores the matching controls. After the second hint the tutorial is marked finished and the
 * object is destroyed; Start destroys it at once if that flag is already set.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {


	public GameObject first;
	public GameObject second; 
	
	
	private int TutorialState = 0;
	
	private bool HideFirstRequired = false;
	private bool HideSecondRequired = false;
	
	/// <summary>
	/// Hides the go/brake and left/right controls until the hints bring them back.
	/// </summary>
	void Start () {
		
		if (Singletone<PlayerData>.Instance.TutorialEnded)
		{
			Destroy(gameObject);
			return;
		}
		
		GameUIController.Instance.HideGoBreak();
		GameUIController.Instance.HideLeftRight();
	}
	
	public void ShowTutorialByState()
	{
		switch (TutorialState)
		{
		case 0:
			ShowFirst();
			break;
			
		case 1:
			ShowSecond();
			break;
			
		default:
			GameUIController.Instance.ShowUI();
			break;
		}
	}
	
	public void ShowSecond()
	{
		HideSecondRequired = true;
		
		// A time scale of 0 freezes gameplay, but Update still runs, so the tap that dismisses the
		// hint is still read.
		TimeManager.SetTimeScale(0f,false);
		
		ShowImage(second);
		
		TutorialState++;
	}
	
	public void HideSecond()
	{
		HideSecondRequired = false;
		
		TimeManager.SetTimeScale(1f, false);
			
		HideImage(second);
		
		GameUIController.Instance.ShowLeftRight();
		Singletone<PlayerData>.Instance.TutorialEnded = true;
		
		Destroy(gameObject);
	}
	
	private void ShowFirst()
	{
		TimeManager.SetTimeScale(0f, false);
		ShowImage(first);
		HideFirstRequired = true;
		TutorialState++;
	}
	
	public void HideFirst()
	{
		HideFirstRequired = false;
		
		TimeManager.SetTimeScale(1f, false);
			
		HideImage(first);
		
		GameUIController.Instance.ShowGoBreak();
	}
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (HideFirstRequired)
			{
				HideFirst();
			}
			
			if (HideSecondRequired)
			{
				HideSecond();
			}
		}
	}
	
	private void HideImage(GameObject img)
	{
		img.SetActive(false);
	}
	
	private void ShowImage(GameObject img)
	{
		img.SetActive(true);
	}
	
}
