// Small working replacement for the cInput key-binding library (not its code): actions bound to key
// names, axes made of two actions, rebinding by scanning for the next key press. Written from the
// scripts' calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class cInput
{
	static readonly Dictionary<string, string> tasti = new Dictionary<string, string>();
	static readonly Dictionary<string, string> primi = new Dictionary<string, string>();
	static readonly Dictionary<string, Asse> assi = new Dictionary<string, Asse>();
	static string inScansione;
	static Scanner scanner;

	class Asse
	{
		public string negativo, positivo;
		public float sensibilita, gravita, zonaMorta, valore;
		public int frame = -1;
	}

	// Runs after every Update, so that a key pressed while scanning is seen as scanning that frame.
	class Scanner : MonoBehaviour
	{
		void LateUpdate()
		{
			if (inScansione == null) return;
			var tasto = Input.TastiPremutiOra().FirstOrDefault();
			if (tasto == KeyCode.None) return;
			tasti[inScansione] = tasto.ToString();
			inScansione = null;
		}
	}

	internal static void Reimposta() { tasti.Clear(); primi.Clear(); assi.Clear(); inScansione = null; scanner = null; }

	public static bool scanning => inScansione != null;

	public static void SetKey(string azione, string tasto)
	{
		tasti[azione] = tasto;
		if (!primi.ContainsKey(azione)) primi[azione] = tasto;
	}

	public static void SetAxis(string nome, string negativo, string positivo, float sensibilita, float gravita, float zonaMorta) =>
		assi[nome] = new Asse { negativo = negativo, positivo = positivo, sensibilita = sensibilita, gravita = gravita, zonaMorta = zonaMorta };

	/// <summary>Restores the first binding set for each action.</summary>
	public static void ResetInputs()
	{
		foreach (var kv in primi) tasti[kv.Key] = kv.Value;
		inScansione = null;
	}

	/// <summary>The next key pressed becomes this action's binding.</summary>
	public static void ChangeKey(string azione)
	{
		if (!scanner)
		{
			var go = new GameObject("cInput");
			UnityEngine.Object.DontDestroyOnLoad(go);
			scanner = go.AddComponent<Scanner>();
		}
		inScansione = azione;
	}

	public static string GetText(string azione) => tasti.TryGetValue(azione, out var t) ? t : "";

	// "Joy1 Axis 2-" is the negative half of the host axis "Joy1 Axis 2"; other names are key codes.
	static float Valore(string tasto, bool prima)
	{
		if (tasto.Contains(" Axis "))
		{
			float v = prima ? Input.AssePrima(tasto.Substring(0, tasto.Length - 1)) : Input.GetAxis(tasto.Substring(0, tasto.Length - 1));
			return Math.Max(0, tasto.EndsWith("-") ? -v : v);
		}
		if (!Enum.TryParse(tasto, out KeyCode k)) return 0;
		bool giu = Input.GetKey(k);
		if (prima) giu = giu ? !Input.GetKeyDown(k) : Input.GetKeyUp(k);
		return giu ? 1 : 0;
	}

	static float Azione(string azione, bool prima) => tasti.TryGetValue(azione, out var t) ? Valore(t, prima) : 0;

	public static bool GetKey(string azione) => Azione(azione, false) > 0;
	public static bool GetKeyDown(string azione) => Azione(azione, false) > 0 && !(Azione(azione, true) > 0);
	public static bool GetKeyUp(string azione) => !(Azione(azione, false) > 0) && Azione(azione, true) > 0;
	public static bool GetButton(string azione) => GetKey(azione);
	public static bool GetButtonDown(string azione) => GetKeyDown(azione);
	public static bool GetButtonUp(string azione) => GetKeyUp(azione);

	/// <summary>Moves toward the pressed direction by sensitivity a second and back to 0 by gravity.</summary>
	public static float GetAxis(string nome)
	{
		if (!assi.TryGetValue(nome, out var a)) return 0;
		if (a.frame == Time.frameCount) return a.valore;
		a.frame = Time.frameCount;
		float meta = Azione(a.positivo, false) - Azione(a.negativo, false);
		if (Math.Abs(meta) < a.zonaMorta) meta = 0;
		float dt = Time.unscaledDeltaTime;
		if (meta != 0 && Math.Sign(meta) != Math.Sign(a.valore)) a.valore = 0;
		float passo = (meta == 0 ? a.gravita : a.sensibilita) * dt;
		a.valore += Mathf.Clamp(meta - a.valore, -passo, passo);
		return a.valore;
	}
}
