/*
 * Tracks and applies unlocks for bikes, track blocks and customization items, recording them in
 * PlayerData and raising static events. UpdateState recomputes the star total from track medals
 * and unlocks every locked block whose star requirement is now met. Purchase methods first charge
 * through MoneyController and only on success run the same unlock steps. The object persists
 * across scene loads.
 */
using UnityEngine;
using System;


public class UnlockController : Singletone<UnlockController> {
	public static event Action<TrackBlockTemplate> ActionBlockUnlocked = delegate {};
	public static event Action<BikeTemplate> ActionNewBikeUnlocked = delegate {};
	public static event Action ActionUnlockStateUpdated = delegate{};

	// Use this for initialization
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	
	/// <summary>
	/// UpdateTerms must run first so the block check sees the current star total; for example, one
	/// gold and one silver track give 5 stars, enough for a block needing 5.
	/// </summary>
	public void UpdateState()
	{
		UpdateTerms();

		foreach(var pair in NonMonoSingleton<TrackBlocksConfig>.Instance.Blocks)
		{
			TrackBlockTemplate blockTemplate = pair.Value;
			if (!blockTemplate.IsUnlocked && Singletone<PlayerData>.Instance.StarsCount>=blockTemplate.StarsToOpen) {
				ProcessUnlockBlock(blockTemplate);
			}
		}

		ActionUnlockStateUpdated();
	}

	/// <summary>
	/// "item_coin5" is never treated as unlocked. The three special IDs lose "_special" and all
	/// others lose "_inapp", so "fastmax_special" and "fastmax_inapp" both check "fastmax".
	/// </summary>
	public bool IsItemForOfferUnlock(string itemID)
	{
		string bikeName = String.Empty;

		switch(itemID)
		{
			case "item_coin5":
				return false;
			case "maddaddy_special":
			case "fastmax_special":
			case "ragerover_special":
				bikeName = itemID.Replace("_special", String.Empty);
				break;
			default:
				bikeName = itemID.Replace("_inapp", String.Empty);
				break; 
		}

		return IsBikeUnlocked(bikeName);
	}
	
	public bool IsBikeUnlocked(BikeTemplate bike)
	{
		return IsBikeUnlocked(bike.Id);
	}
	
	public bool IsBikeUnlocked(string bikeId)
	{
		return Singletone<PlayerData>.Instance.IsBikeUnlocked(bikeId);
	}

	
	/// <summary>
	/// On a successful charge the bike also becomes the current one before it is unlocked.
	/// </summary>
	public void PurchaseBike(BikeTemplate bike)
	{
		if (Singletone<MoneyController>.Instance.PurchaseBike(bike))
		{
			ST_AnalyticManager.SendEvent("Purchase", "bike", bike.Id);
			
			Singletone<PopUpController>.Instance.ShowPopUp(PopUp.purchase_well, null);
			
			ST_AnalyticManager.SendEvent("Bike "+bike.Id, Singletone<PlayerData>.Instance.SessionCounter.ToString(), "Coins");
			
			Singletone<PlayerData>.Instance.CurrentBikeId = bike.Id;
			ProcessUnlockBike(bike);
			
		}
	}

