// Stand-in for the Google Doc connector's cell range: a start cell and the direction the range runs in.
public class GDCellRange
{
	public GDCell StartCell { get; private set; }
	public GDRanageDirection Direction { get; private set; }

	/// <summary>
	/// Row runs right along the start cell's row, Collumn runs down its column.
	/// </summary>
	public GDCellRange(string startKey, GDRanageDirection direction = GDRanageDirection.Row)
	{
		StartCell = new GDCell(startKey);
		Direction = direction;
	}
}
