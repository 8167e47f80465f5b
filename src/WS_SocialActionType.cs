/// <summary>
/// Social actions reported from game screens: sharing the win screen is a WS_SocialAction share.
/// </summary>
public enum WS_SocialActionType {
	WinScreen = WS_SocialAction.ACTION_SHARE
}
