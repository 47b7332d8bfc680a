// A small working replacement for PlayerPrefsX, the PlayerPrefs helper for arrays: a string array is
// kept in PlayerPrefs under its key, as a JSON list, and a key never set gives an empty array.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static string[] GetStringArray (string key)
	{
		var stored = PlayerPrefs.GetString (key);
		return stored == "" ? new string[0] : JsonSerializer.Deserialize<string[]> (stored);
	}

	public static void SetStringArray (string key, string[] value)
	{
		PlayerPrefs.SetString (key, JsonSerializer.Serialize (value));
	}
}
