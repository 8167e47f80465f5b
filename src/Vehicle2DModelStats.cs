/*
 * The model statistics of one vehicle, kept for the Vehicle2D that made them.
 */
public class Vehicle2DModelStats
{
	private Vehicle2D _vehicle;

	public Vehicle2DModelStats(Vehicle2D vehicle)
	{
		_vehicle = vehicle;
	}
}
