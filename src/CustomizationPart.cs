/// <summary>
/// The rider's outfit slots. The names are read from the customization sheet and used in
/// PlayerData keys, resource folders and tab labels. Helmet is the head slot under another name
/// (its default item is DefaultHelmet), so it shares head's value; declared after head, it never
/// replaces head's name in ToString.
/// </summary>
public enum CustomizationPart {
	head = 0,
	body = 1,
	legs = 2,
	special = 3,
	Helmet = head
}
