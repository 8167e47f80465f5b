/*
 * Shows or hides the garage welcome panel whenever the player's garage state changes. It plays
 * every listed animation forward or backward and toggles UI raycasting, so taps reach the panel
 * only while it is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class WelcomePanelUI : MonoBehaviour
{
	private bool WelcomeOnScreen;
	
	public List<GameObject> AnimatedObjects = new List<GameObject>();
	
	public Camera WelcomeCamera;
	
	public GraphicRaycaster UIRaycaster;

	private void Awake()
	{
		Singletone<PlayerData>.Instance.GarageStateChanged += this.UpdateWelcomePanel;
	}
	
	private void OnDestroy()
	{
		// PlayerData may be destroyed first during teardown, so the instance is checked before
		// unsubscribing.
		if (Singletone<PlayerData>.HasInstance)
		{
			Singletone<PlayerData>.Instance.GarageStateChanged -= this.UpdateWelcomePanel;
		}
	}
	
	private void PlayAllAnimationsForward()
	{
		foreach (GameObject animatedObject in this.AnimatedObjects)
		{
			Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(animatedObject);
		}
	}
	
	private void PlayAllAnimationsBackward()
	{
		foreach (GameObject animatedObject in this.AnimatedObjects)
		{
			Singletone<AnimationManager>.Instance.PlayAnimationBackwardAnyway(animatedObject);
		}
	}
	
	public void UpdateWelcomePanel()
	{
		var garageState = Singletone<PlayerData>.Instance.GarageState;

		if (garageState == GarageStates.Welcome)
		{
			this.ShowPanel();
		}
		else
		{
			this.HidePanel();
		}
	}
	
	public void ShowCamera()
	{
		// Camera and raycaster are switched together, independently of the panel's on-screen flag.
		this.WelcomeCamera.enabled = true;
		this.UIRaycaster.enabled = true;
	}
	
	public void HideCamera()
	{
		this.WelcomeCamera.enabled = false;
		this.UIRaycaster.enabled = false;
	}
	
	public void ShowPanel()
	{
		// The on-screen flag makes repeated show or hide calls do nothing, so the animations are
		// not replayed for a state that did not change.
		if (this.WelcomeOnScreen)
		{
			return;
		}
		this.WelcomeOnScreen = true;
		this.PlayAllAnimationsForward();
		this.UIRaycaster.enabled = true;
	}
	
	public void HidePanel()
	{
		if (!this.WelcomeOnScreen)
		{
			return;
		}
		this.WelcomeOnScreen = false;
		this.PlayAllAnimationsBackward();
		this.UIRaycaster.enabled = false;
	}
}
