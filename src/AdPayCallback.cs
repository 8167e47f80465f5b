/*
 * Routes payment results, which arrive as comma-separated strings, to one pending C# callback.
 * Awake makes the scene object the shared instance and keeps it across scene loads. SetCallback
 * stores a handler. When handleResult sees status "1", it sets the video flag, calls the string
 * handler and then clears both handlers, so each registration fires at most once.
 */
using UnityEngine;
using System;
public class AdPayCallback : MonoBehaviour {
	public static string _pay = "";
	public static string[] product = 
	{
		"item_coin1","item_coin2","item_coin3","item_coin4","item_coin5",
		"maddaddy_special","fastmax_special","ragerover_special",
		"burrito_inapp", "nitroking_inapp", "fastmax_inapp", "torpedo_inapp", "flashblade_inapp",
		"carbonhawk_inapp", "ragerover_inapp", "nuker_inapp", "desert_inapp", "hell_inapp", "winter_inapp"
	};
	private Action<string> callback_Str;
	private Action<int> callback_Int;

	private static AdPayCallback mInstance;
	public static int _id;
	public static AdPayCallback Instance
	{
		get
		{
			if(mInstance == null)
			{
				mInstance = new AdPayCallback();
			}
			return mInstance;
		}
	}
	void Awake()
	{
		Debug.Log("+++AdPayCallback Awake: ");
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void handleResult(string result)
	{
		Debug.Log("+++AdPayCallback handleResult: " + result);
		if(!string.IsNullOrEmpty(result))
		{
			string[] ress = result.Split(',');
			// Status "1" needs at least three fields: for example, "1,3,item_coin4" passes
			// "item_coin4" to the string handler.
			if(ress[0].Equals("1"))
			{
				Debug.Log("+++AdPayCallback payId : " + ress[1]);
				Debug.Log("+++AdPayCallback payStr : " + ress[2]);
				if(callback_Int != null || callback_Str != null)
				{
					if(PlayerPrefs.GetInt(Adunion4Unity.VIDEO_STR,0) == 0)
					{
						PlayerPrefs.SetInt(Adunion4Unity.VIDEO_STR,1);
					}
					if(callback_Str != null)
						callback_Str(ress[2]);
					// Once both handlers are cleared, later results are ignored until SetCallback
					// is called again.
					callback_Int = null;
					callback_Str = null;
				}
			}
		}
	}


	public void SetCallback(Action<string> action)
	{
		callback_Str = action;
		// In debug mode the handler fires at once with the stored _pay and does not wait for a
		// result.
		if(Adunion4Unity.debug)
		{
			callback_Str(_pay);
		}
	}

	public void SetCallback(Action<int> action)
	{
		callback_Int = action;
		if(Adunion4Unity.debug)
		{
			callback_Int(_id);
		}
	}
}
