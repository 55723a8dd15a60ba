// The host's part: each level the scripts load, in its plainest working form (the objects, names, tags
// and fields a scene would give the game's own components). The tests build the same levels.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Livelli
{
	public const string Boot = "Boot";

	/// <summary>Registers every level; the boot level is index 0.</summary>
	public static void Registra()
	{
		Engine.RegistraLivello(Boot, CostruisciBoot);
		Engine.RegistraLivello("MenuHome", CostruisciMenuHome);
		Engine.RegistraLivello("MenuPlay", CostruisciMenuPlay);
		Engine.RegistraLivello("MenuTournament", CostruisciMenuTournament);
		Engine.RegistraLivello("MenuFreePlay", CostruisciMenuFreePlay);
		Engine.RegistraLivello("Prova", CostruisciProva);
	}

	// Helpers that stand for a scene file's objects.
	public static GameObject Oggetto(string nome, GameObject genitore = null, string tag = null, bool attivo = true)
	{
		var g = new GameObject(nome);
		if (tag != null) g.tag = tag;
		if (genitore != null)
		{
			g.transform.parent = genitore.transform;
			g.transform.localPosition = Vector3.zero;
			g.transform.localRotation = Quaternion.identity;
			g.transform.localScale = Vector3.one;
		}
		if (!attivo) g.SetActive(false);
		return g;
	}

	public static Text Testo(string nome, GameObject genitore = null, string testo = "")
	{
		var t = Oggetto(nome, genitore).AddComponent<Text>();
		t.text = testo;
		return t;
	}

	public static AudioClip[] Suoni(string nome, int quanti) =>
		Enumerable.Range(0, quanti).Select(i => new AudioClip(nome + i, 0.5f)).ToArray();

	public static AudioSource Musica(GameObject genitore)
	{
		var m = Oggetto("Musica", genitore).AddComponent<AudioSource>();
		m.loop = true;
		return m;
	}

	// Boot: the Controller, kept across levels, with what its scene gives it.
	static void CostruisciBoot()
	{
		var g = Oggetto("Controller", tag: "Controller");
		g.AddComponent<AudioSource>();
		var c = g.AddComponent<Controller>();
		c.numMondi = 9;
		c.numPersonaggi = 8;
		c.numCappelli = 20;
		c.suoni = Suoni("pulsante", 2);
		c.musica = Musica(g);
		c.lunghezzaVerde = new float[3];
		c.lunghezzaBlu = new float[3];
	}

	// MenuHome: the buttons to the other menus.
	static void CostruisciMenuHome()
	{
		foreach (var livello in new[] { "MenuPlay", "MenuTournament", "MenuFreePlay" })
			Pulsante("Pulsante" + livello);
		Pulsante("PulsanteEsci");
		Telecamera();
		var pulsante3D = Oggetto("Pulsante3D");
		pulsante3D.AddComponent<BoxCollider>();
		pulsante3D.AddComponent<Renderer>();
		var p = pulsante3D.AddComponent<PulsanteNONGui>();
		p.pulsanteGrafico = true;
		p.materialHover = new Material("Hover");
		p.livello = "MenuPlay";
		CostruisciEffettiMenu();
	}

	/// <summary>The main camera, orthographic, looking along +z from z -10.</summary>
	public static Camera Telecamera()
	{
		var g = Oggetto("Main Camera", tag: "MainCamera");
		g.transform.position = new Vector3(0, 0, -10);
		return g.AddComponent<Camera>();
	}

	public static PulsanteUI Pulsante(string nome, GameObject genitore = null)
	{
		var g = Oggetto(nome, genitore);
		g.AddComponent<Button>();
		g.AddComponent<AudioSource>();
		var p = g.AddComponent<PulsanteUI>();
		p.suoni = Suoni(nome, 2);
		return p;
	}
}
