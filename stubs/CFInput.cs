// Small working replacement for the touch-controls library used on Android (not its code): CFInput
// reads the host's input; TouchController keeps its zones and sticks with their enabled and shown state.
using System.Collections.Generic;
using UnityEngine;

public static class CFInput
{
	public static float GetAxis(string nome) => Input.GetAxis(nome);
	public static bool GetButton(string nome) => Input.GetButton(nome);
	public static bool GetButtonDown(string nome) => Input.GetButtonDown(nome);
	public static bool GetButtonUp(string nome) => Input.GetButtonUp(nome);
}

public class TouchZone
{
	public bool abilitato = true, visibile = true;
	public void Enable() => abilitato = true;
	public void Disable() => abilitato = false;
	public void Show() => visibile = true;
	public void Hide() => visibile = false;
}

public class TouchStick : TouchZone { }

public class TouchController : MonoBehaviour
{
	readonly Dictionary<string, TouchZone> zone = new Dictionary<string, TouchZone>();
	readonly Dictionary<string, TouchStick> stick = new Dictionary<string, TouchStick>();

	public TouchZone GetZone(string nome) => zone.TryGetValue(nome, out var z) ? z : zone[nome] = new TouchZone();
	public TouchStick GetStick(string nome) => stick.TryGetValue(nome, out var s) ? s : stick[nome] = new TouchStick();
}
