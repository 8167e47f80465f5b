/// <summary>
/// Value sets for iOS native features: pickers, dialogs, gallery image formats, plist values,
/// booleans, image sources, purchases, device idiom, social actions, Instagram posting and music
/// playback.
/// </summary>
public enum IOSDateTimePickerMode {
	Time = 1,
	Date = 2,
	DateAndTime = 3,
	CountdownTimer = 4
}

public enum IOSDialogResult {
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4
}

public enum IOSGalleryLoadImageFormat {
	PNG = 0,
	JPEG = 1
}

public enum ISD_PlistValueTypes {
	String = 0,
	Integer = 1,
	Float = 2,
	Boolean = 3,
	Array = 4,
	Dictionary = 5
}

public enum ISN_Bool {
	/// <summary>
	/// Yes is 0, so an unset ISN_Bool reads Yes, whereas a C# bool defaults to false.
	/// </summary>
	Yes = 0,
	No = 1
}

public enum ISN_ImageSource {
	Library = 0,
	Album = 1,
	Camera = 2
}

public enum ISN_InAppType {
	Consumable = 0,
	NonConsumable = 1
}

public enum ISN_InterfaceIdiom {
	Phone = 0,
	Pad = 1,
	/// <summary>
	/// Undefined is -1, so an unset field reads Phone, not Undefined.
	/// </summary>
	Undefined = -1
}

public enum ISN_SoomlaAction {
	UPDATE_STATUS = 0,
	UPDATE_STORY = 1,
	UPLOAD_IMAGE = 2,
	GET_CONTACTS = 3,
	GET_FEED = 4
}

public enum ISN_SoomlaEvent {
	/// <summary>
	/// Members start at 1, so default(ISN_SoomlaEvent) is 0 and matches none of them.
	/// </summary>
	STARTED = 1,
	FINISHED = 2,
	CANCELLED = 3,
	FAILED = 4
}

public enum InAppPurchaseState {
	Purchased = 0,
	Failed = 1,
	Deferred = 2,
	Restored = 3
}

public enum InstagramPostResult {
	RESULT_OK = 0,
	NO_APPLICATION_INSTALLED = 1,
	USER_CANCELLED = 2,
	SYSTEM_VERSION_ERROR = 3,
	INTERNAL_EXCEPTION = 4
}

public enum MP_MusicPlaybackState {
	Stopped = 0,
	Playing = 1,
	Paused = 2,
	MPMInterrupted = 3,
	SeekingForward = 4,
	SeekingBackward = 5
}

public enum MP_MusicRepeatMode {
	Default = 0,
	None = 1,
	One = 2,
	All = 3
}

public enum MP_MusicShuffleMode {
	Default = 0,
	Off = 1,
	Songs = 2,
	Albums = 3
}

public enum iAdGravity {
	TOP = 0,
	BOTTOM = 1
}
