/// <summary>
/// The comic strips ComicsUIController can show; each ComicsSingle names its own in the Inspector.
/// </summary>
public enum Comics {
	Helmet = 0,
	Outfit = 1,
	Upgrade = 2
}
