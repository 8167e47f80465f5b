/// <summary>
/// Garage links to the game's pages and to other studios; each value is the WS_SocialAction
/// network it reports.
/// </summary>
public enum SocialAction {
	FOLLOW_FB = WS_SocialAction.N_FACEBOOK,
	FOLLOW_G = WS_SocialAction.N_GOOGLE,
	FOLLOW_TW = WS_SocialAction.N_TWITTER,
	FOLLOW_IN = WS_SocialAction.N_INSTA,
	OTHER_CM = WS_SocialAction.N_CREATIVE,
	OTHER_TRIBE = WS_SocialAction.N_TRIBE
}
