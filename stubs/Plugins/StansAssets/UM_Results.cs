// Stand-in for the Ultimate Mobile result objects handed to the game's callbacks (game services, turn-based matches, billing).
public class UM_BaseResult
{
	// A result succeeds unless its maker says otherwise (UM_ImagePickResult only clears it).
	protected bool _IsSucceeded = true;

	public bool IsSucceeded
	{
		get { return _IsSucceeded; }
	}
}

public class UM_Result : UM_BaseResult
{
	public UM_Result(bool isSucceeded)
	{
		_IsSucceeded = isSucceeded;
	}
}

public class UM_LeaderboardResult : UM_Result
{
	public readonly UM_Leaderboard Leaderboard;

	public UM_LeaderboardResult(UM_Leaderboard leaderboard, bool isSucceeded) : base(isSucceeded)
	{
		Leaderboard = leaderboard;
	}
}

public class UM_TBM_MatchResult : UM_Result
{
	public readonly UM_TBM_Match Match;

	public UM_TBM_MatchResult(UM_TBM_Match match) : base(match != null)
	{
		Match = match;
	}
}

public class UM_BillingConnectionResult
{
	public bool isSuccess;
	public string message = string.Empty;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
	public int ResponceCode;
	public GooglePurchaseTemplate Google_PurchaseInfo;
	public IOSPurchaseInfo IOS_PurchaseInfo = new IOSPurchaseInfo();
}
