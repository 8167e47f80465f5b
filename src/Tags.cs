/// <summary>
/// Holds the game's tag strings as constants, covering the controllers, bike, player, rider, bumps,
/// enemies, wheels, vehicle bottom, camera target and engine and ability upgrades.
/// </summary>
public class Tags {

	//Player
	public const string CONTROLLERS = "Controllers";
	public const string BIKE = "Bike";
	public const string PLAYER = "Player";
	public const string RIDER = "Rider";
	public const string BUMP = "Bump";
	public const string ENEMY = "Enemy";
	public const string WHEEL = "Wheel";
	public const string VEHICLE_BOTTOM = "VehicleBottom";
	public const string CAMERA_TARGET = "CameraTarget";
	public const string BIKE_COLLIDER = "BikeCollider";
	public const string ENGINE_UPGRADE = "EngineUpgrade";
	public const string ABILITY_UPGRADE = "AbilityUpgrade";
}
