// Stand-in for the native Bluetooth plugin (Java class com.bralefen.bluetooth.BluetoothManager) and the phones in range: each phone in range is a BluetoothPeer object in this process, so all traffic loops back inside it.
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class BluetoothPeer : MonoBehaviour
{
	private const string ClassName = "com.bralefen.bluetooth.BluetoothManager";
	// The object the plugin reports to, as the game names it.
	private const string Receiver = "BRALEFEN_Android_BluetoothInterface";
	// This phone's own adapter.
	public const string OwnName = "Phone";
	public const string OwnAddress = "00:11:22:33:44:55";

	public string deviceName;
	public string address;
	public bool hostsRoom;
	public bool connected;
	/// <summary>The data this phone has sent to the peer.</summary>
	public readonly List<byte[]> Received = new List<byte[]>();

	[ModuleInitializer]
	internal static void Register()
	{
		EngineHost.RegisterJavaClass(ClassName, Call);
	}

	/// <summary>A phone in range; hostsRoom: it has created a room that this phone can join.</summary>
	public static BluetoothPeer InRange(string deviceName, string address, bool hostsRoom)
	{
		BluetoothPeer peer = new GameObject("BluetoothPeer " + deviceName).AddComponent<BluetoothPeer>();
		peer.deviceName = deviceName;
		peer.address = address;
		peer.hostsRoom = hostsRoom;
		return peer;
	}

	/// <summary>The peer joins the room this phone has created.</summary>
	public void Join()
	{
		connected = true;
		EngineHost.UnitySendMessage(Receiver, "OnPlayerConnect", deviceName + "|" + address);
	}

	public void Send(byte[] data)
	{
		EngineHost.UnitySendMessage(Receiver, "OnBluetoothDataReceived", Convert.ToBase64String(data));
	}

	private static object Call(string method, object[] args)
	{
		BluetoothPeer[] peers = FindObjectsOfType<BluetoothPeer>();
		BluetoothPeer[] linked = peers.Where(p => p.connected).ToArray();
		switch (method)
		{
			case "StartScanningDevices":
				EngineHost.UnitySendMessage(Receiver, "OnGetAvailableDevices", string.Concat(peers.Select(p => p.deviceName + "|" + p.address + "|")) + "endofline");
				break;
			case "ConnectToServer":
				BluetoothPeer host = peers.FirstOrDefault(p => p.hostsRoom);
				if (host != null)
				{
					host.connected = true;
					EngineHost.UnitySendMessage(Receiver, "OnConnectToServer", OwnName + "|" + OwnAddress);
				}
				break;
			case "SendDataToServer":
				foreach (BluetoothPeer p in linked.Where(p => p.hostsRoom)) p.Received.Add(Convert.FromBase64String((string)args[0]));
				break;
			case "SendDataToClient":
				foreach (BluetoothPeer p in linked.Where(p => ((string[])args[1]).Contains(p.address))) p.Received.Add(Convert.FromBase64String((string)args[0]));
				break;
			case "SendDataBroadcast":
				foreach (BluetoothPeer p in linked) p.Received.Add(Convert.FromBase64String((string)args[0]));
				break;
			case "ShutDownServer":
				foreach (BluetoothPeer p in linked.Where(p => !p.hostsRoom)) p.connected = false;
				break;
			case "ShutDownClient":
				foreach (BluetoothPeer p in linked.Where(p => p.hostsRoom))
				{
					p.connected = false;
					EngineHost.UnitySendMessage(Receiver, "OnDisconnectToServer", p.address);
				}
				break;
		}
		return null;
	}
}
