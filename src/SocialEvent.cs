/// <summary>
/// What the player did with a SocialAction link: opening a page is a WS_SocialAction view.
/// </summary>
public enum SocialEvent {
	CLICK = WS_SocialAction.ACTION_VIEW
}
