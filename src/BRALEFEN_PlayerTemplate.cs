/*
 * One player of a local multiplayer room: an id that the transport uses to address the device
 * (the IP address over WiFi, the device address over Bluetooth), a name and free info bytes, and
 * whether this player hosts the room.
 */
using UnityEngine;

public class BRALEFEN_PlayerTemplate
{
	public string id;
	public string name = string.Empty;
	public byte[] info = new byte[0];
	public bool IsServer;

	public BRALEFEN_PlayerTemplate(string id, string name, byte[] info)
	{
		this.id = id;
		this.name = name;
		this.info = info;
	}

	public BRALEFEN_PlayerTemplate(NetworkPlayer player)
	{
		this.id = player.ipAddress;
	}

	public BRALEFEN_PlayerTemplate(BRALEFEN_BluetoothDeviceTemplate device)
	{
		this.id = device.address;
		this.name = device.name;
	}

	public void SetInfo(string name, byte[] info, bool isServer)
	{
		this.name = name;
		this.info = info;
		this.IsServer = isServer;
	}
}
