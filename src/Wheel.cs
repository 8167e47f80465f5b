/*
 * Tags a wheel as front or back and holds its model objects; SetUp attaches the wheel to a
 * suspension at that suspension's origin.
 */
using UnityEngine;

public class Wheel : Wheel2D
{
	public WheelType type;

	public GameObject source;

	public GameObject normal;

	public GameObject damaged;

	public void SetUp(Suspension susp)
	{
		base.transform.parent = susp.transform;
		base.transform.localPosition = Vector3.zero;
	}

	public void init(string bikeID, string wheelModel)
	{
	}
}
