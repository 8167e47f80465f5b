/// <summary>
/// Holds an error description string fixed at construction.
/// </summary>
public class WS_Error {

	private string _Describtion;

	public WS_Error(string describtion) {
		_Describtion = describtion;
	}


	public string Describtion {
		get {
			return _Describtion;
		}
	}
}
