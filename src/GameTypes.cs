/// <summary>
/// Declares a string-data callback and an interface that accepts frames.
/// </summary>
public delegate void OnDocLoaded(string data);

public interface TPFrameHolder {
	void addFrame(TPFameInfo frame);
}
