// Stand-in for the Ultimate Mobile analytics service (UAnalytics): accepts every call and sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class UAnalytics : SA_Singleton<UAnalytics>
{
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
	}

	public void CustomEvent(string eventName, Dictionary<string, object> eventData)
	{
	}

	public void Transaction(string productId, decimal amount, string currency)
	{
	}
}
