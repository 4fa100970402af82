// A small replacement for PlayerPrefsX (outside code, not its source): arrays kept through
// PlayerPrefs. Only the members the game calls. A bool array is stored as a string of 0 and 1.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetBoolArray(string key, bool[] boolArray)
	{
		PlayerPrefs.SetString(key, new string(boolArray.Select(b => b ? '1' : '0').ToArray()));
		return true;
	}

	/// <summary>A missing key gives defaultSize values of defaultValue.</summary>
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key)) return Enumerable.Repeat(defaultValue, defaultSize).ToArray();
		return PlayerPrefs.GetString(key).Select(c => c == '1').ToArray();
	}
}
