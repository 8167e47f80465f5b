// Stand-in for the Ultimate Mobile analytics service (UAnalytics): accepts every call and sends nothing; custom events are kept in a list.
using System.Collections.Generic;
using UnityEngine;

public class UAnalytics : SA_Singleton<UAnalytics>
{
	/// <summary>
	/// The custom events logged, in order, each with its data (null when none was given).
	/// </summary>
	public readonly List<KeyValuePair<string, Dictionary<string, object>>> Events = new List<KeyValuePair<string, Dictionary<string, object>>>();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void Init()
	{
	}

	public void SetUserId(string id)
	{
	}

	public void SetUserName(string name)
	{
	}

	public void LogScreen(string screenName)
	{
	}

	public void CustomEvent(string eventName)
	{
		CustomEvent(eventName, null);
	}

	public void CustomEvent(string eventName, Dictionary<string, object> eventData)
	{
		Events.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, eventData));
	}

	public void Transaction(string productId, decimal amount, string currency)
	{
	}
}
