/*
 * Wraps static methods of the Java class named in CLASS_NAME. Every byte payload crosses the
 * boundary as a Base64 string, and the interface decodes incoming data the same way.
 */
using System;
using UnityEngine;

public class BRALEFEN_Android_BluetoothProxy
{
	private const string CLASS_NAME = "com.bralefen.bluetooth.BluetoothManager";

	private static void CallActivityFunction(string methodName,params object[] args)
	{
		// A fresh AndroidJavaClass is made for each call and disposed by the using block, so no
		// Java reference is kept between calls.
		using (AndroidJavaClass bluetoothManager = new AndroidJavaClass (CLASS_NAME)) {
			bluetoothManager.CallStatic (methodName, args);
		}
	}

	#region Client Functions

	public static void StartScanningDevices()
	{
		CallActivityFunction ("StartScanningDevices");
	}

	public static void StopScanningDevices()
	{
		CallActivityFunction ("StopScanningDevices");
	}

	public static void CreateRoom()
	{
		CallActivityFunction ("StartServer");
	}

	public static void ConnectToAvailableRoom()
	{
		CallActivityFunction ("ConnectToServer");
	}

	public static void SendDataToServer(byte[] buffer) {
		CallActivityFunction ("SendDataToServer", Convert.ToBase64String(buffer));
	}

	public static void SendDataToClient(byte[] buffer, params string[] playersIds){
		// The id array is passed as a second argument to the Java method, after the Base64
		// payload.
		CallActivityFunction ("SendDataToClient", Convert.ToBase64String(buffer), playersIds);
	}

	public static void SendDataBroadcast(byte[] buffer)	{
		CallActivityFunction ("SendDataBroadcast", Convert.ToBase64String(buffer));
	}

	public static void ShutDownServer()
	{
		CallActivityFunction ("ShutDownServer");
	}

	public static void ShutDownClient()
	{
		CallActivityFunction ("ShutDownClient");
	}
	#endregion

}
