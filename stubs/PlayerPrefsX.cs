// Small working replacement for the PlayerPrefsX helper (not its code): bools and bool arrays kept
// through PlayerPrefs.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetBool(string chiave, bool valore) => PlayerPrefs.SetInt(chiave, valore ? 1 : 0);
	public static bool GetBool(string chiave) => PlayerPrefs.GetInt(chiave) == 1;

	// Stored as a string of 0s and 1s, one a slot.
	public static void SetBoolArray(string chiave, bool[] valori) =>
		PlayerPrefs.SetString(chiave, new string(valori.Select(v => v ? '1' : '0').ToArray()));
	public static bool[] GetBoolArray(string chiave) => PlayerPrefs.GetString(chiave).Select(c => c == '1').ToArray();
}
