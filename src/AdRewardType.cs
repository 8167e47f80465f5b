/// <summary>
/// What a watched rewarded video pays out (AdRewardTemplate.RewardPlayer).
/// </summary>
public enum AdRewardType {
	coins = 0,
	challenge_efforts = 1,
	lottery_efforts = 2,
	multiplayer_efforts = 3
}
