/*
 * Grants one ad reward chosen at construction: RewardPlayer switches on the stored type and hands
 * off to the coin, daily-challenge, lottery or player-data singleton. Only coins and multiplayer
 * efforts use the quantity, which defaults to 1.
 */
using UnityEngine;
using System;

public class AdRewardTemplate
{
    private AdRewardType Type;
    
    private int RewardQuantity;

    public AdRewardTemplate(AdRewardType type, int rewardQuantity = 1)
    {
        Type = type;
        RewardQuantity = rewardQuantity;
    }

    public void RewardPlayer()
    {
        switch (Type)
        {
            case AdRewardType.coins:
                Singletone<MoneyController>.Instance.AddMoney(RewardQuantity, ST_MoneyRewardType.AdvertisingReward);
                break;
            case AdRewardType.challenge_efforts:
                Singletone<DailyChallengeController>.Instance.RestoreEfforts();
                break;
            case AdRewardType.lottery_efforts:
                SingletonePrefab<LotteryController>.Instance.RestoreEffortsByAd();
                break;
            case AdRewardType.multiplayer_efforts:
                // Efforts are added only while the count is under 3. A count of 2 plus a quantity
                // of 1 becomes 3, and at 3 or more nothing changes.
                if (Singletone<PlayerData>.Instance.CurrentMultiplayerEfforts < 3) {
                    Singletone<PlayerData>.Instance.CurrentMultiplayerEfforts += RewardQuantity;
                }
                break;
        }
    }
}
