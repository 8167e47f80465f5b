/// <summary>
/// A locked bike's other way to be had besides paying, read by name from the bikes sheet.
/// </summary>
public enum BikePurchaseAlternative {
	none = 0,
	fb_like = 1,
	fb_login = 2
}
