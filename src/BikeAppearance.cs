/// <summary>
/// Looks a bike can be given; each name is a material under Resources/Materials.
/// </summary>
public enum BikeAppearance {
	Ghost = 0
}
