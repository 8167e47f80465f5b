/*
 * Upgrades a bike by one level after charging through MoneyController, stores the level in
 * PlayerData, raises ActionBikeUpgraded and grants an achievement when the bike reaches the
 * maximum level.
 */
using UnityEngine;
using System;


public class UpgradeController : Singletone<UpgradeController>
{
	
	public static event Action<BikeTemplate> ActionBikeUpgraded = delegate {};
	
	public void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	
	public void UpgradeBike(string bikeId)
	{
		BikeTemplate config = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate(bikeId);
		
		// Unknown IDs and bikes already at the maximum level are ignored without any charge.
		if (config != null && config.CurrentLevel< GameConfig.MAX_UPGRADE_LEVEL)
		{
			if (Singletone<MoneyController>.Instance.PurchaseBikeUpgrade(config))
			{
				ProcessBikeUpgrade(config, config.CurrentLevel + 1);
			}
		}
	}
	
	public void ProcessBikeUpgrade(BikeTemplate tpl, int level)
	{
		Singletone<PlayerData>.Instance.SetBikeLevel(tpl.Id, level);
		ActionBikeUpgraded(tpl);
		
		if (level==GameConfig.MAX_UPGRADE_LEVEL)
		{
			ST_GameServiceManager.Instance.UnlockAchievement(ST_GameServiceManager.Mechanic_Achievment);
		}
	}
	
	
	public int GetUpgradeCostForBike(string bikeId)
	{
		BikeTemplate config = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate(bikeId);
		if (config != null)
		{
			return config.CurrentStats.UpgradeCost;
		}
		
		// An unknown ID costs 0.
		return 0;
	}
	
	public int GetCurrentBikeLevel(string bikeId)
	{
		int lvl = Singletone<PlayerData>.Instance.GetBikeLevel(bikeId);
		// A stored level above the maximum is reported as the maximum.
		return lvl > GameConfig.MAX_UPGRADE_LEVEL ? GameConfig.MAX_UPGRADE_LEVEL : lvl;
	}
}
