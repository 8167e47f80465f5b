/*
 * Waits for both the Facebook init and the game-service connection attempt, then logs in and
 * requests friend data; on iOS and Android that request follows the connected game service's
 * friends-list load. HandleResponce routes each server reply by package id, updating the session,
 * refunds, purchase validation, the static friend-progress lists, ad mediation and the config
 * cache. HandlePackageError applies a fallback per failed package. Both raise PackageReceived with
 * the package id, and all state here is static.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ST_WebServerManager : NonMonoSingleton<ST_WebServerManager> {
	/// <summary>
	/// Number of completion events (Facebook init, game-service connection attempt) that must
	/// arrive before login is sent.
	/// </summary>
	const int TOTAL_SERVICES_COUNT = 2;


	/// <summary>
	/// Set before subscribing, so repeated Init calls add no duplicate handlers.
	/// </summary>
	private static bool _IsInitialized = false;
	/// <summary>
	/// Reaching TOTAL_SERVICES_COUNT triggers OnInitializationComplete; the comparison is ==, so
	/// later increments do not retrigger it.
	/// </summary>
	private static int InitializedServicesCount = 0;

	/// <summary>
	/// Filled by UserFriends responses: type 1 goes here, any other type to the Facebook list;
	/// entries are only appended in this class.
	/// </summary>
	private static List<ST_FriendProgress> _GoogleFriendsProgress = new List<ST_FriendProgress>();
	private static List<ST_FriendProgress> _FacebookFriendsProgress = new List<ST_FriendProgress>();

	//Package Received
	public static event Action<string> PackageReceived = delegate {};

	
	/// <summary>
	/// Either event may arrive first; each handler counts one arrival.
	/// </summary>
	public void Init() {
		if(_IsInitialized) {
			return;
		}

		_IsInitialized = true;


		ST_Facebook.ActionInitComplete += HandleActionInitComplete;
	    ST_GameServiceManager.OnConnectionAtempttDone += HandleOnConnectionAtempttDone;
	}
	
	
	public static bool IsInitialized {
		get {
			return _IsInitialized;
		}
	}





	//--------------------------------------
	// PUBLIC METHDOS
	//--------------------------------------


	public static List<ST_FriendProgress> GetFirendsProgressOnTrack(int trackNumber) {

		// Scans only the Facebook list in order, keeping entries on the given track whose FBPlayer
		// resolves.
		List<ST_FriendProgress> friends = new List<ST_FriendProgress>();

		foreach(ST_FriendProgress friendProgress in _FacebookFriendsProgress) {
			if(friendProgress.TrackNumber != trackNumber) {
				continue;
			}

			if(friendProgress.FBPlayer == null) {
				continue;
			}

			friends.Add(friendProgress);
			// Stops at the second match, so at most two friends are returned.
			if(friends.Count >= 2) {
				break;
			}
		}

		return friends;
	}



	//--------------------------------------
	// EVENT HANDLERS
	//--------------------------------------
	public static void HandlePackageError(WS_RequestResult RequestResult) {

		// A failed GetAdds falls back to the default ad profile, a failed GooglePurchase is
		// reported to billing with status true, and a failed GetConfig replays the last saved
		// config.
		switch(RequestResult.Package.Id) {

		  case "GetAdds":
             SA_Singleton<ST_AdMediationController>.Instance.InitWithDefaultProfile();
             break;

		  case "GooglePurchase":
			    WS_Purchase pack = RequestResult.Package as WS_Purchase;
		        Singletone<ST_BillingManager>.Instance.OnServerValidationResponce(pack.SKU, true);
			 break;

		  case "GetConfig":
			 if(Singletone<PlayerData>.Instance.HasSavedConfig) {
			   WS_BaseServerPackage configPack = new WS_BaseServerPackage(Singletone<PlayerData>.Instance.LastReceivedConfig);
			   HandleResponce(configPack);
			   // HandleResponce already raises PackageReceived, so returning here avoids firing it
			   // twice and skips the error log.
			   return;
			  }
			  
			  break;
		}


		// Reached by every other failure, including GetConfig with no saved config; listeners are
		// still notified.
		Debug.LogError("ST_WebServer Log: Package " + RequestResult.Package.Id +  " Failed");
		PackageReceived(RequestResult.Package.Id);
	}
	
	
	/// <summary>
	/// Unknown ids only raise PackageReceived.
	/// </summary>
	public static void HandleResponce(WS_BaseServerPackage pack) {
		switch(pack.Id) {
			case "Login":
		

				// The session id is stored before SendDelayedPackages runs at the end of this
				// case.
				int sid = pack.GetDataField<int>("session_id");
				SessionManager.SetSessionId(sid);

				Debug.Log("ST_WebServer Log: session_id received");


				// Each refund is applied through billing, then all ids are confirmed in one
				// WS_ConfirmRefunds package; none is sent for an empty list.
				List<object> refunds = pack.GetDataField<List<object>>("refunds");
				List<int> refundIds = new List<int>();

				foreach(object refund in  refunds) {
					Dictionary<string, object> itemInfo = refund as Dictionary<string, object>;
					ST_RefundedItem Item = new ST_RefundedItem(itemInfo);

					refundIds.Add(Item.Id);
					Singletone<ST_BillingManager>.Instance.RefundItem(Item);
				}

				if(refundIds.Count > 0) {
					WS_ConfirmRefunds confirmationPackage = new WS_ConfirmRefunds(refundIds);
					confirmationPackage.Send();
				}

				Singletone<ST_WebServer>.Instance.SendDelayedPackages();
				Singletone<ST_BillingManager>.Instance.CheckUnrewardedItems();
				break;


			case "GooglePurchase":
				string sku = pack.GetDataField<string>("sku");
				bool status = pack.GetDataField<bool>("status");

				Singletone<ST_BillingManager>.Instance.OnServerValidationResponce(sku, status);
				break;


			case "UserFriends":
				List<object> friends = pack.GetDataField<List<object>>("friends");
				// Type 1 marks Google friends; any other value is treated as Facebook.
				int type = pack.GetDataField<int>("type");

				foreach(object friend in friends) {
	                Dictionary<string, object> friendInfo = friend as Dictionary<string, object>;

					ST_FriendProgress friendProgress = new ST_FriendProgress();
					friendProgress.PlayerId = Convert.ToString(friendInfo["social_id"]);
					friendProgress.TrackNumber = Convert.ToInt32(friendInfo["race_id"]);
					friendProgress.TrackTime = Convert.ToInt64(friendInfo["time"]);

					if(type == 1) {
						_GoogleFriendsProgress.Add(friendProgress);
	                } else {

						Debug.Log("FacebookFriend" + friendProgress.PlayerId);

						_FacebookFriendsProgress.Add(friendProgress);

						// Profile images load only for Facebook entries whose FBPlayer resolves.
						if(friendProgress.FBPlayer != null) {
							friendProgress.FBPlayer.LoadProfileImage(FacebookProfileImageSize.small);
						}
					}
	            }

			    break;


			case "GetAdds":
			    // The only case here that checks IsFailed, with the same fallback as
			    // HandlePackageError.
			    if(pack.IsFailed) {
				    //just show default profile
				   SA_Singleton<ST_AdMediationController>.Instance.InitWithDefaultProfile();
			    } else {
			       Dictionary<string, object> adds = pack.GetDataField<Dictionary<string, object>>("adds");
				   // Both the video and interstitial keys must be present, or the indexer throws;
				   // each entry becomes a provider name string.
				   List<object> videos = adds["video"] as List<object>;
				   List<object> interstitial = adds["interstitial"] as List<object>;

				   List<string> videosproviders = new List<string>();
				   List<string> interstitialproviders = new List<string>();

				   foreach(object i in  videos) {
					 videosproviders.Add(Convert.ToString(i));
				    }

				   foreach(object i in  interstitial) {
					interstitialproviders.Add(Convert.ToString(i));
				  }

				SA_Singleton<ST_AdMediationController>.Instance.InitwithProvidersProfiles(videosproviders, interstitialproviders);
			    }
			  break;


			case "GetConfig":
				// Maps a document key to a list of sheets. Each sheet's list string is parsed as
				// an int and its content cached under key and id; for example, key Tracks with
				// list "2" caches at (Tracks, 2).
				Dictionary<string, object> conf = pack.GetDataField<Dictionary<string, object>>("config");
				foreach(KeyValuePair<string, object> kvp in conf) {
					List<System.Object> sheets = (List<System.Object>) kvp.Value;
					foreach(object o in sheets) {
						 
						Dictionary<string, object> sheet = (Dictionary<string, object>) o;
				        string id = sheet["list"] as string;
						string cont = sheet["content"] as string;
						
						GoogleDocReader.SetDocCache(kvp.Key, Convert.ToInt32(id), cont);
					}
				}

			    // Saved so that a later failed GetConfig can replay it.
			    Singletone<PlayerData>.Instance.LastReceivedConfig = pack.RawResponce;
				break;
		}

		// Raised after the switch for every id, handled or not.
		PackageReceived(pack.Id);
	}

   
	
	//--------------------------------------
	//  EVENTS
	//--------------------------------------
    private void HandleOnConnectionAtempttDone() {
	    // Unsubscribes first, so a repeated event is not counted twice.
	    ST_GameServiceManager.OnConnectionAtempttDone -= HandleOnConnectionAtempttDone;
	    RecoredServiceConnectionEvent();
    }

    private void HandleActionInitComplete() {
	    ST_Facebook.ActionInitComplete -= HandleActionInitComplete;
	    RecoredServiceConnectionEvent();
     }

    /// <summary>
    /// Only the arrival that brings the count to two continues.
    /// </summary>
    private void RecoredServiceConnectionEvent(){
		InitializedServicesCount++;	
		
		if(InitializedServicesCount == TOTAL_SERVICES_COUNT) {
			OnInitializationComplete();						
		}
	}



	/// <summary>
	/// On iOS and Android, friend info is requested only after a connected game service loads its
	/// friends and sets the analytics user id and name; a disconnected service sends no friend
	/// request. Other platforms request it immediately.
	/// </summary>
	private void OnInitializationComplete() {

		WS_Login login = new WS_Login();
		login.Send();

        switch(Application.platform) {
		    case RuntimePlatform.IPhonePlayer:
		     case RuntimePlatform.Android:
			    if(SA_Singleton<UM_GameServiceManager>.Instance.IsConnected) {
				  UM_GameServiceManager.ActionFriendsListLoaded += HandleActionFriendsListLoaded;
				  SA_Singleton<UM_GameServiceManager>.Instance.LoadFriends();

				  ST_AnalyticManager.SetUserId(SA_Singleton<UM_GameServiceManager>.Instance.Player.PlayerId);
				  ST_AnalyticManager.SetUserName(SA_Singleton<UM_GameServiceManager>.Instance.Player.Name);
			      }
			   break;
		    default:
			   HandleActionFriendsListLoaded(null);
			   break;
		}
	}

	private void HandleActionFriendsListLoaded(UM_Result res) {
		// The load result is ignored; the same request goes out either way.
		WS_FriendsInfo request = new WS_FriendsInfo(1);
		request.Send();
	}
}
