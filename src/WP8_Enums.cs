/// <summary>
/// Windows Phone 8 dialog results, purchase codes and purchase product types.
/// </summary>
public enum WP8DialogResult {
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4
}

public enum WP8PurchaseCodes {
	SUCCSES = 0,
	CANCELED = 1,
	ERROR = 2,
	PURCHASED = 3
}

public enum WP8PurchaseProductType {
	Consumable = 0,
	Durable = 1
}
