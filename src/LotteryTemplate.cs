/*
 * Serializable lottery reward entry. The parameterless constructor defaults to zero coins, and
 * neither constructor sets id.
 */
using UnityEngine;
using System;

[Serializable]
public class LotteryTemplate 
{
    public int id;
    public LotteryRewardType LotteryReward;
    public int LotteryRewardQuantity;

    public LotteryTemplate()
    {
        LotteryReward = LotteryRewardType.Coins;
        LotteryRewardQuantity = 0;
    }

    public LotteryTemplate(LotteryRewardType type, int quantity)
    {
        LotteryReward = type;
        LotteryRewardQuantity = quantity;
    }
}
