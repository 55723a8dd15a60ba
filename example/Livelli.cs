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
		c.cappelliOwned = new bool[0];
		c.personaggiOwned = new bool[0];
	}

	// MenuHome: the buttons to the other menus (free play locked before the first round), 3D buttons
	// that load a level, quit and move the camera, and a puppet in a random look.
	static void CostruisciMenuHome()
	{
		foreach (var livello in new[] { "MenuPlay", "MenuTournament", "MenuFreePlay" })
			Pulsante("Pulsante" + livello);
		GameObject.Find("PulsanteMenuFreePlay").AddComponent<BloccaPulsanti>();
		Pulsante("PulsanteEsci");
		Telecamera();
		Pulsante3D("Pulsante3D", Vector3.zero).livello = "MenuPlay";
		Pulsante3D("Pulsante3DEsci", new Vector3(4, 0, 0)).quit = true;
		var sposta = Pulsante3D("Pulsante3DCamera", new Vector3(-4, 0, 0));
		sposta.cameraMovente = true;
		sposta.cameraMoventeGap = new Vector3(20, 0, -10);
		sposta.cameraMoventeTempo = 0.5f;
		Pupazzo("PupazzoCasuale", -2).casualeTutti = true;
		CostruisciEffettiMenu();
	}

	static PulsanteNONGui Pulsante3D(string nome, Vector3 posizione)
	{
		var g = Oggetto(nome);
		g.transform.position = posizione;
		g.AddComponent<BoxCollider>();
		g.AddComponent<Renderer>();
		var p = g.AddComponent<PulsanteNONGui>();
		p.pulsanteGrafico = true;
		p.materialHover = new Material("Hover");
		return p;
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