	/// <summary>
	/// A bike that is already unlocked returns at once, so no event, pref or achievement repeats.
	/// The listed bikes set the "AdPrize" pref to 1500, and two of them also reset "prize1" or
	/// "prize2".
	/// </summary>
	public void ProcessUnlockBike(BikeTemplate tpl)
	{
		if (IsBikeUnlocked(tpl)) 
		{
			return;
		}

		Debug.Log("+++ New Bike Unlocked: " + tpl.Id);
		Singletone<PlayerData>.Instance.UnlockBike(tpl.Id);

		if (tpl.Id.Equals("tenderlove"))
		{
			PlayerPrefs.SetInt("AdPrize" , 1500);
			PlayerPrefs.SetInt("prize1", 0);
		}
				
		if (tpl.Id.Equals("nitroking") || tpl.Id.Equals("fastmax") || tpl.Id.Equals("torpedo"))
		{
			PlayerPrefs.SetInt("AdPrize" , 1500);
		}
		
		if (tpl.Id.Equals("ragerover"))
		{
			PlayerPrefs.SetInt("AdPrize" , 1500);
			PlayerPrefs.SetInt("prize2", 0);
		}
			
		if (tpl.Id.Equals("flashblade") || tpl.Id.Equals("carbonhawk") || tpl.Id.Equals("nuker"))
		{
			PlayerPrefs.SetInt("AdPrize" , 1500);
		}

		ActionNewBikeUnlocked(tpl);

		// The achievement is granted only when no bike in the config list reports itself as
		// locked.
		bool isGlobalUnlock = true;

		foreach(var bike in NonMonoSingleton<BikesConfig>.Instance.BikesList)
		{
			if (!bike.IsUnlocked)
			{
				isGlobalUnlock = false;
			}
		}

		if (isGlobalUnlock)
		{
			ST_GameServiceManager.Instance.UnlockAchievement(ST_GameServiceManager.Biker_Achievment);
		}
	}
	
	public void UnlockBlock(TrackBlockTemplate block)
	{
		if (Singletone<MoneyController>.Instance.PurchaseBlock(block))
		{
			ST_AnalyticManager.SendEvent("Purchase", "track_block", block.Id);
			ProcessUnlockBlock(block);
		}
	}

	/// <summary>
	/// Returns early for a block that is already unlocked; unlocking the desert block also grants
	/// an achievement.
	/// </summary>
	public void ProcessUnlockBlock(TrackBlockTemplate block)
	{
		if (IsBlockUnlocked(block)) return;

		Singletone<PlayerData>.Instance.UnlockBlock(block.Id);
		ActionBlockUnlocked(block);
		
		if (block.Id.Equals(GameConfig.DESERT_BLOCK_ID))
		{
			ST_GameServiceManager.Instance.UnlockAchievement(ST_GameServiceManager.Discoverer_Achievment);
		}
	}
	
	public bool IsBlockUnlocked(TrackBlockTemplate block)
	{
		return IsBlockUnlocked(block.Id);
	}
	
	public bool IsBlockUnlocked(string blockId)
	{
		return Singletone<PlayerData>.Instance.IsBlockUnlocked(blockId);
	}

	public int UnlockedBlocksQuantity
	{
		get
		{
			int unlockedBlocks = 0;
			
			foreach(var block in NonMonoSingleton<TrackBlocksConfig>.Instance.BlocksList)
			{
				if(block.IsUnlocked)
					unlockedBlocks++;
			}
			
			return unlockedBlocks;
		}
	}
	
	public void UnlockCustomizationtem(string ItemId)
	{
		Debug.Log("+++ UnlockCustomizationtem:" + ItemId);
		Singletone<PlayerData>.Instance.UnlockCustomization(ItemId);
	}

	
	/// <summary>
	/// Three helmet items count as unlocked without any stored status; every other item needs
	/// status 1.
	/// </summary>
	public bool IsCustomizationItemUnlocked(string content_name)
	{
		if (content_name.Equals("DefaultHelmet") || 
		    content_name.Equals("PumpkinHelmet")  ||
		    content_name.Equals("SantaClausHat")) return true;

		return Singletone<PlayerData>.Instance.GetCustomizationStatus(content_name) == 1;
	}
	
	/// <summary>
	/// Bronze, silver and gold add 1, 2 and 3 stars, and other states add none. StarsCount is
	/// written inside the loop, so it ends as the full total; with no tracks it keeps its old
	/// value.
	/// </summary>
	private void UpdateTerms()
	{
		int stars = 0;
		
		foreach(var track in NonMonoSingleton<TracksConfig>.Instance.Tracks)
		{
			TrackTemplate tpl = track.Value;
			
			switch(tpl.State)
			{
			case TrackState.Bronze:
				stars+=1;
				break;
				
			case TrackState.Silver:
				stars+=2;
				break;
				
			case TrackState.Gold:
				stars+=3;
				break;
			}

			Singletone<PlayerData>.Instance.StarsCount = stars;
		}
	}
}
