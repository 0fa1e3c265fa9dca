// Stand-in for PlayerPrefsX: bool, int and string arrays kept in PlayerPrefs as one string each.
// A missing key reads as an empty array.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class PlayerPrefsX
{
	/// <summary>A bool array is a string of 0s and 1s.</summary>
	public static void SetBoolArray(string key, bool[] values) { PlayerPrefs.SetString(key, new string(values.Select(v => v ? '1' : '0').ToArray())); }
	public static bool[] GetBoolArray(string key) { return PlayerPrefs.GetString(key).Select(c => c == '1').ToArray(); }

	/// <summary>An int array is its numbers, separated by commas.</summary>
	public static void SetIntArray(string key, int[] values) { PlayerPrefs.SetString(key, string.Join(",", values)); }
	public static int[] GetIntArray(string key) { return PlayerPrefs.GetString(key).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray(); }

	/// <summary>Each item is stored as its length, a colon and its text; a null item as an empty one.</summary>
	public static void SetStringArray(string key, string[] values)
	{
		var b = new StringBuilder();
		foreach (var v in values) b.Append((v ?? "").Length).Append(':').Append(v);
		PlayerPrefs.SetString(key, b.ToString());
	}

	public static string[] GetStringArray(string key)
	{
		string s = PlayerPrefs.GetString(key);
		var items = new System.Collections.Generic.List<string>();
		for (int i = 0; i < s.Length;)
		{
			int colon = s.IndexOf(':', i);
			int length = int.Parse(s.Substring(i, colon - i));
			items.Add(s.Substring(colon + 1, length));
			i = colon + 1 + length;
		}
		return items.ToArray();
	}
}
