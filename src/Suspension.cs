/*
 * Adds a front or back tag that BikeParts reads to pick each suspension.
 */
using UnityEngine;

public class Suspension : Suspension2D
{
	public SuspensionType type;
}
