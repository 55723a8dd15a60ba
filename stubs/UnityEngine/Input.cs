// Engine stand-in (not Unity): input the host sets (keys, buttons, axes, joysticks, touches), read by
// the scripts as Unity's Input; *Down/*Up hold only in the frame the state changes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Only two phases; Unity also has Moved, Stationary and Canceled, and its Touch carries more
	/// fields.
	/// </summary>
	public enum TouchPhase { Began, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> tasti = new HashSet<KeyCode>(), tastiPrima = new HashSet<KeyCode>();
		static readonly HashSet<string> pulsanti = new HashSet<string>(), pulsantiPrima = new HashSet<string>();
		static readonly Dictionary<string, float> assi = new Dictionary<string, float>(), assiPrima = new Dictionary<string, float>();
		static string[] joystick = new string[0];
		static readonly List<Touch> tocchi = new List<Touch>();

		/// <summary>Set by the host; the engine sends OnMouse* to the collider under it.</summary>
		public static Vector3 mousePosition;

		internal static void Reimposta()
		{
			mousePosition = Vector3.zero;
			tasti.Clear(); tastiPrima.Clear(); pulsanti.Clear(); pulsantiPrima.Clear(); assi.Clear(); assiPrima.Clear(); tocchi.Clear();
			cInput.Reimposta();
			joystick = new string[0];
		}

		internal static void FineFrame()
		{
			tastiPrima.Clear(); tastiPrima.UnionWith(tasti);
			pulsantiPrima.Clear(); pulsantiPrima.UnionWith(pulsanti);
			assiPrima.Clear(); foreach (var kv in assi) assiPrima[kv.Key] = kv.Value;
		}

		// Host side.
		public static void ImpostaTasto(KeyCode tasto, bool premuto) { if (premuto) tasti.Add(tasto); else tasti.Remove(tasto); }
		public static void ImpostaPulsante(string nome, bool premuto) { if (premuto) pulsanti.Add(nome); else pulsanti.Remove(nome); }
		public static void ImpostaAsse(string nome, float valore) => assi[nome] = valore;
		public static void ImpostaJoystick(params string[] nomi) => joystick = nomi;
		public static void ImpostaTocchi(params Touch[] lista) { tocchi.Clear(); tocchi.AddRange(lista); }

		internal static IEnumerable<KeyCode> TastiPremutiOra() => tasti.Where(t => !tastiPrima.Contains(t));

		public static bool GetKey(KeyCode k) => tasti.Contains(k);
		public static bool GetKeyDown(KeyCode k) => tasti.Contains(k) && !tastiPrima.Contains(k);
		public static bool GetKeyUp(KeyCode k) => !tasti.Contains(k) && tastiPrima.Contains(k);
		public static bool GetButton(string n) => pulsanti.Contains(n);
		public static bool GetButtonDown(string n) => pulsanti.Contains(n) && !pulsantiPrima.Contains(n);
		public static bool GetButtonUp(string n) => !pulsanti.Contains(n) && pulsantiPrima.Contains(n);
		/// <summary>
		/// Returns the value the host set, unsmoothed; Unity's keyboard axes ease toward their
		/// target with gravity and sensitivity.
		/// </summary>
		public static float GetAxis(string n) => assi.TryGetValue(n, out var v) ? v : 0;
		internal static float AssePrima(string n) => assiPrima.TryGetValue(n, out var v) ? v : 0;
		public static string[] GetJoystickNames() => joystick;
		public static int touchCount => tocchi.Count;
		public static Touch GetTouch(int i) => tocchi[i];
	}

	// The keys the scripts, their bindings and the host use.
	public enum KeyCode
	{
		None, Escape, A, D, K, P, Q, S, W, Keypad0, Keypad5, Keypad6, UpArrow, DownArrow, RightArrow, LeftArrow,
		Mouse0, Mouse1, Mouse3, Joystick1Button2, Joystick1Button3, Joystick1Button7, Joystick1Button9,
		Joystick2Button0, Joystick2Button2, Joystick2Button9,
	}
}
