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
		
		if (config != null && config.CurrentLevel< 5)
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
		
		if (level==5)
		{
			ST_GameServiceManager.Instance.UnlockAchievement("Mechanic");
		}
	}
	
	
	public int GetUpgradeCostForBike(string bikeId)
	{
		BikeTemplate config = NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate(bikeId);
		if (config != null)
		{
			return config.CurrentStats.UpgradeCost;
		}
		
		return 0;
	}
	
	public int GetCurrentBikeLevel(string bikeId)
	{
		int lvl = Singletone<PlayerData>.Instance.GetBikeLevel(bikeId);
		return lvl > 5 ? 5 : lvl;
	}
}
