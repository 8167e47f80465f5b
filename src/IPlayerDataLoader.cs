/*
 * Key-value store behind PlayerData. GetInt, GetFloat and GetString return 0, 0 and an empty
 * string for a key that is not stored.
 */
public interface IPlayerDataLoader
{
	int GetInt(string key);
	void SetInt(string key, int value);
	string GetString(string key);
	void SetString(string key, string value);
	float GetFloat(string key);
	void SetFloat(string key, float value);
	bool HasKey(string key);
}
