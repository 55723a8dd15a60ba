/*
 * Drives the "Prova" match the way a player reaches it, through the menus. The tests use the Gioco
 * helpers to open menus and find objects, Engine to advance frames or seconds, and Input to hold
 * keys and buttons. Partita is the shared entry point. It writes choices into the persistent
 * controller, loads the level, steps one frame and returns the level controller. InGioco, Tieni,
 * Posiziona, Scatola, Lancia and SaltaDalBordo build on it. Every assert reads state that the
 * level has taken from the controller, so those values must be set before Application.LoadLevel
 * runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 12 to 19: the match level "Prova", entered from the menus as a player does.
public class PartitaTest
{
	/// <summary>
	/// Sets the round before any navigation. A tournament skips the free-play choices. In free
	/// play, the CPU toggle is set before CambiaGiocatore so that the player count follows it.
	/// </summary>
	public static ControllerLivello Partita(bool cpu = true, float skill = 0, int round = 0, bool tournament = false, System.Action<Controller> prima = null, int mondo = 0)
	{
		var c = Gioco.Menu("MenuHome");
		c.round = round;
		if (tournament) Gioco.Vai("MenuTournament");
		else
		{
			Gioco.Vai("MenuFreePlay");
			var f = Gioco.Trova<FreePlayController>("FreePlay");
			f.cpuToggle.isOn = cpu;
			f.CambiaGiocatore();
			c.difficoltaFreePlay = skill;
			c.mondoFreePlay = mondo;
		}
		// Runs after the menu choices, so a value set here wins. For example, a mondoFreePlay of 5
		// replaces the default mondo of 0.
		prima?.Invoke(c);
		Application.LoadLevel("Prova");
		// One frame lets the loaded scene create its objects before they are looked up by name.
		Engine.Frame();
		return Gioco.Trova<ControllerLivello>("111_ControllerLivello");
	}

	/// <summary>
	/// Index 0 is the first player and index 1 the opponent, which is the CPU when one is chosen.
	/// </summary>
	static Giocatore G(ControllerLivello l, int i) => l.giocatori[i];

	/// <summary>Runs the countdown out so that the players have their input.</summary>
	static ControllerLivello InGioco(bool cpu = false, float skill = 0)
	{
		var l = Partita(cpu, skill);
		// Input is already free 4.6 s after loading, so 4.8 s is safely past the countdown.
		Engine.Secondi(4.8f);
		Assert.False(G(l, 0).noInput);
		return l;
	}

	static void Tieni(KeyCode tasto, float secondi)
	{
		Input.ImpostaTasto(tasto, true);
		// The key stays down for the whole span. The frame after the release lets the game see the
		// key come up before the caller's next step.
		Engine.Secondi(secondi);
		Input.ImpostaTasto(tasto, false);
		Engine.Frame();
	}

	[Fact]
	public void FreePlaySetupHandsTheChoicesToThePlayersAndCountsDown()
	{
		// Resets character and hat, then owns character 3 and picks it, so the asserts can check
		// that the choice reached player 0.
		var l = Partita(skill: 0.3f, prima: c => { c.personaggio = 0; c.cappello = 0; c.personaggiOwned[3] = true; c.personaggio = 3; c.mondoFreePlay = 5; });
		var pinza2 = G(l, 1).pinza.transform;
		// One frame later the claw is expected at (3, 15, 0): the height set here stays, and x
		// matches player 2's side.
		pinza2.position = new Vector3(0, 15, 0);
		Engine.Frame();
		Assert.True(l.freePlay && !l.tournament);
		Assert.Equal(new Vector3(-3, 0.5f, 0), G(l, 0).transform.position);
		Assert.Equal(new Vector3(3, 15, 0), pinza2.position);
		Assert.Equal(new Vector3(-3, 20, 0), G(l, 0).pinza.transform.position);
		Assert.Equal(0, G(l, 1).giocatore);
		Assert.True(G(l, 1).cpu);
		Assert.Equal(0.3f, G(l, 1).difficoltaCpu);
		Assert.Equal(3, G(l, 0).personaggio);
		Assert.True(l.mondo[5].activeSelf);
		Assert.Equal("musica5", l.musica.clip.name);
		Assert.True(l.musica.isPlaying);
		// Lives text and stats are checked only after this second frame.
		Engine.Frame();
		Assert.Equal("x2", G(l, 0).scrittaVite.text);
		Assert.Equal(6, G(l, 0).velMax);
		Assert.Equal(2, G(l, 1).vite);
		Assert.Equal("Personaggio3", G(l, 0).meshVera.GetComponent<SkinnedMeshRenderer>().sharedMesh.name);
		Assert.True(l.conta[0].activeSelf);
		Assert.True(G(l, 0).noInput);
		// At 4.6 s the last countdown object, conta[3], is showing and both players have input.
		// 1.6 s later, every countdown object is hidden.
		Engine.Secondi(4.6f);
		Assert.True(l.conta[3].activeSelf);
		Assert.False(G(l, 0).noInput || G(l, 1).noInput);
		Engine.Secondi(1.6f);
		Assert.DoesNotContain(l.conta, c => c.activeSelf);
		// The menu controller's music stays muted during the match.
		Assert.True(Gioco.Controller().musica.mute);
		Assert.Empty(Engine.errori);
	}

	[Fact]
	public void TournamentLivesComeFromTheRoundsSeedAndTwoPlayersMeansNoCpu()
	{
		var l = Partita(round: 12, tournament: true);
		Engine.Frame();
		// Recreates the level's draw: seeding with the round (12) and taking Range(0, 3) must give
		// the same 0, 1 or 2 lives that both players got.
		Random.seed = 12;
		int attese = Random.Range(0, 3);
		Assert.Equal(attese, G(l, 0).vite);
		Assert.Equal(attese, G(l, 1).vite);
		Assert.True(l.tournament);
		Assert.True(G(l, 1).cpu);
		Assert.True(l.mondo[Gioco.Controller().mondoTournament].activeSelf);
		Assert.Equal(Gioco.Controller().personaggioAvversario, G(l, 1).personaggio);
		// Recomputing the stats overwrites attacco. The stored value must be 12/15 of the new one,
		// so a base of 0.5 would have been 0.4 at round 12.
		float attacco = G(l, 1).attacco;
		G(l, 1).CalcolaStatistiche();
		Assert.Equal(G(l, 1).attacco * 12 / 15, attacco, 4);

		// A second match without a CPU: player 2 takes giocatore 2 and the camera is not per
		// player.
		l = Partita(cpu: false);
		Engine.Frame();
		Assert.Equal(2, G(l, 1).giocatore);
		Assert.False(G(l, 1).cpu);
		Assert.False(Gioco.Controller().cameraGiocatore);
	}

	[Fact]
	public void PauseFreezesTimeShowsTheButtonsAndResumeHidesThem()
	{
		var l = InGioco();
		Gioco.Premi(KeyCode.Escape);
		Assert.True(l.pausa);
		// Pausing sets the time scale to 0.0001 rather than 0. Even so, 0.6 s later the buttons
		// have grown to scale 1 and the overlay has reached alpha 0.85.
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.False(l.musica.isPlaying);
		Assert.Equal("livello0", l.audio.clip.name);
		Assert.All(l.pulsantiPausa, p => Assert.True(p.activeSelf));
		Assert.True(l.layout.gameObject.activeSelf);
		Engine.Secondi(0.6f);
		Assert.Equal(1, l.pulsantiPausa[0].transform.localScale.y, 3);
		Assert.Equal(0.85f, l.layout.color.a, 2);

		Gioco.Premi(KeyCode.P);
		Assert.False(l.pausa);
		Assert.Equal(1, Time.timeScale);
		Assert.True(l.musica.isPlaying);
		Engine.Secondi(0.3f);
		Assert.All(l.pulsantiPausa, p => Assert.False(p.activeSelf));
		Assert.False(l.layout.gameObject.activeSelf);

		// Traced values: Giu turns livello0 into livello3, and Su then gives livello2.
		l.PulsanteLivelloGiu();
		Assert.Equal("livello3", l.audio.clip.name);
		l.PulsanteLivelloSu();
		Assert.Equal("livello2", l.audio.clip.name);
		// Pauses again before "Ripeti" so the reload has to restore the time scale to 1. NotSame
		// shows that a fresh level controller was built.
		Gioco.Premi(KeyCode.Escape);
		l.PulsanteCambiaLivello("Ripeti");
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Prova", Application.loadedLevelName);
		Assert.NotSame(l, Gioco.Trova<ControllerLivello>("111_ControllerLivello"));
	}

	[Fact]
	public void PauseOnAndroidSwapsTheTouchZones()
	{
		// The platform is set before the home menu loads, so the match builds its Android touch
		// zones. The virtual "Pause" button stands in for Escape.
		Gioco.Menu("MenuHome", prima: () => Application.platform = RuntimePlatform.Android);
		Gioco.Controller().round = 0;
		Gioco.Vai("MenuFreePlay");
		// Goes straight from the free-play menu to the match, keeping that menu's defaults.
		Gioco.Vai("Prova");
		var l = Gioco.Trova<ControllerLivello>("111_ControllerLivello");
		Engine.Secondi(4.6f);
		Input.ImpostaPulsante("Pause", true);
		Engine.Frame();
		Input.ImpostaPulsante("Pause", false);
		Assert.True(l.pausa);
		Assert.True(l.comandiTouch.GetZone("Resume").abilitato);
		Assert.False(l.comandiTouch.GetZone("A").visibile || l.comandiTouch.GetStick("Walk").abilitato);
		// A second Pausa call resumes. Resume is disabled, A and the Walk stick come back, and
		// zone C stays hidden.
		l.Pausa();
		Assert.False(l.comandiTouch.GetZone("Resume").abilitato);
		Assert.True(l.comandiTouch.GetZone("A").visibile && l.comandiTouch.GetStick("Walk").abilitato);
		Assert.False(l.comandiTouch.GetZone("C").visibile);
	}

	[Fact]
	public void ABonusAppearsAtAWaypointAfterTenToFifteenSecondsAndGoesAfterNine()
	{
		var l = Partita();
		// No bonus at 9.9 s. The loop then stops as soon as bonusAttivo turns true, with 300
		// frames as a bound.
		Engine.Secondi(9.9f);
		Assert.DoesNotContain(l.listaBonus, b => b.activeSelf);
		for (int i = 0; i < 300 && !l.bonusAttivo; i++) Engine.Frame();
		var bonus = l.listaBonus.Single(b => b.activeSelf);
		Assert.True(l.bonusAttivo);
		Assert.True(l.esplosioneBonus.activeSelf);
		Assert.Contains(l.waypointBonus, w => w.transform.position == bonus.transform.position);
		// The opponent's bonus waypoint is moved onto the spawned bonus.
		Assert.Equal(bonus.transform.position, G(l, 1).waypointBonus.position);
		// The bonus is still there at 8.8 s and gone by 9.2 s.
		Engine.Secondi(8.8f);
		Assert.True(bonus.activeSelf);
		Engine.Secondi(0.4f);
		Assert.False(bonus.activeSelf || l.bonusAttivo);
	}

	[Fact]
	public void BonusDrawsFollowTheirWeightsAndTheBonusClearsItsFlag()
	{
		var l = Partita();
		Engine.Frame();
		// One counter for each of the nine bonuses. The fixed seed makes the 4000 draws
		// repeatable.
		var conta = new int[9];
		Random.seed = 1;
		for (int i = 0; i < 4000; i++)
		{
			// Clears every bonus first, so FindIndex finds exactly the one this draw turned on.
			foreach (var b in l.listaBonus) b.SetActive(false);
			l.SpawnaBonus();
			conta[System.Array.FindIndex(l.listaBonus, b => b.activeSelf)]++;
		}
		int[] pesi = { 17, 15, 10, 12, 10, 5, 13, 8, 10 };
		// 4000 draws divided by 40 give a percentage; the weights sum to 100. For example, 680
		// hits for the first bonus is 17%, inside 14.5 to 19.5.
		for (int i = 0; i < 9; i++) Assert.InRange(conta[i] / 40f, pesi[i] - 2.5f, pesi[i] + 2.5f);
		// The flag follows the objects: it is true after a spawn and false once every bonus is
		// off.
		Assert.True(l.bonusAttivo);
		foreach (var b in l.listaBonus) b.SetActive(false);
		Assert.False(l.bonusAttivo);
	}

	[Fact]
	public void PlayersMoveShootKickDodgeAndJumpFromTheirBindings()
	{
		var l = InGioco();
		var p1 = G(l, 0); var p2 = G(l, 1);
		// D moves player 1 toward +x and turns its facing to a yaw of 90°.
		Tieni(KeyCode.D, 0.5f);
		Assert.True(p1.transform.position.x > -2.5f);
		Assert.Equal(90, p1.direzioneObj.transform.eulerAngles.y, 0);

		float difesa = p2.difesa, attacco = p1.attacco;
		Tieni(KeyCode.Mouse0, 1.2f);
		Assert.True(l.haSparato);
		Assert.True(p2.transform.position.x > 3.2f);
		// Each shot deals 2·(1−difesa)·(1+attacco). With difesa 0.2 and attacco 0.5 that is 2.4,
		// so the health lost must be a whole multiple, such as 7.2 for three hits.
		float colpo = 2 * (1 - difesa) * (1 + attacco), persi = 100 - p2.vita;
		Assert.True(persi > 0);
		Assert.Equal(0, persi / colpo - System.MathF.Round(persi / colpo), 2);
		// Each of the four hearts holds 25 health, and the last one fills with vita/25 − 3. For
		// example, 92.8 gives 0.712. This holds only while vita is between 75 and 100.
		Assert.Equal(p2.vita / 25 - 3, p2.cuori[3].fillAmount, 3);

		// Places player 1 1.2 units from the opponent, close enough for the fire button to kick.
		Posiziona(l, 1.8f);
		float vita = p2.vita, calcio = 3 * (1 + attacco) * (1 - difesa);
		Tieni(KeyCode.Mouse0, 0.3f);
		Assert.True(l.haCalciato);
		// A kick costs 3·(1+attacco)·(1−difesa). The upper bound allows one extra shot to land as
		// well.
		Assert.InRange(vita - p2.vita, calcio - 0.01f, calcio + colpo + 0.01f);

		// Mouse1 dodges on the ground. Lifted to y 3, the same button jumps.
		Gioco.Premi(KeyCode.Mouse1);
		Assert.True(l.haSchivato);
		Assert.True(p1.mesh.animation.IsPlaying("Schivata"));
		Engine.Secondi(0.5f);

		p1.transform.position = new Vector3(-3, 3, 0);
		Engine.Frame();
		Gioco.Premi(KeyCode.Mouse1);
		Assert.True(l.haSaltato);
		Assert.True(p1.transform.position.y > 3);
		Assert.Empty(Engine.errori);
	}

	/// <summary>Walks the player off the ring's edge with this key and dodges while falling, which jumps.</summary>
	static void SaltaDalBordo(Giocatore p, KeyCode verso)
	{
		Input.ImpostaTasto(verso, true);
		// Holds the key until the player leaves the ground, or for at most 300 frames. The dodge
		// press below then comes while falling.
		for (int i = 0; i < 300 && p.IsGrounded(); i++) Engine.Frame();
		Input.ImpostaTasto(verso, false);
		Gioco.Premi(KeyCode.Mouse1);
	}

	[Fact]
	public void AJumpOffTheRingsEdgeIsPulledBackByTheSavingPoint()
	{
		var l = InGioco();
		var p1 = G(l, 0);
		// Starts at z 8 near the ring's edge and walks off with W. Two seconds later the player
		// must be back on the ring at ground height, still with 2 lives.
		p1.transform.position = new Vector3(0, 0.5f, 8);
		SaltaDalBordo(p1, KeyCode.W);
		Assert.True(p1.saltato);
		Engine.Secondi(2);
		Assert.InRange(p1.transform.position.z, 6, 10);
		Assert.Equal(0.5f, p1.transform.position.y, 1);
		Assert.Equal(2, p1.vite);
	}

	[Fact]
	public void DamageFollowsShotTagsAttackAndDefence()
	{
		var l = InGioco();
		var p1 = G(l, 0); var p2 = G(l, 1);
		// Custom stats make the expected damage easy to trace. Player 1 is moved away so the box
		// touches only player 2.
		p1.attacco = 0.5f; p2.difesa = 0.2f; p1.difesa = 0.4f; p2.attacco = 0.1f;
		p1.transform.position = new Vector3(-6, 0.5f, -6);
		Engine.Frame();
		// A "Munizione1_3" box is expected to deal 10·(1−0.2)·(1+0.5) = 12, leaving 88.
		var colpo = Scatola("Colpo", p2.transform.position, "Munizione1_3");
		Engine.Frame();
		Assert.Equal(100 - 10 * 0.8f * 1.5f, p2.vita, 3);
		// Retagged "Munizione2_1" and moved onto player 1, it is expected to deal
		// 2·(1−0.4)·(1+0.1) = 1.32, using player 2's attack.
		colpo.tag = "Munizione2_1";
		colpo.transform.position = p1.transform.position;
		Engine.Frame();
		Assert.Equal(100 - 2 * 0.6f * 1.1f, p1.vita, 3);
		// A mine costs 70·(1−difesa) = 56 with no attack factor, taking 88 down to 32.
		p2.EsplodiMina();
		Assert.Equal(100 - 12 - 70 * 0.8f, p2.vita, 3);
		// With the shield on, neither the laser nor the bomb changes the 32.
		p2.scudo = true;
		p2.DannoLaser();
		p2.EsplodiBomba();
		Assert.Equal(100 - 12 - 70 * 0.8f, p2.vita, 3);
	}

	static void Posiziona(ControllerLivello l, float x1 = -3)
	{
		// Puts the players 6 units apart with no velocity and player 2 at full health. Player 1's
		// health is not reset. The frame lets physics see the new state.
		G(l, 0).transform.position = new Vector3(x1, 0.5f, 0);
		G(l, 1).transform.position = new Vector3(3, 0.5f, 0);
		G(l, 0).GetComponent<Rigidbody>().velocity = G(l, 1).GetComponent<Rigidbody>().velocity = Vector3.zero;
		G(l, 1).vita = 100;
		Engine.Frame();
	}

	static GameObject Scatola(string nome, Vector3 dove, string tag)
	{
		GameObject g = null;
		// Builds the object inside Engine.Costruisci. The result is a 0.5-unit trigger box with
		// the given tag, which callers can turn solid.
		Engine.Costruisci(() =>
		{
			g = Livelli.Oggetto(nome, tag: tag);
			g.transform.position = dove;
			var c = g.AddComponent<BoxCollider>();
			c.isTrigger = true;
			c.size = new Vector3(0.5f, 0.5f, 0.5f);
		});
		return g;
	}

	static void Lancia(Giocatore p, string tagArma)
	{
		// A short D tap makes the player face +x, so every special is fired that way.
		Tieni(KeyCode.D, 0.04f);
		var arma = Scatola("Arma", p.transform.position, tagArma);
		Engine.Frame();
		Assert.False(arma.activeSelf);
		// The weapon box is picked up on the next frame, so it is inactive. The special fires only
		// when Mouse3 is released after being held.
		Engine.Secondi(0.2f);
		Input.ImpostaTasto(KeyCode.Mouse3, true);
		Engine.Secondi(0.1f);
		Input.ImpostaTasto(KeyCode.Mouse3, false);
		Engine.Frame();
	}

	[Fact]
	public void SpecialWeaponsFireOnReleaseAndHitTheOpponent()
	{
		var l = InGioco();
		var p1 = G(l, 0); var p2 = G(l, 1);
		Lancia(p1, "ArmaGhiaccio");
		Assert.True(l.haSpecial);
		// Firing the ice shot clears its ammo. The opponent is frozen after 1 s and thawed 4 s
		// after that.
		Assert.False(p1.munizioneGhiaccio);
		Engine.Secondi(1);
		Assert.True(p2.ghiacciato && p2.ghiaccio.activeSelf);
		Engine.Secondi(4);
		Assert.False(p2.ghiacciato);

		Lancia(p1, "ArmaMitraglia");
		// Five machine-gun bullets fan out in 15° steps from 60° to 120°, centred on the facing of
		// 90°.
		Assert.Equal(5, p1.munizioniMitraglia.Count(m => m.activeSelf));
		Assert.Equal(new[] { 60f, 75, 90, 105, 120 }, p1.munizioniMitraglia.Select(m => System.MathF.Round(m.transform.eulerAngles.y)).ToArray());

		// Each 5 s wait lets the previous effect end before Posiziona resets the players.
		Engine.Secondi(5);
		Posiziona(l);
		float vita = p2.vita;
		// The laser deals 50·(1−difesa)·(1+attacco) within a second, then hides itself and shows
		// its explosion.
		Lancia(p1, "ArmaLaser");
		Assert.True(p1.laserObj.activeSelf);
		Engine.Secondi(1);
		Assert.Equal(vita - 50 * (1 - p2.difesa) * (1 + p1.attacco), p2.vita, 3);
		Assert.False(p1.laserObj.activeSelf);
		Assert.True(p1.laserObj.GetComponent<Laser>().esplosioneLaser.activeSelf);

		Engine.Secondi(5);
		Posiziona(l);
		p1.vita = 100;
		Lancia(p1, "ArmaMina");
		var mina = p1.minaObj.GetComponent<Mina>();
		Assert.True(p1.minaObj.activeSelf);
		// The mine is dropped unarmed. Player 1 stays on it, and after 3.1 s it goes off for
		// 70·(1−difesa).
		Assert.False(mina.attiva);
		Engine.Secondi(3.1f);
		Assert.Equal(100 - 70 * (1 - p1.difesa), p1.vita, 3);
		Assert.False(p1.minaObj.activeSelf);

		Engine.Secondi(5);
		Posiziona(l);
		Lancia(p1, "ArmaMina");
		// This time player 1 moves away and player 2 waits 3 units from the mine until it arms.
		// Stepping onto it then triggers it within two frames.
		p1.transform.position = new Vector3(-8, 0.5f, -8);
		p2.transform.position = p1.minaObj.transform.position + new Vector3(0, 0, 3);
		Engine.Secondi(3.1f);
		Assert.True(mina.attiva);
		p2.vita = 100;
		p2.transform.position = p1.minaObj.transform.position;
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(100 - 70 * (1 - p2.difesa), p2.vita, 3);
		Assert.True(p2.esploso);
		Assert.False(p1.minaObj.activeSelf);

		Engine.Secondi(5);
		Posiziona(l);
		// The bomb goes off within a second for 100·(1−difesa), checked to one decimal place.
		Lancia(p1, "ArmaBomba");
		Assert.True(p1.bombaObj.activeSelf);
		Engine.Secondi(1);
		Assert.False(p1.bombaObj.activeSelf);
		Assert.True(p1.bombaObj.GetComponent<Bomba>().esplosione.activeSelf);
		Assert.Equal(100 - 100 * (1 - p2.difesa), p2.vita, 1);
		Assert.Empty(Engine.errori);
	}

	[Fact]
	public void TheLaserBouncesOffWhatItHits()
	{
		var l = Partita(cpu: false, mondo: 1);
		Engine.Secondi(4.8f);
		var p1 = G(l, 0);
		// With two human players in world 1, the laser is fired toward +x from z −8. After 0.6 s
		// it must be travelling toward −x, still active.
		p1.transform.position = new Vector3(-3, 0.5f, -8);
		Engine.Frame();
		Lancia(p1, "ArmaLaser");
		var laser = p1.laserObj.transform;
		Assert.True(laser.forward.x > 0.9f);
		Engine.Secondi(0.6f);
		Assert.True(laser.forward.x < -0.9f);
		Assert.True(p1.laserObj.activeSelf && laser.position.x < -1.5f);
	}

	[Fact]
	public void ABombGoesOffByItselfAfterFiveSecondsAndPickUpsShieldSpeedAndHeal()
	{
		var l = InGioco();
		var p1 = G(l, 0); var p2 = G(l, 1);
		// An A tap turns player 1 toward −x. Unhit, the bomb is still there at 4.5 s and gone by
		// 5.1 s.
		p1.transform.position = new Vector3(-3, 0.5f, 5);
		Engine.Frame();
		Tieni(KeyCode.A, 0.2f);
		Lancia(p1, "ArmaBomba");
		Engine.Secondi(4.5f);
		Assert.True(p1.bombaObj.activeSelf);
		Engine.Secondi(0.6f);
		Assert.False(p1.bombaObj.activeSelf);

		// The shield absorbs a bomb for about 8 s, then it and its sphere disappear.
		Lancia(p1, "ArmaScudo");
		Assert.True(p1.scudo && p1.sferaEnergetica.activeSelf);
		p1.EsplodiBomba();
		Assert.Equal(100, p1.vita);
		Engine.Secondi(8.1f);
		Assert.False(p1.scudo || p1.sferaEnergetica.activeSelf);

		// Flash sets velocita to velocitaFlash for about 7 s.
		Lancia(p1, "Flash");
		Assert.True(p1.flash);
		Assert.Equal(p1.velocitaFlash, p1.velocita);
		Engine.Secondi(7.1f);
		Assert.False(p1.flash);

		// From 20 health, Croce gives 30 to 60 at once and 100 after 1.6 s. Cuore gives 40 to 50
		// within a second.
		p1.vita = 20;
		Lancia(p1, "Croce");
		Assert.InRange(p1.vita, 30, 60);
		Engine.Secondi(1.6f);
		Assert.Equal(100, p1.vita);
		p1.vita = 20;
		Lancia(p1, "Cuore");
		Engine.Secondi(1);
		Assert.InRange(p1.vita, 40, 50);

		// Releasing Mouse3 with no special held plays clip "giocatore5".
		Input.ImpostaTasto(KeyCode.Mouse3, true);
		Engine.Frame();
		Input.ImpostaTasto(KeyCode.Mouse3, false);
		Assert.Equal("giocatore5", p1.audio.clip.name);
	}

	[Fact]
	public void FallingOffLosesALifeAndRespawnsOnTheClaw()
	{
		var l = InGioco();
		var p1 = G(l, 0);
		p1.transform.position = new Vector3(-15, 0.5f, 0);
		// The loop waits up to 300 frames for a life to go. The extra frame lets the lives text
		// update.
		for (int i = 0; i < 300 && p1.vite == 2; i++) Engine.Frame();
		Engine.Frame();
		Assert.Equal(1, p1.vite);
		Assert.Equal("x1", p1.scrittaVite.text);
		Assert.Equal("I'M SORRY...", G(l, 1).balloonScritta.text);
		// The respawn claw holds the player as a child of pinzaPos. About 6 s later it lets go,
		// with the player at full health and on the ground.
		Assert.True(p1.pinza.activeSelf);
		Assert.Same(p1.pinzaPos.transform, p1.transform.parent);
		Engine.Secondi(6);
		Assert.Null(p1.transform.parent);
		Assert.False(p1.pinza.activeSelf);
		Assert.Equal(100, p1.vita);
		Assert.Equal(0.5f, p1.transform.position.y, 1);
		Assert.False(p1.morto);

		// Losing the last life takes lives to 0, yet player 2 is not declared winner within these
		// 2 s.
		p1.vita = 0;
		p1.transform.position = new Vector3(-15, -8, 0);
		Engine.Secondi(2);
		Assert.Equal(0, p1.vite);
		Assert.False(l.vinto2);
	}

	[Fact]
	public void TheLastDeathEndsTheFreePlayMatchWithRewardsByCpuDifficulty()
	{
		// At skill 0.6 the reward is 8 bolts and 8 exp. The next test gets 5 at skill 0.
		var l = InGioco(cpu: true, skill: 0.6f);
		var c = Gioco.Controller();
		var p2 = G(l, 1);
		p2.vite = 0;
		p2.vita = 0;
		Engine.Secondi(1.5f);
		Assert.True(l.vinto1);
		Assert.True(G(l, 0).vinto);
		Assert.Equal("ROUNDUDE \nWINS!", l.scrittaVinto.text);
		Assert.Same(G(l, 0).transform, Camera.main.GetComponent<SmoothFollow>().target);
		Assert.True(l.fuoco.activeSelf);
		// The reward waits in the DaAssegnare fields, and free play leaves the round at 0. Bolts
		// reach 8 only after the menu change.
		Assert.Equal("8", l.scrittaExp.text);
		Assert.Equal(8, c.bulloniDaAssegnare);
		Assert.Equal(8, c.expDaAssegnare);
		Assert.Equal(0, c.round);
		// 3 s after the win, the time scale drops to 0.0001. By 6 s the victory menu is fully
		// shown and the music is silent.
		Engine.Secondi(3);
		Assert.Equal(0.0001f, Time.timeScale);
		Engine.Secondi(3);
		Assert.True(l.menuVittoria.activeSelf);
		Assert.Equal(1, l.layoutVittoria.color.a, 2);
		Assert.Equal(0, l.musica.volume, 2);
		l.PulsanteCambiaLivello("MenuPlay");
		Engine.Secondi(3);
		Assert.Equal(8, c.bulloni);
		Assert.Empty(Engine.errori);
	}

	[Fact]
	public void ACpuWinShowsTheDefeatMenuAndTwoPlayersEarnTheBaseReward()
	{
		var l = InGioco(cpu: true, skill: 0);
		G(l, 0).vite = 0;
		G(l, 0).vita = 0;
		Engine.Secondi(7);
		Assert.True(l.vinto2);
		Assert.True(l.menuSconfitta.activeSelf);
		Assert.Equal("5", l.scrittaExp.text);

		// With two human players, a player-2 win still opens the victory menu, not the defeat
		// menu.
		l = InGioco(cpu: false);
		G(l, 0).vite = 0;
		G(l, 0).vita = 0;
		Engine.Secondi(7);
		Assert.True(l.menuVittoria.activeSelf);
	}

	[Fact]
	public void TournamentVictoryPaysTheQuestBonusAndMovesToTheNextRound()
	{
		// The prima hook sets round 3 again after the tournament menu has opened.
		var l = Partita(round: 3, tournament: true, prima: c => c.round = 3);
		var c = Gioco.Controller();
		Engine.Secondi(4.6f);
		int quest = c.questBonus, base_ = c.bulloniReward;
		// Clears the action flags. Setting the character to quest − 10 means any quest of 10 or
		// above is expected to pay 10.
		l.haSparato = l.haSchivato = l.haCalciato = l.haSpecial = l.haSaltato = false;
		G(l, 0).personaggio = quest - 10;
		G(l, 1).vite = 0;
		G(l, 1).vita = 0;
		Engine.Secondi(1.5f);
		int[] premi = { 30, 20, 10, 10, 20, 20, 10, 15, 30, 15 };
		// Traced: quest 0 expects base + 30, and quest 12 expects base + 10. The round then
		// advances to 4.
		Assert.Equal(base_ + (quest < 10 ? premi[quest] : 10), c.bulloniReward);
		Assert.Equal("" + c.bulloniReward, l.scrittaBulloni.text);
		Assert.Equal(4, c.round);
		Assert.Equal(c.bulloniReward, c.bulloniDaAssegnare);
	}

	[Fact]
	public void TheCpuAttacksUsesSpecialsAndSeeksTheBonusThatAppears()
	{
		// At skill 1, the CPU is attacking with its first ammo within 3.1 s.
		var l = InGioco(cpu: true, skill: 1);
		var cpu = G(l, 1);
		Engine.Secondi(3.1f);
		Assert.True(cpu.attaccoCPU);
		Assert.Contains(cpu.munizioni1, m => m.activeSelf);

		// Given ice ammo, the CPU fires it within 0.5 s, and the frozen orb appears.
		cpu.munizioneGhiaccio = true;
		Engine.Secondi(0.5f);
		Assert.False(cpu.munizioneGhiaccio);
		Assert.True(cpu.frozenOrbObj.activeSelf);

		// Once a bonus appears, the CPU targets it on the next frame. When the bonus is gone, the
		// CPU's target returns to its centro point.
		for (int i = 0; i < 800 && !l.bonusAttivo; i++) Engine.Frame();
		var bonus = l.listaBonus.Single(b => b.activeSelf);
		Engine.Frame();
		Assert.True(cpu.cercaBonusCPU);
		Assert.Equal(bonus.transform.position, cpu.bersaglioCPU.position);
		for (int i = 0; i < 500 && bonus.activeSelf; i++) Engine.Frame();
		Engine.Frame();
		Assert.False(cpu.cercaBonusCPU);
		Assert.Equal(cpu.centro.transform.position, cpu.bersaglioCPU.position);
	}

	[Fact]
	public void TheCpuDodgesAFallingBoulderAndSensesAWallAhead()
	{
		var l = Partita(skill: 1, mondo: 3);
		Engine.Secondi(4.8f);
		var cpu = G(l, 1);
		var catapulta = Gioco.Trova<Catapulta>("Catapulta");
		// Waits until world 3's boulder is active and below a height of 2.5. The CPU is then
		// placed 0.5 units beside the catapult.
		for (int i = 0; i < 400 && !(catapulta.masso.activeSelf && catapulta.masso.transform.position.y < 2.5f); i++) Engine.Frame();
		float x = catapulta.transform.position.x;
		cpu.transform.position = new Vector3(x + 0.5f, 0.5f, catapulta.transform.position.z);
		// The CPU stops within 30 frames, plays its dodge, and 0.4 s later is more than 1.5 units
		// to the catapult's right.
		for (int i = 0; i < 30 && !cpu.immobile; i++) Engine.Frame();
		Assert.True(cpu.mesh.animation.IsPlaying("Schivata"));
		Engine.Secondi(0.4f);
		Assert.True(cpu.transform.position.x > x + 1.5f);

		// At x −9.5, the CPU senses the edge within two frames.
		cpu.transform.position = new Vector3(-9.5f, 0.5f, 0);
		Engine.Frame();
		Engine.Frame();
		Assert.True(cpu.bordo);

		cpu.spostamentoCPU = true;
		cpu.transform.position = new Vector3(-2, 0.5f, 0);
		// A solid box 0.8 units ahead of the moving CPU sets davantiOccupato.
		Scatola("Muro", new Vector3(-1.2f, 0.5f, 0), "Untagged").GetComponent<BoxCollider>().isTrigger = false;
		Engine.Frame();
		Assert.True(cpu.davantiOccupato);
	}

	[Fact]
	public void ADrowningCpuStrokesUpAndSwimsForTheRaft()
	{
		var l = Partita(skill: 1, mondo: 5);
		var cpu = G(l, 1);
		var rifugio = GameObject.FindGameObjectWithTag("WaypointSicuro").transform;
		// In world 5, waits up to 1500 frames for the CPU to target the "WaypointSicuro" object.
		for (int i = 0; i < 1500 && cpu.bersaglioCPU.position != rifugio.position; i++) Engine.Frame();
		Assert.Equal(rifugio.position, cpu.bersaglioCPU.position);
		// The smallest angle starts at 180°, the largest possible. Over 25 frames, the fastest
		// upward speed must reach 3.9 and the facing must come within 5° of the raft's horizontal
		// direction.
		float bracciata = 0, versoIlRifugio = 180;
		for (int i = 0; i < 25; i++)
		{
			Engine.Frame();
			bracciata = System.Math.Max(bracciata, cpu.GetComponent<Rigidbody>().velocity.y);
			var meta = rifugio.position - cpu.transform.position;
			versoIlRifugio = System.Math.Min(versoIlRifugio, Vector3.Angle(cpu.direzione, new Vector3(meta.x, 0, meta.z)));
		}
		Assert.True(bracciata >= 3.9f);
		Assert.True(versoIlRifugio < 5);
	}

	[Fact]
	public void TheTutorialWalksThroughItsStepsToMenuPlay()
	{
		var c = Gioco.Menu("MenuHome");
		// From the home menu's starting state, the tournament menu goes straight into the tutorial
		// match, with no countdown and no bonuses.
		Gioco.Vai("MenuTournament");
		Engine.Frame();
		Assert.Equal("Prova", Application.loadedLevelName);
		var l = Gioco.Trova<ControllerLivello>("111_ControllerLivello");
		var p1 = G(l, 0);
		Assert.True(l.tutorial && l.bonusDisattivati);
		Assert.True(l.mondoTutorial.activeSelf && l.tutorialOggetti[0].activeSelf);
		Assert.False(l.conta[0].activeSelf);
		Engine.Secondi(2.1f);
		Assert.Equal("HURRY UP, WE\nARE LATE FOR\nTHE TOURNAMENT!", G(l, 1).balloonScritta.text);
		// Escape does not pause during the tutorial.
		Gioco.Premi(KeyCode.Escape);
		Assert.False(l.pausa);
		Engine.Secondi(24);
		Assert.False(p1.noInput);
		Assert.Equal("REACH THE\nRED CROSS.", G(l, 1).balloonScritta.text);
		Assert.Null(GameObject.FindGameObjectWithTag("Shuriken"));

		// Reaching (3, 0.5, −3), the red cross, moves the tutorial to step 1.
		p1.transform.position = new Vector3(3, 0.5f, -3);
		Engine.Secondi(1);
		Assert.True(l.tutorialOggetti[1].activeSelf && !l.tutorialOggetti[0].activeSelf);
		Engine.Secondi(12);
		Assert.False(p1.noInput);
		// Off the target's line: the shots home on it (tag "Attira").
		Tieni(KeyCode.D, 0.1f);
		p1.transform.position = new Vector3(-1, 0.5f, -1.5f);
		// Holding fire for 1.5 s moves it to step 2 within 4 s.
		Tieni(KeyCode.Mouse0, 1.5f);
		Engine.Secondi(4);
		Assert.True(l.tutorialOggetti[2].activeSelf);
		Engine.Secondi(5);
		// Walking into the sensei's shot sends the player back.
		Input.ImpostaTasto(KeyCode.D, true);
		// Walks right until x reaches −2. The loop below then waits for the player to be set at
		// tutorial3Pos[0].
		for (int i = 0; i < 100 && p1.transform.position.x < -2; i++) Engine.Frame();
		Input.ImpostaTasto(KeyCode.D, false);
		for (int i = 0; i < 150 && p1.transform.position != l.tutorial3Pos[0].position; i++) Engine.Frame();
		Assert.Equal(l.tutorial3Pos[0].position, p1.transform.position);
		// Three dodges, 0.5 s apart, complete step 3.
		for (int i = 0; i < 3; i++) { Gioco.Premi(KeyCode.Mouse1); Engine.Secondi(0.5f); }
		Engine.Secondi(1);
		Assert.True(l.tutorialOggetti[3].activeSelf);
		Engine.Secondi(13);
		Assert.True(l.tutSalto);
		// Off the edge without a jump, the saver puts the player back; with a dodge while falling, the
		// player jumps and the step ends.
		Input.ImpostaTasto(KeyCode.A, true);
		// Walks left until below y −1. The saver then puts the player at tutorial4Pos[0], with its
		// puff and sound, and tutSalto stays true.
		for (int i = 0; i < 300 && p1.transform.position.y > -1; i++) Engine.Frame();
		Input.ImpostaTasto(KeyCode.A, false);
		for (int i = 0; i < 100 && p1.transform.position != l.tutorial4Pos[0].position; i++) Engine.Frame();
		Assert.Equal(l.tutorial4Pos[0].position, p1.transform.position);
		var saver = Gioco.Trova<TutorialSaver>("Salvataggio");
		Assert.True(saver.puff.activeSelf && saver.audio.isPlaying);
		Assert.True(l.tutSalto);
		Engine.Secondi(0.5f);
		// A real jump off the edge clears tutSalto, and step 4 follows within 2 s.
		SaltaDalBordo(p1, KeyCode.A);
		Assert.False(l.tutSalto);
		Engine.Secondi(2);
		Assert.True(l.tutorialOggetti[4].activeSelf);
		Engine.Secondi(6);
		// Standing at the centre gives bomb ammo and its icon. Throwing it ends the tutorial,
		// which sets round −1 and loads MenuPlay.
		p1.transform.position = new Vector3(0, 0.5f, 0);
		Engine.Frame();
		Assert.True(p1.munizioneBomba);
		Engine.Secondi(0.2f);
		Assert.True(p1.iconaBomba.gameObject.activeSelf);
		Gioco.Premi(KeyCode.Mouse3);
		Engine.Secondi(25);
		Assert.Equal(-1, c.round);
		Assert.Equal("MenuPlay", Application.loadedLevelName);
		Assert.Empty(Engine.errori);
	}

	[Fact]
	public void TrainingIsATournamentMatchAgainstTheCpuThatOpensTheFirstRound()
	{
		var c = Gioco.Menu("MenuHome");
		// Round −1 makes the next tournament match the training bout against the CPU.
		c.round = -1;
		// A minute in the menus, so that the match ends late on the run's clock.
		Engine.Secondi(60);
		Gioco.Vai("MenuTournament");
		Gioco.Trova<PulsanteUI>("PulsanteGioca").PulsanteCambiaLivello("Prova");
		Engine.Frame();
		var l = Gioco.Trova<ControllerLivello>("111_ControllerLivello");
		var cpu = G(l, 1);
		Engine.Secondi(6.2f);
		Assert.True(l.tournament && cpu.cpu);
		Assert.Equal("HIT HARD!", cpu.balloonScritta.text);
		Tieni(KeyCode.D, 0.1f);
		Input.ImpostaTasto(KeyCode.Mouse0, true);
		// Holds fire until the CPU first loses health, or for at most 200 frames. Either "OUCH!"
		// or "AHI!" is accepted.
		for (int i = 0; i < 200 && cpu.vita == 100; i++) Engine.Frame();
		Input.ImpostaTasto(KeyCode.Mouse0, false);
		Assert.Contains(cpu.balloonScritta.text, new[] { "OUCH!", "AHI!" });
		cpu.vite = 0;
		cpu.vita = 0;
		// Winning the training opens the victory menu and moves the round to 0.
		Engine.Secondi(5.5f);
		Assert.True(l.menuVittoria.activeSelf);
		Assert.Equal(0, c.round);
		// Two frames after returning home, the free-play button must be interactable.
		l.PulsanteCambiaLivello("MenuHome");
		Engine.Frame();
		Engine.Frame();
		Assert.True(Gioco.Trova<Button>("PulsanteMenuFreePlay").interactable);
	}
}
