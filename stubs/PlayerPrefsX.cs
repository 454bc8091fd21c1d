// Stand-in for the PlayerPrefsX array helper: keeps a bool array in PlayerPrefs as a string of 0s and 1s.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetBoolArray (string key, bool[] boolArray)
	{
		PlayerPrefs.SetString(key, new string(boolArray.Select(value => value ? '1' : '0').ToArray()));
		return true;
	}

	// A missing key gives an empty array.
	public static bool[] GetBoolArray (string key)
	{
		return PlayerPrefs.GetString(key).Select(c => c == '1').ToArray();
	}
}
