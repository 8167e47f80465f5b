/*
 * Runs the upgrade tutorial stop. In multiplayer the trigger destroys itself. In single player it
 * stays only while the popup hasn't been shown, the current bike is doomboom and that bike is at
 * level 0. Otherwise it marks the tutorial finished and destroys itself. When it fires, it waits 5
 * seconds, pauses time and shows the comic and the popup. Clicking the popup resumes time, may
 * grant coins and loads the garage.
 */
using UnityEngine;

public class NeedUpgradePointTrigger : BasePointTriger
{
	protected override void InitCollider()
	{
		base.InitCollider();
        if (Singletone<PlayerData>.Instance.MultiplayerGame) {
            // Destroy takes effect at the end of the frame, so the check below still runs in
            // multiplayer.
            GameObject.Destroy (gameObject);
        }
        
		if (Singletone<PlayerData>.Instance.NeedUpgradePopUpShowed || !Singletone<PlayerData>.Instance.CurrentBikeId.Equals(GameConfig.DEFAULT_BIKE_ID) || NonMonoSingleton<BikesConfig>.Instance.GetBikeTemplate(GameConfig.DEFAULT_BIKE_ID).CurrentLevel != 0)
		{
			// This flag is what moves FirstUpgradeTutorPlatform to its other position.
			Singletone<PlayerData>.Instance.NeedUpgradeInfoFinished = true;
			Object.Destroy(base.gameObject);
		}
	}

	protected override void PointTrigered()
	{
		base.Invoke("ShowPopUp", 5f);
	}

	private void ShowPopUp()
	{
		Singletone<PlayerData>.Instance.MenuBikeId = GameConfig.DEFAULT_BIKE_ID;
		// Time is paused until OnShowPopUpClick sets the scale back to 1.
		TimeManager.SetTimeScale(0f, false);
		Singletone<PlayerData>.Instance.NeedUpgradePopUpShowed = true;
		SingletonePrefab<ComicsUIController>.Instance.ShowComics(Comics.Upgrade);
		Singletone<PopUpController>.Instance.ShowPopUp(PopUp.upgrade_bike, OnShowPopUpClick);
	}

	private void OnShowPopUpClick(int result)
	{
		TimeManager.SetTimeScale(1f, false);
		Singletone<PlayerData>.Instance.UserReturnedToUpgrades = true;
		// For example, a balance of 300 gains 900 and becomes 1200. A balance of 900 or more gains
		// nothing.
		if (Singletone<MoneyController>.Instance.CurrentMoneyQuantity < GameConfig.MONEY_FOR_FIRST_UPGRADE)
		{
			Singletone<MoneyController>.Instance.AddMoney(GameConfig.MONEY_FOR_FIRST_UPGRADE, ST_MoneyRewardType.TutorialReward);
		}
		LevelLoader.instance.LoadLevel(Scene.Garage);
	}
}
