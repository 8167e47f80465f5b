/*
 * A tab button for one customization section. It labels itself with the localized name of its
 * Section and tells listeners through a static event when it gets checked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StickmanCustomizationButtons : CheckButton 
{
	public Text						LabelCheck;
	public Text						LabelUncheck;

	public CustomizationPart		Section;



	/// <summary>
	/// Starts as an empty delegate, so it can be raised without a null check even when no one
	/// listens.
	/// </summary>
	public static event Action <StickmanCustomizationButtons> WasCheckedEvent = delegate {};



	void Start ()
	{
		UpdateButton ();
		// The labels are refreshed whenever the garage state changes, but only take effect on the
		// stickman customization screen.
		Singletone<PlayerData>.Instance.GarageStateChanged += UpdateButton;
	}


	void OnDestroy()
	{
		// Unsubscribes only while a PlayerData instance still exists.
		if (Singletone<PlayerData>.HasInstance)
		{
			Singletone<PlayerData>.Instance.GarageStateChanged -= UpdateButton;
		}
	}



	public void UpdateButton ()
	{
		if (Singletone<PlayerData>.Instance.GarageState != GarageStates.StickmanCustomizationScreen) return;

		// The localization key is the enum name of Section, for example "head" for
		// CustomizationPart.head.
		LabelCheck.text		= GetLabelString (Section.ToString ());
		LabelUncheck.text	= GetLabelString (Section.ToString ());
	}



	protected override void DoOnCheck ()
	{
		WasCheckedEvent (this);
	}

	public override void Check ()
	{
		// Moving the button to the last sibling makes the UI draw it on top of the other tabs.
		transform.SetAsLastSibling();
		base.Check();
	}

	public override void Uncheck ()
	{
		base.Uncheck ();
	}



	public string GetLabelString(string type)
	{
		return SA_Singleton<LocalizationController>.instance.GetLocalizedString (type);
	}
}
