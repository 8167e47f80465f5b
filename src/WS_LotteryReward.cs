/*
 * Reports a lottery reward as its type enum, cast to int, under "type" and the amount under
 * "count". Unlike the money reward, it sends no coin balance.
 */
using UnityEngine;
using System.Collections.Generic;

public class WS_LotteryReward : WS_BasePackage
{
    public const string PackId = "LotteryReward";
	
	
	private LotteryRewardType _Type;
	private int _Reward;
	
    public WS_LotteryReward (LotteryRewardType type, int reward) : base(WS_LotteryReward.PackId) 
	{
		_Type = type;
		_Reward = reward;
    }

    public override Dictionary<string, object> GenerateData () 
	{
        Dictionary<string, object> data = new Dictionary<string, object>();
			
		data.Add("type", (int)_Type);				
		data.Add("count", _Reward);				
		
        return data;
    }
}
