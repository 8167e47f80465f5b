// Stand-in for the native ad and pay SDK behind Adunion4Unity (Java classes pand.snake.CamLab and pand.snake.WolLab): a video plays to its end, a payment answers unpaid unless a test has set UM_InAppPurchaseManager.Paid; banners and full-screen ads show nothing.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class AdunionSdk : MonoBehaviour
{
	private const string AdClass = "pand.snake.CamLab";
	private const string PayClass = "pand.snake.WolLab";

	private static string adHandler = string.Empty;
	private static string payHandler = string.Empty;
	private static bool iconShown;
	private static readonly List<string[]> pending = new List<string[]>();
	private static AdunionSdk player;

	/// <summary>
	/// The Java classes are there as soon as the game's code is loaded, as they are in the app.
	/// </summary>
	[ModuleInitializer]
	internal static void Register()
	{
		EngineHost.RegisterJavaClass(AdClass, Ad);
		EngineHost.RegisterJavaClass(PayClass, Pay);
	}

	private static object Ad(string method, object[] args)
	{
		switch (method)
		{
			case "setHandleName":
				adHandler = (string)args[1];
				break;
			case "showVideo":
				Report(adHandler, "1," + args[1]);
				break;
			case "showVideoIcon":
				iconShown = true;
				break;
			case "hiddenVideoIcon":
				iconShown = false;
				break;
			case "checkVideoIconClick":
				// No screen: a touch while the icon is shown is on the icon.
				return iconShown;
		}
		return null;
	}

	private static object Pay(string method, object[] args)
	{
		switch (method)
		{
			case "setHandleName":
				payHandler = (string)args[0];
				break;
			case "doCharge":
				string sku = args.Length > 1 ? (string)args[1] : string.Empty;
				Report(payHandler, (UM_InAppPurchaseManager.Paid ? "1," : "0,") + args[0] + "," + sku);
				break;
		}
		return null;
	}

	/// <summary>
	/// The SDK answers after the call has returned, on a later frame, through UnitySendMessage.
	/// </summary>
	private static void Report(string target, string result)
	{
		if (player == null)
		{
			pending.Clear();
			GameObject go = new GameObject("AdunionSdk");
			DontDestroyOnLoad(go);
			player = go.AddComponent<AdunionSdk>();
		}
		pending.Add(new string[] { target, result });
	}

	void Update()
	{
		string[][] due = pending.ToArray();
		pending.Clear();
		foreach (string[] m in due)
		{
			EngineHost.UnitySendMessage(m[0], "handleResult", m[1]);
		}
	}
}
