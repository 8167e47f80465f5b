/// <summary>
/// Where a CustomizationPoint sits on the rider. Body and leg points add their name to the item's
/// resource name, so the spelling matters. Face is the head point under another name: its parent
/// is the stickman's head.
/// </summary>
public enum CustomizationPointType {
	Head = 0,
	Chest = 1,
	Shoulder = 2,
	Forearm = 3,
	Elbow = 4,
	Glove = 5,
	Arm = 6,
	ShortsBase = 7,
	ShortsPart = 8,
	Knee = 9,
	Boot = 10,
	Face = Head
}
