/*
 * The root of a spawned bike prefab: its bike and rider, and the outfit the rider was dressed in.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour
{
	public BikeControl bike;

	public Rider rider;

	private List<CustomizationTemplate> _CurrentCustomization = new List<CustomizationTemplate>();

	public void SetCustomizationInfo(List<CustomizationTemplate> customization)
	{
		_CurrentCustomization = customization;
	}

	public List<CustomizationTemplate> CurrentCustomization
	{
		get
		{
			return _CurrentCustomization;
		}
	}
}
