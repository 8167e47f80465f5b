/*
 * Keeps exactly one stickman tab button checked. When a button reports that it was checked, that
 * button becomes current, the content list is rebuilt for its section, and every other button is
 * unchecked.
 */
using System.Collections.Generic;
using UnityEngine;

public class StickmanCustomizationUIController : Singletone<StickmanCustomizationUIController>
{
	//current controllable object
	private StickmanCustomizationButtons				CurrentButton;
	public ContentCreator								ContCre;

	public List<StickmanCustomizationButtons>	Buttons = new List<StickmanCustomizationButtons>();


	void OnEnable()
	{
		// Needs a non-empty Buttons list. Re-enabling always starts over from the first tab.
		CurrentButton = Buttons [0];


		// WasCheckedEvent is bound to the private overload, so the checked button becomes the
		// current one.
		StickmanCustomizationButtons.WasCheckedEvent += UpdateButtons;
	}

	void OnDisable()
	{
		StickmanCustomizationButtons.WasCheckedEvent -= UpdateButtons;
	}



	public StickmanCustomizationButtons GetCurrentButton
	{
		get{
			return CurrentButton;
		}
	}



	public void UpdateButtons()
	{
		UpdateButtons (CurrentButton);
	}


	// переключение между типами кастамизации + активация кнопок
	private void UpdateButtons (StickmanCustomizationButtons btn)
	{
		CurrentButton = btn;
		// The content is rebuilt only on the stickman customization screen, but the check states
		// are updated on any screen.
		if (Singletone<PlayerData>.Instance.GarageState == GarageStates.StickmanCustomizationScreen) 
		{
			ContCre.UpdateConent (CurrentButton.Section);
		}
		

		foreach(StickmanCustomizationButtons elem in Buttons)
		{
			if (elem == CurrentButton) elem.Check();
			else elem.Uncheck();
		}
	}

}
