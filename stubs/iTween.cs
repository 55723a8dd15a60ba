// Small working replacement for the iTween tweening library (not its code): MoveTo, ScaleTo, RotateTo and
// ValueTo move a value linearly over the time and land on the end value. Written from the scripts' calls.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Tipo { Move, Scale, Rotate, Value }

	Tipo tipo;
	Vector3 da, a;
	float valoreDa, valoreA, durata, trascorso;
	bool locale, senzaScala;
	string onupdate;
	GameObject bersaglioUpdate;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static float F(Hashtable h, string k, float predefinito) => h.ContainsKey(k) ? Convert.ToSingle(h[k]) : predefinito;
	static bool B(Hashtable h, string k) => h.ContainsKey(k) && Convert.ToBoolean(h[k]);

	// A new move, scale or rotation replaces the one of that kind running on the object; value tweens
	// each drive their own method, so they run side by side.
	static iTween Nuovo(GameObject go, Tipo tipo, Hashtable h)
	{
		foreach (var vecchio in go.GetComponents<iTween>().Where(t => t.tipo == tipo && tipo != Tipo.Value)) Destroy(vecchio);
		var t = go.AddComponent<iTween>();
		t.tipo = tipo;
		t.durata = F(h, "time", 1);
		t.senzaScala = B(h, "ignoreTimeScale");
		t.locale = B(h, "islocal");
		return t;
	}

	static Vector3 Fine(Hashtable h, Vector3 attuale)
	{
		var v = h.ContainsKey("position") ? (Vector3)h["position"] : attuale;
		return new Vector3(F(h, "x", v.x), F(h, "y", v.y), F(h, "z", v.z));
	}

	public static void MoveTo(GameObject go, Vector3 posizione, float tempo) => MoveTo(go, Hash("position", posizione, "time", tempo));
	public static void MoveTo(GameObject go, Hashtable h)
	{
		var t = Nuovo(go, Tipo.Move, h);
		t.da = t.locale ? go.transform.localPosition : go.transform.position;
		t.a = Fine(h, t.da);
	}

	public static void ScaleTo(GameObject go, Vector3 scala, float tempo) => ScaleTo(go, Hash("scale", scala, "time", tempo));
	public static void ScaleTo(GameObject go, Hashtable h)
	{
		var t = Nuovo(go, Tipo.Scale, h);
		t.da = go.transform.localScale;
		var s = h.ContainsKey("scale") ? (Vector3)h["scale"] : t.da;
		t.a = new Vector3(F(h, "x", s.x), F(h, "y", s.y), F(h, "z", s.z));
	}

	public static void RotateTo(GameObject go, Vector3 angoli, float tempo)
	{
		var t = Nuovo(go, Tipo.Rotate, Hash("time", tempo));
		t.da = go.transform.eulerAngles;
		t.a = angoli;
	}

	public static void ValueTo(GameObject go, Hashtable h)
	{
		var t = Nuovo(go, Tipo.Value, h);
		t.valoreDa = F(h, "from", 0);
		t.valoreA = F(h, "to", 0);
		t.onupdate = h["onupdate"] as string;
		t.bersaglioUpdate = h["onupdatetarget"] as GameObject ?? go;
	}

	void Update()
	{
		trascorso += senzaScala ? Time.unscaledDeltaTime : Time.deltaTime;
		float k = durata <= 0 ? 1 : Mathf.Clamp01(trascorso / durata);
		var v = Vector3.Lerp(da, a, k);
		switch (tipo)
		{
			case Tipo.Move: if (locale) transform.localPosition = v; else transform.position = v; break;
			case Tipo.Scale: transform.localScale = v; break;
			case Tipo.Rotate: transform.eulerAngles = v; break;
			case Tipo.Value:
				if (!string.IsNullOrEmpty(onupdate) && bersaglioUpdate) bersaglioUpdate.SendMessage(onupdate, Mathf.Lerp(valoreDa, valoreA, k));
				break;
		}
		if (k >= 1) Destroy(this);
	}
}
