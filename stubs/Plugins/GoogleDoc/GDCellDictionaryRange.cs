// Stand-in for the Google Doc connector's dictionary range: keys from a range, each value at a fixed offset from its key.
public class GDCellDictionaryRange
{
	public GDCellRange KeyRange { get; private set; }
	public int ColOffset { get; private set; }
	public int RowOffset { get; private set; }

	public GDCellDictionaryRange(GDCellRange keyRange, int colOffset, int rowOffset)
	{
		KeyRange = keyRange;
		ColOffset = colOffset;
		RowOffset = rowOffset;
	}
}
