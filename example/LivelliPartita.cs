// The match level "Prova" in its plainest working form: the level controller, two players with their
// shots, specials, claws and balloons, the floor, the waypoints, the bonuses, the worlds, the tutorial
// props, the countdown, the pause and end menus, and the cameras.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Livelli
{
	/// <summary>
	/// Layers 10 and 11 carry player 1's and player 2's attacks, and 12 carries triggers and zones.
	/// CostruisciProva turns off collisions between every pair of these three.
	/// </summary>
	public const int StratoColpi1 = 10, StratoColpi2 = 11, StratoZone = 12;
	/// <summary>
	/// Nine bonus tags. CostruisciProva builds `listaBonus` in this order, so entry i is tagged
	/// TagBonus[i].
	/// </summary>
	public static readonly string[] TagBonus = { "Croce", "Cuore", "Flash", "ArmaScudo", "ArmaGhiaccio", "ArmaMitraglia", "ArmaLaser", "ArmaMina", "ArmaBomba" };

	/// <summary>
	/// Adds T and runs the optional setter on the new component before returning it, so fields are
	/// filled right after it is added.
	/// </summary>
	static T Con<T>(GameObject g, System.Action<T> imposta = null) where T : Component
	{
		var c = g.AddComponent<T>();
		imposta?.Invoke(c);
		return c;
	}

	/// <summary>
	/// Oggetto first zeroes the local position under the parent. This then sets the world position,
	/// so posizione is absolute even for a child.
	/// </summary>
	static GameObject In(string nome, Vector3 posizione, GameObject genitore = null, string tag = null, bool attivo = true)
	{
		var g = Oggetto(nome, genitore, tag, attivo);
		g.transform.position = posizione;
		return g;
	}

	/// <summary>
	/// A box collider sized misura, used as a trigger or as a solid according to trigger.
	/// </summary>
	static GameObject Scatola(string nome, Vector3 posizione, Vector3 misura, bool trigger, string tag = null, GameObject genitore = null, bool attivo = true)
	{
		var g = In(nome, posizione, genitore, tag, attivo);
		Con<BoxCollider>(g, c => { c.size = misura; c.isTrigger = trigger; });
		return g;
	}

	/// <summary>
	/// A particle system on an object that starts inactive.
	/// </summary>
	static GameObject Effetto(string nome, GameObject genitore = null)
	{
		var g = Oggetto(nome, genitore, attivo: false);
		g.AddComponent<ParticleSystem>();
		return g;
	}

	/// <summary>
	/// Makes one unparented object per position, named nome plus its index. Posti("Posto", a, b, c)
	/// gives Posto0, Posto1 and Posto2.
	/// </summary>
	static Transform[] Posti(string nome, params Vector3[] posizioni) =>
		posizioni.Select((p, i) => In(nome + i, p).transform).ToArray();

	// A shot of the player's pool: homes, pushes, splashes, lives a second.
	static GameObject Colpo(string nome, string tag, int strato, int owner, float velocita)
	{
		// Each shot starts inactive. Its layer is the owner's shot layer, so it ignores the other
		// shot layers and the zone layer.
		var g = Oggetto(nome, tag: tag, attivo: false);
		g.layer = strato;
		Con<SphereCollider>(g, c => { c.radius = 0.15f; c.isTrigger = true; });
		Con<Rigidbody>(g, r => r.isKinematic = true);
		g.AddComponent<TrailRenderer>();
		Con<Munizioni1>(g, m =>
		{
			// These values are shared by the basic shot and the machine gun. Only velocita
			// differs, 10 against 12.
			m.owner = owner; m.velocita = velocita; m.tempoVita = 1;
			m.distanzaTreshold = 4; m.angleTreshold = 60; m.damping = 5;
			m.splashMunizione = Effetto("Splash" + nome);
		});
		return g;
	}

	static Giocatore Giocatore(string nome, int numero, Vector3 posizione, ControllerLivello livello, GameObject centro)
	{
		// Owner is zero-based: player 1 is 0 and player 2 is 1. The side string picks names and
		// tags, and the layer is 10 or 11.
		int owner = numero - 1;
		string lato = numero == 1 ? "1" : "2";
		int strato = numero == 1 ? StratoColpi1 : StratoColpi2;
		var g = In(nome, posizione, tag: "Player" + lato);
		Con<SphereCollider>(g, c => c.radius = 0.5f);
		Con<Rigidbody>(g, r => r.useGravity = false);
		g.AddComponent<AudioSource>();
		var p = g.AddComponent<Giocatore>();
		// Player 2 is the CPU; only free play hands it a second human player (Controller.PassaParametri).
		p.giocatore = numero == 1 ? 1 : 0;
		p.controllerLivello = livello;
		p.centro = centro;
		p.vita = 100;
		p.velocita = 40; p.velMax = 5; p.schivata = 8; p.salto = 10; p.potenzaSpinta = 300;
		p.gravita = -30; p.varRallentato = 0.5f; p.varRallentatoSpecial = 0.3f;
		p.timerArma = 0.25f; p.timerArmaPotenziata = 0.15f; p.velocitaFlash = 60; p.velocitaFlashMax = 8;
		p.velocitaFrozenOrb = 8; p.velocitaLaser = 8; p.sogliaSalto = 1; p.dampingDirezione = 10; p.dampingAria = 0.5f;
		// Players start with noInput set.
		p.noInput = true;
		p.mascheraRaggio = 1;
		// Reads livello.comandiTouch, so the level's touch controller must exist before this runs.
		// CostruisciProva creates it before building the players.
		p.comandiTouch = livello.comandiTouch;
		p.comandiTouchObj = livello.comandiTouch.gameObject;

		p.mesh = Oggetto("Mesh", g);
		var animazione = p.mesh.AddComponent<Animation>();
		// Seven looping clips of length 1. The dodge and the push taken are one-shot, of 0.8 and
		// 0.3.
		foreach (var clip in new[] { "Idle", "Corsa", "SparaCorsa", "Spara", "Spinta", "Fall", "Vittoria" })
			animazione.AddClip(new AnimationClip(clip, 1, WrapMode.Loop), clip);
		animazione.AddClip(new AnimationClip("Schivata", 0.8f), "Schivata");
		animazione.AddClip(new AnimationClip("Spinto", 0.3f), "Spinto");
		p.meshVera = Oggetto("MeshVera", p.mesh);
		p.meshVera.AddComponent<SkinnedMeshRenderer>();
		p.meshLista = Enumerable.Range(0, 8).Select(i => new Mesh("Personaggio" + i)).ToArray();
		p.meshListaLowPoly = Enumerable.Range(0, 8).Select(i => new Mesh("PersonaggioLow" + i)).ToArray();
		p.cappelli = Enumerable.Range(0, 20).Select(i => Oggetto("Cappello" + i, p.mesh, attivo: false)).ToArray();
		p.lanciatore = Oggetto("Lanciatore", p.mesh);
		// The launcher sits 0.8 ahead of the mesh on its local z axis.
		p.lanciatore.transform.localPosition = new Vector3(0, 0, 0.8f);
		p.direzioneObj = Oggetto("Direzione", g);
		Oggetto("Etichetta", p.mesh).AddComponent<FissaRotazione>();
		p.ombra = Oggetto("Ombra", g);
		p.ombraProiettore = Oggetto("OmbraProiettore", g);
		p.ghiaccio = Oggetto("Ghiaccio", g, attivo: false);
		p.sferaEnergetica = Oggetto("Scudo", g, attivo: false);
		p.flashParticle = Effetto("Flash", g).GetComponent<ParticleSystem>();
		// Effetto makes every effect inactive, and only the flash is switched back on here.
		p.flashParticle.gameObject.SetActive(true);
		p.bolle = Effetto("Bolle", g);
		// The first splash has no parent, unlike the two under the player.
		p.spruzzi = new[] { Effetto("Spruzzo", null), Effetto("Spruzzo1", g), Effetto("Spruzzo2", g) };
		p.particleSpinta = Effetto("Spinta" + lato);
		p.particleLaser = Effetto("ParticleLaser" + lato);
		p.altoparlante1 = Oggetto("Voce1", g);
		p.altoparlante1.AddComponent<AudioSource>();
		p.altoparlante2 = Oggetto("Voce2", g);
		p.altoparlante2.AddComponent<AudioSource>();
		p.altoparlanteCamminata = Oggetto("Passi", g).AddComponent<AudioSource>();
		p.suoni = Suoni("giocatore", 18);
		p.balloon = Oggetto("Balloon", g, attivo: false);
		p.balloonScritta = Oggetto("Scritta", p.balloon).AddComponent<TextMesh>();

		// The claw waits inactive at height 20 above the player's start x and z. PinzaPos hangs
		// one unit below it.
		p.pinza = In("Pinza" + lato, new Vector3(posizione.x, 20, posizione.z), attivo: false);
		p.pinza.AddComponent<Animation>().AddClip(new AnimationClip("Apri", 0.5f), "Apri");
		p.pinzaPos = Oggetto("PinzaPos", p.pinza);
		p.pinzaPos.transform.localPosition = new Vector3(0, -1, 0);

		var gui = Oggetto("GuiGiocatore" + lato);
		p.cuori = Enumerable.Range(0, 4).Select(i => Immagine("Cuore" + i, gui)).ToArray();
		p.iconaGhiaccio = Immagine("IconaGhiaccio", gui);
		p.iconaMitraglia = Immagine("IconaMitraglia", gui);
		p.iconaLaser = Immagine("IconaLaser", gui);
		p.iconaMina = Immagine("IconaMina", gui);
		p.iconaBomba = Immagine("IconaBomba", gui);
		// All five weapon icons start hidden.
		foreach (var icona in new[] { p.iconaGhiaccio, p.iconaMitraglia, p.iconaLaser, p.iconaMina, p.iconaBomba }) icona.gameObject.SetActive(false);
		p.scrittaVite = Testo("Vite" + lato, gui);
		p.scrittinaVite = Testo("Vitine" + lato, gui);

		string colpo = "Munizione" + lato;
		// Six basic shots and five machine-gun shots, all tagged Munizione plus the side plus
		// "_1". The frozen orb below uses "_2".
		p.munizioni1 = Enumerable.Range(0, 6).Select(i => Colpo("Colpo" + lato + "_" + i, colpo + "_1", strato, owner, 10)).ToArray();
		p.munizioniMitraglia = Enumerable.Range(0, 5).Select(i => Colpo("Mitraglia" + lato + "_" + i, colpo + "_1", strato, owner, 12)).ToArray();

		// The frozen orb is a trigger sphere with Disattiva set to 3.
		p.frozenOrbObj = Oggetto("SferaGhiaccio" + lato, tag: colpo + "_2", attivo: false);
		p.frozenOrbObj.layer = strato;
		Con<SphereCollider>(p.frozenOrbObj, c => { c.radius = 0.3f; c.isTrigger = true; });
		Con<Disattiva>(p.frozenOrbObj, d => d.tempo = 3);

		// The laser has no tag. It is a non-trigger box with a Rigidbody that has gravity off.
		p.laserObj = Oggetto("Laser" + lato, attivo: false);
		p.laserObj.layer = strato;
		Con<BoxCollider>(p.laserObj, c => c.size = new Vector3(0.2f, 0.2f, 0.6f));
		Con<Rigidbody>(p.laserObj, r => r.useGravity = false);
		Con<Laser>(p.laserObj, l =>
		{
			l.owner = owner; l.vita = 3; l.distanzaTreshold = 6; l.angleTreshold = 90; l.damping = 5;
			l.esplosioneLaser = Effetto("EsplosioneLaser" + lato);
		});

		// The mine lies where it is laid, on a layer that meets both players.
		p.minaObj = Oggetto("Mina" + lato, attivo: false);
		p.minaObj.layer = StratoZone;
		Con<SphereCollider>(p.minaObj, c => { c.radius = 0.6f; c.isTrigger = true; });
		Con<Rigidbody>(p.minaObj, r => r.isKinematic = true);
		p.minaObj.AddComponent<AudioSource>().clip = new AudioClip("esplosioneMina", 1);
		// The mine's two lights are driven by one AttivaDisattivaInsieme with a tempo of 0.3, and
		// the Mina holds that script.
		var luci = Con<AttivaDisattivaInsieme>(Oggetto("LuciMina" + lato, p.minaObj), a =>
		{
			a.tempo = 0.3f;
			a.oggetti = new[] { Oggetto("Luce0", a.gameObject), Oggetto("Luce1", a.gameObject) };
			foreach (var o in a.oggetti) o.AddComponent<Renderer>();
		});
		Con<Mina>(p.minaObj, m =>
		{
			m.owner = owner; m.potenza = 12; m.potenzaAlto = 1; m.oggettoMina = p.minaObj;
			m.esplosione = Effetto("EsplosioneMina" + lato); m.scriptAccensione = luci;
		});

		p.bombaObj = Oggetto("Bomba" + lato, attivo: false);
		p.bombaObj.layer = strato;
		Con<SphereCollider>(p.bombaObj, c => c.radius = 0.3f);
		// Of the player's attacks, the bomb's Rigidbody is the only one left at its defaults,
		// neither kinematic nor without gravity.
		p.bombaObj.AddComponent<Rigidbody>();
		var esplosione = Effetto("EsplosioneBomba" + lato);
		esplosione.AddComponent<AudioSource>().clip = new AudioClip("esplosioneBomba", 1);
		// The blast zone is a 3×3×3 trigger built inactive. Its Disattiva has a tempo of 0.1.
		var innesco = Scatola("TriggerEsplosione" + lato, Vector3.zero, new Vector3(3, 3, 3), true, attivo: false);
		Con<TriggerEsplosione>(innesco, t => { t.potenza = 12; t.potenzaAlto = 1; });
		Con<Disattiva>(innesco, d => d.tempo = 0.1f);
		Con<Bomba>(p.bombaObj, b =>
		{
			b.owner = owner; b.potenza = 12; b.potenzaAlto = 1; b.esplosione = esplosione;
			b.ombra = Oggetto("OmbraBomba" + lato, attivo: false); b.triggerEsplosione = innesco;
		});

		// The CPU target starts at the centre's position, tagged BersaglioCPU, on the zone layer.
		p.bersaglioCPU = Scatola("BersaglioCPU" + lato, centro.transform.position, new Vector3(0.5f, 2, 0.5f), true, "BersaglioCPU").transform;
		p.bersaglioCPU.gameObject.layer = StratoZone;
		return p;
	}

	static void CostruisciProva()
	{
		// Layer 8 is set to ignore player 1's shot layer, and layer 9 player 2's.
		Physics.IgnoreLayerCollision(8, StratoColpi1);
		Physics.IgnoreLayerCollision(9, StratoColpi2);
		// The nested loop covers all nine ordered pairs, each layer with itself included.
		foreach (var a in new[] { StratoColpi1, StratoColpi2, StratoZone })
			foreach (var b in new[] { StratoColpi1, StratoColpi2, StratoZone }) Physics.IgnoreLayerCollision(a, b);

		var g = Oggetto("111_ControllerLivello");
		g.AddComponent<AudioSource>();
		var l = g.AddComponent<ControllerLivello>();
		l.suoni = Suoni("livello", 5);
		l.musica = Musica(g);
		l.musiche = Suoni("musica", 9);
		// Created before the players, because Giocatore reads comandiTouch from the level.
		l.comandiTouch = Oggetto("ComandiTouch").AddComponent<TouchController>();

		// The solid floor is 20 by 20 with its top at y 0. Players start at y 0.5 with radius 0.5,
		// so they rest on it.
		Scatola("Pavimento", new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20), false, "Pavimento");
		// A wide trigger at y -10 below the ring, on the zone layer.
		Scatola("FondoMortale", new Vector3(0, -10, 0), new Vector3(200, 1, 200), true, "FondoMortale").layer = StratoZone;
		var centro = In("Centro", new Vector3(0, 0.5f, 0));
		// These tagged spots match the positions the two players are built at below.
		In("PosizioneIniziale1", new Vector3(-3, 0.5f, 0), tag: "PosizioneIniziale1");
		In("PosizioneIniziale2", new Vector3(3, 0.5f, 0), tag: "PosizioneIniziale2");
		foreach (var p in new[] { new Vector3(0, 0.5f, 4), new Vector3(0, 0.5f, -4) })
			In("WaypointBonus", p, tag: "WaypointBonus");
		// The ring's edge, which the CPU senses, and the point that pulls a jumping player back onto the ring.
		foreach (var (dove, misura) in new[] { (new Vector3(9, 0.5f, 0), new Vector3(2, 2, 20)), (new Vector3(-9, 0.5f, 0), new Vector3(2, 2, 20)),
			(new Vector3(0, 0.5f, 9), new Vector3(20, 2, 2)), (new Vector3(0, 0.5f, -9), new Vector3(20, 2, 2)) })
			Scatola("Bordo", dove, misura, true, "Bordo").layer = StratoZone;
		// A tall trigger along the +z edge, overlapping the Bordo there.
		Scatola("SalvaVitaPunto", new Vector3(0, 0.5f, 9), new Vector3(20, 6, 6), true, "SalvaVitaPunto").layer = StratoZone;

		l.mondo = Arene(Oggetto("Mondi"), 9);
		l.mondoTutorial = Oggetto("MondoTutorial", attivo: false);
		// Giocatore also creates the GuiGiocatore1 and GuiGiocatore2 objects. That is why the
		// GameObject.Find calls below come after this line.
		l.giocatori = new[] { Giocatore("Giocatore1", 1, new Vector3(-3, 0.5f, 0), l, centro), Giocatore("Giocatore2", 2, new Vector3(3, 0.5f, 0), l, centro) };

		l.esplosioneBonus = Effetto("EsplosioneBonus");
		// Each bonus is an inactive trigger tagged with its kind, and its DisattivaBonus points
		// back to the level.
		l.listaBonus = TagBonus.Select(tag =>
		{
			var b = Scatola("Bonus" + tag, Vector3.zero, Vector3.one, true, tag, attivo: false);
			b.layer = StratoZone;
			b.AddComponent<DisattivaBonus>().controllerLivello = l;
			return b;
		}).ToArray();

		var ui = Oggetto("Canvas");
		// The countdown objects are stored in the order 3, 2, 1, GO, all hidden.
		l.conta = new[] { "3", "2", "1", "GO" }.Select(n => Oggetto("Conta" + n, ui, attivo: false)).ToArray();
		l.layout = Immagine("LayoutPausa", ui);
		l.layout.gameObject.SetActive(false);
		l.pulsantiPausa = new[] { "Riprendi", "Ripeti", "Esci" }.Select(n => Oggetto("Pausa" + n, ui, attivo: false)).ToArray();
		// Finds the player GUIs that Giocatore made, by name.
		l.guiGiocatori = new[] { GameObject.Find("GuiGiocatore1"), GameObject.Find("GuiGiocatore2") };
		l.scrittaVinto = Testo("ScrittaVinto", ui);
		l.scrittaVinto.gameObject.SetActive(false);
		l.fuoco = Oggetto("FuocoVittoria", attivo: false);
		l.menuVittoria = Oggetto("MenuVittoria", ui, attivo: false);
		l.menuSconfitta = Oggetto("MenuSconfitta", ui, attivo: false);
		l.layoutVittoria = Immagine("LayoutVittoria", ui);
		l.layoutVittoria.gameObject.SetActive(false);
		l.scrittaExp = Testo("ScrittaExp", l.menuVittoria);
		l.scrittaBulloni = Testo("ScrittaBulloniPremio", l.menuVittoria);
		l.layoutFader = Immagine("Fader", ui);
		l.layoutFader.gameObject.SetActive(false);

		// The tutorial is built after the players and fills the level's tutorial fields.
		CostruisciTutorial(l);

		// The camera rides the pointer that follows the fight, turning with its x.
		var puntatore = Con<CameraPointer>(Oggetto("CameraPointer"), c =>
		{
			// The pointer gets an array of two empty slots for its players, not the players
			// themselves.
			c.controllerLivello = l; c.giocatori = new GameObject[2]; c.centro = centro;
			c.sizeIniziale = 5; c.sizeMax = 9; c.modificatore = 4;
		});
		var camera = Telecamera();
		// The camera is built with Telecamera's position and then attached under the pointer.
		camera.transform.parent = puntatore.transform;
		camera.gameObject.AddComponent<SmoothFollow>();
		Con<CameraY>(camera.gameObject, y => { y.centro = centro; y.moltiplicatore = 2; });
		// The backdrop at z 20 follows the pointer's transform.
		var sfondo = In("Sfondo", new Vector3(0, 0, 20));
		Con<CameraFollowMia>(sfondo, f => f.target = puntatore.transform);
		// The arenas come last because Mecha needs the camera pointer.
		CostruisciArene(l, puntatore.gameObject);
	}

	// The tutorial's five steps: the red cross to reach, the target to shoot, the shots to dodge, the
	// ledge to jump back from, the bomb to pick and throw.
	static void CostruisciTutorial(ControllerLivello l)
	{
		// Each tutorial step gets two spots. Step 3's first spot is moved to z -3.
		l.tutorial1Pos = Posti("Tutorial1Pos", new Vector3(-3, 0.5f, 0), new Vector3(3, 0.5f, 2));
		l.tutorial2Pos = Posti("Tutorial2Pos", new Vector3(-3, 0.5f, 0), new Vector3(3, 0.5f, 2));
		l.tutorial3Pos = Posti("Tutorial3Pos", new Vector3(-3, 0.5f, -3), new Vector3(3, 0.5f, 2));
		l.tutorial4Pos = Posti("Tutorial4Pos", new Vector3(-3, 0.5f, 0), new Vector3(3, 0.5f, 2));
		l.tutorial5Pos = Posti("Tutorial5Pos", new Vector3(-3, 0.5f, 0), new Vector3(3, 0.5f, 2));
		// Five inactive containers, one per step. Each step's objects are parented under its
		// container.
		l.tutorialOggetti = Enumerable.Range(0, 5).Select(i => Oggetto("Tutorial" + i, attivo: false)).ToArray();

		var croce = Scatola("CroceRossa", new Vector3(3, 0.5f, -3), Vector3.one, true, genitore: l.tutorialOggetti[0]);
		Con<TriggerTutorial>(croce, t => { t.controllerLivello = l; t.messaggio = "MoveTutorial"; });

		var bersaglio = Scatola("Bersaglio", new Vector3(3, 0.5f, 0), Vector3.one, true, "Attira", l.tutorialOggetti[1]);
		Con<TriggerTutorial1>(bersaglio, t => { t.controllerLivello = l; t.messaggio = "ShootTutorial"; });

		var schivate = Oggetto("Schivate", l.tutorialOggetti[2]);
		Con<TriggerTutorial2>(schivate, t => { t.controllerLivello = l; t.messaggio = "DodgeTutorial"; });
		var lancia = In("LanciaColpi", new Vector3(3, 0.5f, -3), l.tutorialOggetti[2]);
		var colpo = Scatola("ColpoTutorial", new Vector3(3, 0.5f, -3), new Vector3(0.3f, 0.3f, 0.3f), true, genitore: lancia);
		// A yaw of 270 degrees.
		colpo.transform.rotation = Quaternion.Euler(0, 270, 0);
		// MunizioneTutorial has velocita 3, and its posizioneRinascita is step 3's first spot.
		Con<MunizioneTutorial>(colpo, m => { m.velocita = 3; m.posizioneRinascita = l.tutorial3Pos[0]; });

		// A 40 by 40 trigger at y -5. Its TutorialSaver returns the player to step 4's first spot.
		var salvataggio = Scatola("Salvataggio", new Vector3(0, -5, 0), new Vector3(40, 1, 40), true, genitore: l.tutorialOggetti[3]);
		salvataggio.AddComponent<AudioSource>().clip = new AudioClip("puff", 1);
		Con<TutorialSaver>(salvataggio, t => { t.respawn = l.tutorial4Pos[0]; t.puff = Effetto("Puff"); });

		// The tutorial weapon carries the same ArmaBomba tag as the match bonus and sits on the
		// zone layer.
		var arma = Scatola("ArmaTutorial", new Vector3(0, 0.5f, 0), Vector3.one, true, "ArmaBomba", l.tutorialOggetti[4]);
		arma.layer = StratoZone;
	}
}
