using UnityEngine;

/// <summary>
/// Bools kept in PlayerPrefs as the strings "true"/"false", as PlayerPrefsManager writes them.
/// </summary>
public class PlayerPrefsBase
{
	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetString(key) == "true";
	}
	
	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetString(key, value ? "true" : "false");
	}
	
	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
