// The menu levels in their plainest working form: the objects the Controller finds by name, the
// menus' own components with the fields a scene gives them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Livelli
{
	/// <summary>
	/// Builds `quante` inactive children named Arena0 to Arena(quante-1) under genitore and returns
	/// them in index order. A count of 9 gives Arena0 to Arena8. Both world selectors and the
	/// match's `l.mondo` are built this way.
	/// </summary>
	static GameObject[] Arene(GameObject genitore, int quante) =>
		Enumerable.Range(0, quante).Select(i => Oggetto("Arena" + i, genitore, attivo: false)).ToArray();

	/// <summary>
	/// Adds a UI Image to a new object parented under genitore, so it starts at the parent's
	/// origin.
	/// </summary>
	static Image Immagine(string nome, GameObject genitore) => Oggetto(nome, genitore).AddComponent<Image>();

	/// <summary>The character preview: mesh, 20 hats (0 is none), idle clips, rotation slider.</summary>
	public static Pupazzo Pupazzo(string nome, int giocatore, bool conBarre = false)
	{
		var g = Oggetto(nome);
		var animazione = g.AddComponent<Animation>();
		// Only Idle is given a looping wrap mode. Vittoria and Schivata get nothing beyond their
		// length.
		animazione.AddClip(new AnimationClip("Idle", 1, WrapMode.Loop), "Idle");
		animazione.AddClip(new AnimationClip("Vittoria", 1.5f), "Vittoria");
		animazione.AddClip(new AnimationClip("Schivata", 0.6f), "Schivata");
		var p = g.AddComponent<Pupazzo>();
		p.giocatore = giocatore;
		p.meshVera = Oggetto("Mesh", g);
		p.meshVera.AddComponent<SkinnedMeshRenderer>();
		// Eight body meshes and twenty hats, the same counts the boot level gives the Controller
		// in numPersonaggi and numCappelli. The hats all start inactive.
		p.meshLista = Enumerable.Range(0, 8).Select(i => new Mesh("Personaggio" + i)).ToArray();
		p.meshCappelli = Enumerable.Range(0, 20).Select(i => Oggetto("Cappello" + i, g, attivo: false)).ToArray();
		// The slider's object is made unparented, not under the puppet. Its range of -180 to 180
		// covers one full turn either way from zero.
		p.slider = Oggetto("Rotazione" + nome).AddComponent<Slider>();
		p.slider.minValue = -180;
		p.slider.maxValue = 180;
		// Without conBarre the puppet gets an empty array, not null, so its bars can be walked
		// without a check. With it, six Images Barra0 to Barra5 hang under the puppet.
		p.barre = conBarre ? Enumerable.Range(0, 6).Select(i => Immagine("Barra" + i, g)).ToArray() : new Image[0];
		return p;
	}

	static void CostruisciMenuPlay()
	{
		Testo("ScrittaBulloni");
		Oggetto("SliderExp").AddComponent<Slider>();
		Testo("RankNum");
		Testo("EXPnecessaria");
		Oggetto("LayoutMenuPlay");
		var fuoco = Oggetto("FuocoRankUp").AddComponent<FuocoRank>();
		fuoco.fuocoRankUp = Oggetto("Fuoco", fuoco.gameObject, attivo: false);

		// In this file, only MenuPlay's puppet gets the bars, and only it gets the two hidden buy
		// menus.
		var pupazzo = Pupazzo("PUPAZZO", 1, conBarre: true);
		pupazzo.menuCompraCappello = Oggetto("CompraCappello", attivo: false);
		pupazzo.menuCompraPersonaggio = Oggetto("CompraPersonaggio", attivo: false);

		var shop = Oggetto("Shop").AddComponent<GestoreShop>();
		shop.layout = Oggetto("LayoutShop", attivo: false);
		// The shop layout is built inactive. Its ComparsaIngrandisci has x and y set and a tempo
		// of 0.3.
		var comparsa = shop.layout.AddComponent<ComparsaIngrandisci>();
		comparsa.x = comparsa.y = true;
		comparsa.tempo = 0.3f;
		shop.menuCompraCappelli = Oggetto("MenuCompraCappelli", attivo: false);
		shop.menuCompraCorpi = Oggetto("MenuCompraCorpi", attivo: false);
		shop.menuPochiSoldi = Oggetto("MenuPochiSoldi", attivo: false);

		var impostazioni = Oggetto("Impostazioni").AddComponent<GestoreSetting>();
		impostazioni.toggleMusica = Oggetto("ToggleMusica").AddComponent<Toggle>();
		impostazioni.toggleCamera = Oggetto("ToggleCamera").AddComponent<Toggle>();

		var comandi = Oggetto("Comandi").AddComponent<InputManagerMio>();
		comandi.layout = Oggetto("LayoutScansione", attivo: false);
		// Each label carries the input action name it shows, here player 2's Fire1 and Fire2.
		foreach (var azione in new[] { "Fire1_P2", "Fire2_P2" })
		{
			var etichetta = Testo("Tasto" + azione);
			etichetta.gameObject.AddComponent<InputAssegnato>().pulsante = azione;
		}

		Oggetto("Indietro").AddComponent<ScenaPrecedente>().scenaPrecedente = "MenuHome";
		Pulsante("PulsanteFreePlay");
		Pulsante("PulsanteTournament");

		var titolo = Testo("Titolo");
		// The same text is given in English and Italian, with a resize of 30. The 3D text below
		// gets its own pair and a resize of 40.
		var localizzato = titolo.gameObject.AddComponent<LocalizedUIText>();
		localizzato.inglese = "PLAY";
		localizzato.italiano = "GIOCA";
		localizzato.resize = 30;
		var scritta = Oggetto("Scritta3D").AddComponent<TextMesh>();
		var localizzata = scritta.gameObject.AddComponent<LocalizedTextMesh>();
		localizzata.inglese = "SHOP";
		localizzata.italiano = "NEGOZIO";
		localizzata.resize = 40;
	}

	static void CostruisciMenuTournament()
	{
		Testo("NumRound");
		Testo("ExpReward");
		Testo("BulloniReward");
		Testo("CPUskill");
		var bonus = Oggetto("Bonus").AddComponent<GestoreBonus>();
		bonus.scritta = Testo("ScrittaBonus");
		bonus.scrittaExp = Testo("ScrittaBonusExp");
		// The opponent's preview takes -1 as its player number.
		Pupazzo("PupazzoAvversario", -1);
		var mondi = Oggetto("Mondi").AddComponent<MondoSelect>();
		// Nine arenas, as many as the boot level's numMondi.
		mondi.mondi = Arene(mondi.gameObject, 9);
		Pulsante("PulsanteGioca");
		Oggetto("Indietro").AddComponent<ScenaPrecedente>().scenaPrecedente = "MenuHome";
	}

	static void CostruisciMenuFreePlay()
	{
		Testo("CPUskill");
		var mondi = Oggetto("Mondi").AddComponent<MondoSelect>();
		mondi.mondi = Arene(mondi.gameObject, 9);
		// Free play's selector is the only one flagged freePlay and set to start on a random
		// world.
		mondi.freePlay = true;
		mondi.iniziaRandom = true;
		var f = Oggetto("FreePlay").AddComponent<FreePlayController>();
		f.cpuToggle = Oggetto("ToggleCPU").AddComponent<Toggle>();
		// The CPU toggle starts switched on.
		f.cpuToggle.isOn = true;
		f.selettoreDifficolta = Oggetto("SelettoreDifficolta");
		f.mondoSelect = mondi;
		f.scrittaVite = Testo("ScrittaVite");
		Pupazzo("Pupazzo1", 1);
		// Of the two previews, only the second starts in a random look.
		Pupazzo("Pupazzo2", 2).iniziaRandom = true;
		Pulsante("PulsanteGioca");
		Oggetto("Indietro").AddComponent<ScenaPrecedente>().scenaPrecedente = "MenuHome";
	}
}
