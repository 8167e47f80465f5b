/*
 * One purchase paid with in-game coins: what is bought, its price in coins and, once
 * MoneyController has processed it, whether it went through. The price comes from the item's
 * template: a bike's Price, the UpgradeCost of the level a bike is upgraded to, a customization's,
 * block's or store product's Price, a daily challenge's CoinsToRestore, or a plain coin amount.
 */
public class InGameTransaction
{
	private ST_InGameTransactionType _Type;
	private int _CoinsValue;
	private string _LastItemID;
	private bool _IsSucceed = false;

	public BikeTemplate Bike;
	public int UpgradeLevel;
	public CustomizationTemplate Customization;
	public ST_ProductTemplate StoreProduct;
	public TrackBlockTemplate TrackBlock;

	public InGameTransaction(BikeTemplate bike)
	{
		_Type = ST_InGameTransactionType.Bike;
		Bike = bike;
		_CoinsValue = bike.Price;
		_LastItemID = bike.Id;
	}

	public InGameTransaction(BikeTemplate bike, int upgradeLevel)
	{
		_Type = ST_InGameTransactionType.BikeUpgrade;
		Bike = bike;
		UpgradeLevel = upgradeLevel;
		_CoinsValue = bike.GetStatsByLevel(upgradeLevel).UpgradeCost;
		_LastItemID = bike.Id;
	}

	public InGameTransaction(CustomizationTemplate customization)
	{
		_Type = ST_InGameTransactionType.Customization;
		Customization = customization;
		_CoinsValue = customization.Price;
		_LastItemID = customization.Id;
	}

	public InGameTransaction(ST_ProductTemplate product)
	{
		_Type = ST_InGameTransactionType.StoreProduct;
		StoreProduct = product;
		_CoinsValue = product.Price;
		_LastItemID = product.Id;
	}

	public InGameTransaction(TrackBlockTemplate trackBlock)
	{
		_Type = ST_InGameTransactionType.Block;
		TrackBlock = trackBlock;
		_CoinsValue = trackBlock.Price;
		_LastItemID = trackBlock.Id;
	}

	public InGameTransaction(DailyChallengeTemplate dailyChallenge)
	{
		_Type = ST_InGameTransactionType.DailyChlanageRefill;
		_CoinsValue = dailyChallenge.CoinsToRestore;
		_LastItemID = "DailyChallenge" + dailyChallenge.DayNumber;
	}

	public InGameTransaction(int coinsValue)
	{
		_Type = ST_InGameTransactionType.Coins;
		_CoinsValue = coinsValue;
		_LastItemID = "Coins";
	}

	public void SetState(bool isSucceed)
	{
		_IsSucceed = isSucceed;
	}

	public ST_InGameTransactionType Type
	{
		get
		{
			return _Type;
		}
	}

	public int CoinsValue
	{
		get
		{
			return _CoinsValue;
		}
	}

	public string LastItemID
	{
		get
		{
			return _LastItemID;
		}
	}

	public bool IsSucceed
	{
		get
		{
			return _IsSucceed;
		}
	}
}
