/// <summary>
/// The button index a popup hands its callback. Accept is 1, as the in-race handler of the same
/// everyplay_warning popup reads it.
/// </summary>
public enum PopUpCallbackInfo {
	Accept = 1
}
