/*
 * One ghost sample: the race time, the bike's position and Euler rotation, and for each wheel its
 * suspension's local position and angular speed. The (Player, time) constructor snapshots the bike
 * and writes the sample as a package (id ST_NetworkConfig.GhostBundleData); the byte constructor
 * reads it back in the same order.
 */
using System.Collections.Generic;
using UnityEngine;

public class GhostDataBundle : BRALEFEN_NetworkPackage
{
	public float Time;
	public Vector3 Position;
	public Vector3 Rotation;
	public List<Vector3> WheelsPositions = new List<Vector3>();
	public List<float> WheelsAngularSpeeds = new List<float>();

	public GhostDataBundle(Player player, float time) : base(ST_NetworkConfig.GhostBundleData)
	{
		Time = time;
		Position = player.bike.transform.position;
		Rotation = player.bike.transform.rotation.eulerAngles;

		foreach (Wheel2D wheel in player.bike.parts.wheels)
		{
			WheelsPositions.Add(wheel.pos);
			WheelsAngularSpeeds.Add(wheel.angularSpeed);
		}

		WriteValue(Time);
		WriteVector(Position);
		WriteVector(Rotation);
		WriteValue(WheelsPositions.Count);
		for (int i = 0; i < WheelsPositions.Count; i++)
		{
			WriteVector(WheelsPositions[i]);
			WriteValue(WheelsAngularSpeeds[i]);
		}
	}

	public GhostDataBundle(byte[] data) : base(data)
	{
		Time = ReadValue<float>();
		Position = ReadVector();
		Rotation = ReadVector();
		int wheelsCount = ReadValue<int>();
		for (int i = 0; i < wheelsCount; i++)
		{
			WheelsPositions.Add(ReadVector());
			WheelsAngularSpeeds.Add(ReadValue<float>());
		}
	}

	private void WriteVector(Vector3 v)
	{
		WriteValue(v.x);
		WriteValue(v.y);
		WriteValue(v.z);
	}

	private Vector3 ReadVector()
	{
		return new Vector3(ReadValue<float>(), ReadValue<float>(), ReadValue<float>());
	}
}
