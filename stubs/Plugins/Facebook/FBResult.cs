// Stand-in for the Facebook SDK's request result: Error is null when the request succeeded.
public class FBResult
{
	public string Error;
}
