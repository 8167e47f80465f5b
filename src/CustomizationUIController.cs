/*
 * Sorts every customization template from CustomizationConfig into four dictionaries by body part,
 * then lets the garage screen dress the current bike's rider one part at a time. Awake builds the
 * dictionaries once, and every later lookup depends on them. The two UpdateCurrentPart overloads
 * either try on a template id picked in the UI or put back the id saved in PlayerData. ShowUI and
 * HideUI open and close the panel and refresh the stickman tab buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomizationUIController : Singletone<CustomizationUIController> 
{

    public GameObject	CustomizationButtons;
    public GameObject	CustomizationContent;


	// Словари стандартных кастомизаций 
	private Dictionary<string, CustomizationTemplate> head_customizations			= new Dictionary<string, CustomizationTemplate>();
	/// <summary>
	/// These four properties return the live dictionaries, not copies, so whatever a caller changes
	/// is seen by every later lookup here.
	/// </summary>
	public Dictionary<string, CustomizationTemplate> Head_customizations		
	{
		get {
			return head_customizations;
		}
	}



	private Dictionary<string, CustomizationTemplate> body_customizations			= new Dictionary<string, CustomizationTemplate>();
	public Dictionary<string, CustomizationTemplate> Body_customizations
	{
		get {
			return body_customizations;
		}
	}


	private Dictionary<string, CustomizationTemplate> legs_customizations			= new Dictionary<string, CustomizationTemplate>();
	public Dictionary<string, CustomizationTemplate> Legs_customizations		
	{
		get {
			return legs_customizations;
		}
	}

	private Dictionary<string, CustomizationTemplate> stick_special_customizations		= new Dictionary<string, CustomizationTemplate>();
	public Dictionary<string, CustomizationTemplate> Stick_special_customizations		
	{
		get {
			return stick_special_customizations;
		}
	}
	



	/// <summary>
	/// The dictionaries stay empty until Awake runs, so any lookup made before it throws
	/// KeyNotFoundException.
	/// </summary>
	void Awake ()
	{
		SortToArrays ();
	}



	// Сортируем ось кастомизации
	private void SortToArrays ()
	{
		// Each template goes to the dictionary for its Type, keyed by its Id. Dictionary.Add
		// throws on a duplicate Id within the same part, which stops the sorting partway through.
		// A Type outside the four handled cases is skipped.
		foreach (CustomizationTemplate elem in SA_Singleton<CustomizationConfig>.instance.Customizations.Values)
		{
			switch (elem.Type) 
			{
				case CustomizationPart.head:
				head_customizations.Add(elem.Id, elem);
				break;

				case CustomizationPart.body:
				body_customizations.Add(elem.Id, elem);
				break;

				case CustomizationPart.legs:
				legs_customizations.Add(elem.Id, elem);
				break;

				case CustomizationPart.special:
				stick_special_customizations.Add(elem.Id, elem);
				break;
			}
		}
	}




    /// <summary>
    /// After showing the content, this refreshes the stickman tab buttons so the listed items match
    /// the selected section.
    /// </summary>
    public void ShowUI()
    {
		Debug.Log ("+++ Customization ShowUI");

		Adunion4Unity.Instance.HiddenVideoIcon();

		Singletone<AnimationManager>.Instance.PlayAnimationForwardAnyway(CustomizationButtons);
        CustomizationContent.SetActive(true);
        Singletone<StickmanCustomizationUIController>.Instance.UpdateButtons();
    }

    /// <summary>
    /// Plays the same button animation backward and hides the content; the stickman tab state is
    /// left unchanged.
    /// </summary>
    public void HideUI()
    {
		Debug.Log ("+++ Customization HideUI");

		Adunion4Unity.Instance.ShowCoinIcon(100, 20);


		Singletone<AnimationManager>.Instance.PlayAnimationBackwardAnyway(CustomizationButtons);
        CustomizationContent.SetActive(false);
    }



	// пихаем стикмена в стандартную кастамизацию
	public void ResetToCurrent ()
	{
		// Passes null as the customization set for the current bike.
		Singletone<CustomizationController>.Instance.CustomizeRider(Singletone<ChooseBikeController>.Instance.CurrentBike, null);
	}


	// одеваем стикмена на момент "примерки"
	public void UpdateCurrentPart (CustomizationPart part, string previewPart)
	{
		// Preview path: previewPart is looked up only in the dictionary for the given part. An id
		// from another part, or an unknown id, throws KeyNotFoundException. Only that one part of
		// the rider changes, so the other parts stay as they were.
		switch (part)
		{
			case CustomizationPart.head:
			Singletone<CustomizationController>.Instance.CustomizeOnePart (Singletone<ChooseBikeController>.Instance.CurrentBike, part, head_customizations[previewPart]);
			break;

			case CustomizationPart.body:
			Singletone<CustomizationController>.Instance.CustomizeOnePart (Singletone<ChooseBikeController>.Instance.CurrentBike, part, body_customizations[previewPart]);
			break;

			case CustomizationPart.legs:
			Singletone<CustomizationController>.Instance.CustomizeOnePart (Singletone<ChooseBikeController>.Instance.CurrentBike, part, legs_customizations [previewPart]);
			break;

			case CustomizationPart.special:
			Singletone<CustomizationController>.Instance.CustomizeOnePart (Singletone<ChooseBikeController>.Instance.CurrentBike, part, stick_special_customizations[previewPart]);
			break;
		}
	}


	// одеваем стикмена кастомками из плеер даты
	public void UpdateCurrentPart (CustomizationPart part)
	{
		// Puts the id stored in PlayerData for this part back on the rider, which undoes a
		// preview. It follows the same lookup rule, so a saved id missing from the dictionaries
		// throws.
		switch (part)
		{
			case CustomizationPart.head:
			Singletone<CustomizationController>.Instance.CustomizeOnePart (Singletone<ChooseBikeController>.Instance.CurrentBike, part, head_customizations [Singletone<PlayerData>.Instance.GetCurrentCustomization(part)]);
			break;

			case CustomizationPart.body:
			Singletone<CustomizationController>.Instance.CustomizeOnePart (Singletone<ChooseBikeController>.Instance.CurrentBike, part, body_customizations [Singletone<PlayerData>.Instance.GetCurrentCustomization(part)]);
			break;

			case CustomizationPart.legs:
			Singletone<CustomizationController>.Instance.CustomizeOnePart (Singletone<ChooseBikeController>.Instance.CurrentBike, part, legs_customizations [Singletone<PlayerData>.Instance.GetCurrentCustomization(part)]);
			break;

			case CustomizationPart.special:
			Singletone<CustomizationController>.Instance.CustomizeOnePart (Singletone<ChooseBikeController>.Instance.CurrentBike, part, stick_special_customizations [Singletone<PlayerData>.Instance.GetCurrentCustomization(part)]);
			break;
		}
	}

}
