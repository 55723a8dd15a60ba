// The arenas of "Prova"'s worlds (named as Controller's tooltip names them), and the effects the menus
// show, each with the objects, tags and fields its script uses.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Livelli
{
	static AudioSource Audio(GameObject g) => g.AddComponent<AudioSource>();

	/// <summary>Fills the worlds: 0 sky, 1 Volante, 2 West, 3 Torre, 4 Mecha, 5 Isola, 6 Soggiorno, 7 Dojo, 8 Tavolo.</summary>
	static void CostruisciArene(ControllerLivello l, GameObject puntatore)
	{
		var mondi = l.mondo;
		var cielo = Oggetto("Cielo", mondi[0], attivo: false);
		Oggetto("CieloScript", mondi[0]).AddComponent<ScriptPerIlCielo>().cielo = cielo;

		// Volante: the teleport, the wind, a propeller, the hovercraft.
		var sportello = In("SportelloUscita", new Vector3(6, 1, 6), mondi[1]);
		sportello.transform.eulerAngles = new Vector3(270, 0, 0);
		var tele = Scatola("Teletrasporto", new Vector3(-6, 0.5f, 6), Vector3.one, true, genitore: mondi[1]);
		Con<Teletrasporto>(tele, t => { t.uscita = In("Uscita", new Vector3(6, 0.5f, 6), mondi[1]).transform; t.potenza = new Vector3(0, 5, -5); t.sportelloUscita = sportello; });
		Scatola("Vento", new Vector3(-6, 0.5f, -6), new Vector3(3, 3, 3), true, genitore: mondi[1]).AddComponent<WindZoneMia>();
		Con<Rotazione>(In("Elica", new Vector3(0, 6, 9), mondi[1]), r => r.z = 180);
		foreach (var numero in new[] { 1, 2 })
		{
			var hover = In(numero == 1 ? "Hovercraft" : "Hovercraft2", new Vector3(numero == 1 ? 0 : 4, 0.5f, -8), mondi[1]);
			Con<BoxCollider>(hover, c => c.size = new Vector3(1, 1, 1));
			Con<Rigidbody>(hover, r => r.useGravity = false);
			Con<Player>(hover, p =>
			{
				p.numPlayer = numero; p.boost = 300; p.ricaricaBoost = 2; p.velocita = 20; p.velMax = 4; p.frizione = 0.9f;
				p.direzioneObj = Oggetto("Direzione", hover); p.mesh = Oggetto("Scafo", hover); p.bigMesh = Oggetto("Guscio", hover);
				p.dampingDirezione = 5; p.dampingAria = 1;
			});
		}

		// West: the mine cart rides from the start, tips down at "Gira", starts over at "FinePercorso".
		var binario = Oggetto("Binario", mondi[2]);
		binario.transform.eulerAngles = new Vector3(90, 0, 0);
		var inizio = In("InizioCarrello", new Vector3(8, 3, -8), mondi[2]);
		var carrello = Scatola("Carrello", inizio.transform.position, Vector3.one, true, "PericoloCPU", binario);
		carrello.transform.localEulerAngles = new Vector3(270, 0, 0);
		Con<Rigidbody>(carrello, r => r.useGravity = false);
		Con<MineKart>(carrello, m => { m.velocita = 4; m.inizio = inizio; m.potenza = 10; });
		Scatola("Gira", new Vector3(8, 3, 0), new Vector3(2, 2, 0.2f), true, "Gira", mondi[2]);
		Scatola("FinePercorso", new Vector3(8, -4, 2), new Vector3(2, 0.2f, 6), true, "FinePercorso", mondi[2]);

		// Torre: the catapult drops a boulder from a random spot.
		var catapulta = In("Catapulta", new Vector3(0, 8, 0), mondi[3]);
		Con<Rigidbody>(catapulta, r => r.isKinematic = true);
		Audio(catapulta);
		var masso = Oggetto("Masso", catapulta, "PericoloCPUcentrale", attivo: false);
		Con<SphereCollider>(masso, c => { c.radius = 0.5f; c.isTrigger = true; });
		Con<Catapulta>(catapulta, c =>
		{
			c.masso = masso; c.esplosione = Effetto("EsplosioneMasso", mondi[3]); c.attivo = true; c.velMasso = 8; c.tempo = 4;
			c.posti = Posti("Posto", new Vector3(-4, 0, -4), new Vector3(4, 0, 4), new Vector3(-4, 0, 4));
			c.suoni = Suoni("catapulta", 2);
		});

		// Mecha: a player closes the arena for the length of its "Azione" clip.
		var mecha = Scatola("ArenaMecha", new Vector3(0, 0.5f, 0), new Vector3(2, 2, 2), true, genitore: mondi[4]);
		Audio(mecha);
		mecha.AddComponent<Animation>().AddClip(new AnimationClip("Azione", 3), "Azione");
		Con<ArenaMecha>(mecha, a =>
		{
			a.pointer = puntatore; a.pulsanteVerde = Oggetto("PulsanteVerde", mondi[4]); a.suoni = Suoni("mecha", 2);
			a.salvavita = Scatola("SalvaVita", Vector3.zero, new Vector3(20, 2, 20), true, "SalvaVita", mondi[4]);
			a.bordo = Oggetto("Bordo", mondi[4]);
		});

		// Isola: the raft, the safe spot a drowning CPU swims for, rides the sea, which rises and falls;
		// splashes where things enter the water.
		var contenitore = In("MareContainer", new Vector3(0, -2, 0), mondi[5]);
		Con<MuoviSmooth>(contenitore);
		var mare = Scatola("Mare", new Vector3(0, -2, 0), new Vector3(40, 1, 40), true, "MareDanni", contenitore);
		mare.layer = StratoZone;
		mare.AddComponent<Renderer>();
		Con<UvScroll>(mare, u => u.scrollSpeedX = 0.1f);
		// The raft's deck stands clear of the water it rides, so a player on it stays dry.
		var zattera = In("Zattera", new Vector3(0, -1.5f, 5), mondi[5]);
		Con<BoxCollider>(zattera, c => { c.size = new Vector3(4, 1, 4); c.center = new Vector3(0, 0.25f, 0); });
		Audio(zattera).clip = new AudioClip("allarme", 2);
		Scatola("WaypointSicuro", new Vector3(0, -0.5f, 5), new Vector3(1, 2, 1), true, "WaypointSicuro", zattera).layer = StratoZone;
		Con<Zattera>(zattera, z => { z.mare = mare; z.mareContainer = contenitore; z.costa = Oggetto("Costa", mondi[5]); z.tempo1 = 12; z.tempo2 = 8; });
		var schizzo = In("Schizzo", new Vector3(0, -100, 0), mondi[5]);
		schizzo.AddComponent<ParticleSystem>();
		Con<Acqua>(Scatola("Acqua", new Vector3(-8, 0, 0), new Vector3(3, 1, 3), true, "Acqua", mondi[5]), a => a.splash = schizzo);

		// Soggiorno: a swinging lamp.
		Con<Pendolo>(In("Lampadario", new Vector3(0, 6, 0), mondi[6]), p => p.speed = new Vector3(1, 0, 2));

		// Dojo: the shuriken crosses the arena from one of four spots until it breaks on a wall.
		// It moves by script, so a kinematic Rigidbody lets it meet triggers; a wider zone warns the CPU.
		var shuriken = Scatola("Shuriken", Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), false, "Shuriken", mondi[7], attivo: false);
		Con<Rigidbody>(shuriken, r => r.isKinematic = true);
		Scatola("PericoloShuriken", Vector3.zero, new Vector3(2, 1, 2), true, "PericoloCPUpiccolo", shuriken).layer = StratoZone;
		var mini = Con<MiniShuriken>(shuriken, m => m.velocita = 6);
		l.shuriken = Con<Shuriken>(Oggetto("LanciaShuriken", mondi[7]), s =>
		{
			s.shuriken = shuriken; s.miniShuriken = mini; s.delay = 2;
			s.posIniziali = Posti("Partenza", new Vector3(8, 0.5f, 8), new Vector3(4, 0.5f, 8), new Vector3(-8, 0.5f, 8), new Vector3(-4, 0.5f, 8));
		}).gameObject;
		Scatola("SpaccaShuriken", new Vector3(0, 0.5f, -10), new Vector3(40, 3, 1), true, "SpaccaShuriken", mondi[7]).layer = StratoZone;

		// Tavolo: the crate rises out of the table on Fire1.
		var cassa = Oggetto("Cassa", mondi[8]);
		Con<Cassa>(cassa, c => { c.cassaMesh = Oggetto("CassaMesh", cassa, attivo: false); c.ombra = Oggetto("OmbraCassa", cassa, attivo: false); c.esplosioneNascita = Effetto("Nascita", cassa); });
	}

	/// <summary>The menu's decorations: pulses, spins, blinks, the fader, the platform filters, the FPS counter.</summary>
	static void CostruisciEffettiMenu()
	{
		Con<Ingrandisci>(Oggetto("Logo"), i => { i.x = i.y = i.z = 0.2f; i.velocita = 90; });
		Con<RotazioneOscilla>(Oggetto("Bandiera"), r => { r.angolo = new Vector3(0, 20, 0); r.velocita = 90; });
		Con<IngrandisciText>(Testo("Sottotitolo").gameObject, i => { i.x = i.y = 0.1f; i.velocita = 90; });
		var riquadro = Oggetto("Riquadro");
		riquadro.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 50);
		Con<IngrandisciUI>(riquadro, i => { i.x = 20; i.y = 10; i.velocita = 90; });
		Con<Rotazione>(Oggetto("Stella"), r => r.y = 90);
		Con<Shake>(Oggetto("Nuvola"), s => s.speed = 2);
		var freccia = Oggetto("Freccia");
		freccia.AddComponent<Renderer>();
		Con<AttivaDisattiva>(freccia, a => { a.tempo = 0.5f; a.delay = 1; });
		var fader = Oggetto("Fader");
		fader.AddComponent<GUITexture>().color = Color.black;
		fader.AddComponent<ScreenFader>();
		var fps = Oggetto("FPS");
		fps.AddComponent<GUIText>();
		fps.AddComponent<FPS>();
		Oggetto("SoloAndroid").AddComponent<SoloAndroid>();
		Oggetto("SoloPC").AddComponent<SoloPC>();
		Oggetto("SoloJoystick").AddComponent<SoloJoystick>();
	}
}
