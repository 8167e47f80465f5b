/*
 * Forwards analytics calls to the UAnalytics singleton and logs the name of each loaded scene.
 * Init runs once: it initializes UAnalytics and logs the scene open at that moment. After that,
 * OnLevelWasLoaded logs each newly loaded scene. The static methods pass events, transactions and
 * user data straight through.
 */
using System.Collections.Generic;
using UnityEngine;


public class ST_AnalyticManager :SA_Singleton<ST_AnalyticManager> {


	private bool  _IsInitted = false;


	void Awake() {
		DontDestroyOnLoad(gameObject);
	} 

	public void Init() {
		// Repeat calls return at once, so UAnalytics is initialized at most once per instance.
		if(_IsInitted) {
			return;
		}

		_IsInitted = true;
		UAnalytics.Instance.Init();
		LogLevel();

	}



	/// <summary>
	/// Unity calls this after each scene load, so every scene change is reported by name.
	/// </summary>
	void OnLevelWasLoaded(int level) {
		LogLevel ();
	}

	private void LogLevel() {
		SA_Singleton<UAnalytics>.Instance.LogScreen(Application.loadedLevelName);
	}




	public static void SendEvent(EventName customEvent) {
		UAnalytics.Instance.CustomEvent(customEvent.ToString());
	}

	public static void SendEvent(EventName customEvent, Dictionary<string, object> eventData) {
        // Writes into the caller's dictionary; Dictionary.Add throws ArgumentException if
        // "Session" is already present, so the same dictionary cannot be sent twice.
        eventData.Add("Session", Singletone<PlayerData>.Instance.SessionCounter);
		UAnalytics.Instance.CustomEvent(customEvent.ToString(), eventData);
	}
	
	
	public static void Transaction(string productId, decimal amount, string currency) {
		UAnalytics.Instance.Transaction(productId, amount, currency);
	}


	public static void SendEvent(string category, string action, string label) {

	}
	
	public static void SendEvent(string name, object value) {

	}


	public static void SendPurchasedEvent(UM_PurchaseResult result) {
		
		// Only Android reports the purchase, with a fixed amount of 1 and the currency taken from
		// the product's Android template; other platforms send nothing.
		switch(Application.platform) {
		case RuntimePlatform.Android:
		{
			UAnalytics.Instance.Transaction(result.product.AndroidTemplate.SKU, 1m, result.product.AndroidTemplate.PriceCurrencyCode);
			break;
		}
		default:
			break;
		}
		
	}





	public static void SetUserId(string id) {
		UAnalytics.Instance.SetUserId (id);
	}

	public static void SetUserName(string name) {
		UAnalytics.Instance.SetUserName (name);
	}


}
