/// <summary>
/// Networks the win screen shares to; each value is the WS_SocialAction network it reports.
/// </summary>
public enum WS_SocialType {
	Facebook = WS_SocialAction.N_FACEBOOK,
	Googleplus = WS_SocialAction.N_GOOGLE,
	Twitter = WS_SocialAction.N_TWITTER,
	Instagram = WS_SocialAction.N_INSTA
}
