/*
 * Reports a coin reward as its type, its amount and the player's balance.
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_MoneyReward : WS_BasePackage
{
    public const string PackId = "MoneyReward";
	
	
	private ST_MoneyRewardType _Type;
	private int _Reward;
	
    public WS_MoneyReward (ST_MoneyRewardType type, int reward) : base(WS_MoneyReward.PackId) 
	{
		_Type = type;
		_Reward = reward;
    }

    public override Dictionary<string, object> GenerateData () 
	{
        Dictionary<string, object> data = new Dictionary<string, object>();
			
		data.Add("type", (int)_Type);				
		data.Add("count", _Reward);				
		// The balance is read when the data is generated, so whether it already includes this
		// reward depends on when the package is built relative to the credit.
		data.Add("coins", Singletone<MoneyController>.Instance.CurrentMoneyQuantity);				
		
        return data;
    }
}
