/// <summary>
/// Descriptors for data fields: their variable types, their data layouts and the direction a range
/// runs.
/// </summary>
public enum GDVariableType    	{ Int, Long, Float, String };
public enum GDDataType 		{ Value, Array, Range, HashMap };
public enum GDRanageDirection 	{ Row, Collumn };
