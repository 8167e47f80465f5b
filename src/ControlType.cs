/// <summary>
/// How the player steers: on-screen buttons or tilting the device. PlayerData stores the name.
/// </summary>
public enum ControlType {
	buttons = 0,
	gyro = 1
}
