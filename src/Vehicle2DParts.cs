using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Helper data collection for fast vehicle parts class acces
/// </summary>
[System.Serializable]
public class Vehicle2DParts : MonoBehaviour 
{
	public List<Wheel2D> wheels = new List<Wheel2D>();
	/// <summary>
	/// Scaning vehicle and filling list data by components class instances 
	/// with Wheel2D type
	/// </summary>
	public void Refresh()
	{
		var componetns = transform.GetComponentsInChildren(typeof(Wheel2D));
		wheels.Clear();
		foreach(Object o in componetns)
		{
			wheels.Add(o as Wheel2D);
		}
	}
	
	
	/// <summary>
	/// Gets the wheel by name.
	/// </summary>
	/// <returns>The wheel by name.</returns>
	/// <param name="name">Name.</param>
	public Wheel2D GetWheelByName(string name)
	{
		foreach (var wheel in wheels)
		{
			if(wheel.name == name)
				return wheel;
		}
		return null;
	}

}
