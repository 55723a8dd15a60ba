/*
 * Checks the arenas' moving parts, the cameras and the menu effects by starting a round on a
 * chosen world, stepping the engine by single frames or by seconds, and asserting on positions,
 * active flags, audio clips and timers in between. Each assertion depends on how much simulated
 * time has passed since the one before it, so the waits are part of what is being checked.
 * InMondo, Trova and Metti are the shared setup: they start a round, find a component by object
 * name, and place a player at rest. VicinoA and VicinoA2 let vector equality asserts accept a
 * distance tolerance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 20 to 32: the arenas in "Prova"'s worlds, the cameras, and the menus' effects.
public class AreneTest
{
	/// <summary>
	/// Starts a round with cpu set to false on the given world, then advances 4.8 seconds of engine
	/// time before returning its ControllerLivello, so the arena scripts are already running when a
	/// test begins. Calling it again starts a fresh round, which is how a single test moves from
	/// one world to another.
	/// </summary>
	static ControllerLivello InMondo(int mondo)
	{
		var l = PartitaTest.Partita(cpu: false, mondo: mondo);
		Engine.Secondi(4.8f);
		return l;
	}

	static T Trova<T>(string nome) where T : Component => Gioco.Trova<T>(nome);

	/// <summary>
	/// Clearing the Rigidbody velocity makes the moved player start from rest instead of keeping
	/// the speed it had before the jump.
	/// </summary>
	static void Metti(Giocatore p, Vector3 dove)
	{
		p.transform.position = dove;
		p.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	[Fact]
	public void CatapultDropsABoulderFromARandomSpotThatExplodesOnTheFloor()
	{
		InMondo(3);
		var c = Trova<Catapulta>("Catapulta");
		// The first loop waits, for up to 300 frames, until the boulder is hidden, and the second
		// waits until it shows again. This makes the checks start at a fresh throw, whatever phase
		// the catapult was in.
		for (int i = 0; i < 300 && c.masso.activeSelf; i++) Engine.Frame();
		for (int i = 0; i < 300 && !c.masso.activeSelf; i++) Engine.Frame();
		Assert.True(c.masso.activeSelf);
		Assert.Contains(c.posti, p => p.position.x == c.transform.position.x && p.position.z == c.transform.position.z);
		Assert.Equal(8, c.transform.position.y);
		Assert.Equal("catapulta0", c.audio.clip.name);
		// Half a second into the throw, the boulder, which started at height 8, must be between y
		// 3.5 and 4.5. After 0.6 seconds more it must be gone, with the explosion shown on the
		// floor at y 0.5 under the catapult.
		Engine.Secondi(0.5f);
		Assert.InRange(c.masso.transform.position.y, 3.5f, 4.5f);
		Engine.Secondi(0.6f);
		Assert.False(c.masso.activeSelf);
		Assert.True(c.esplosione.activeSelf);
		Assert.Equal(new Vector3(c.transform.position.x, 0.5f, c.transform.position.z), c.esplosione.transform.position);
		Assert.Equal("catapulta1", c.audio.clip.name);
	}

	[Fact]
	public void MineCartRidesTipsAtGiraStartsOverAndKnocksPlayers()
	{
		var l = InMondo(2);
		var k = Trova<MineKart>("Carrello");
		// Rinasci puts the cart at its start with pitch 270. After one second it must be near z -4
		// at x 8. After 2.2 seconds more it must be tipped to pitch 90 and below y 3. Once its z
		// passes -7.9 (the loop allows up to 200 frames), it must be back at the start with pitch
		// 0.
		k.Rinasci(k.inizio.transform.position, new Vector3(270, 0, 0));
		Engine.Secondi(1);
		Assert.InRange(k.transform.position.z, -4.5f, -3.5f);
		Assert.Equal(8, k.transform.position.x, 3);
		Engine.Secondi(2.2f);
		Assert.Equal(90, k.transform.eulerAngles.x, 0);
		Assert.True(k.transform.position.y < 3);
		for (int i = 0; i < 200 && k.transform.position.z > -7.9f; i++) Engine.Frame();
		Assert.Equal(k.inizio.transform.position, k.transform.position, new VicinoA(0.1f));
		Assert.Equal(0, k.transform.eulerAngles.x, 0);

		var p1 = l.giocatori[0];
		k.Rinasci(k.inizio.transform.position, new Vector3(270, 0, 0));
		// The player is placed 1.5 units ahead of the restarted cart and made kinematic. After 0.3
		// seconds, the hit must have set its velocity to magnitude 10.
		Metti(p1, k.transform.position + new Vector3(0.3f, 0, 1.5f));
		p1.GetComponent<Rigidbody>().isKinematic = true;
		Engine.Secondi(0.3f);
		Assert.Equal(10, p1.GetComponent<Rigidbody>().velocity.magnitude, 3);
	}

	[Fact]
	public void MechaArenaClosesOnAPlayerAndReopensAfterItsClip()
	{
		var l = InMondo(4);
		var a = Trova<ArenaMecha>("ArenaMecha");
		var puntatore = Trova<CameraPointer>("CameraPointer");
		// The steps are timed from the frame after player 1 stands at the centre. The arena must
		// then be closed with clip mecha1. At 1.85 s it switches to mecha0 and the camera pointer
		// is off. The pointer is back on at 2.05 s, the arena reopens by 3.15 s, and the green
		// button returns one frame later.
		Metti(l.giocatori[0], new Vector3(0, 0.5f, 0));
		Engine.Frame();
		Assert.False(a.aperto);
		Assert.True(a.bordo.activeSelf && a.salvavita.activeSelf);
		Assert.False(a.pulsanteVerde.activeSelf);
		Assert.Equal("mecha1", a.audio.clip.name);
		Engine.Secondi(1.85f);
		Assert.Equal("mecha0", a.audio.clip.name);
		Assert.True(puntatore.disattivo);
		Engine.Secondi(0.2f);
		Assert.False(puntatore.disattivo);
		Engine.Secondi(1.1f);
		Assert.True(a.aperto);
		Assert.False(a.bordo.activeSelf || a.salvavita.activeSelf);
		Engine.Frame();
		Assert.True(a.pulsanteVerde.activeSelf);
	}

	[Fact]
	public void ShurikenSpawnsTravelsBreaksAndHitsPlayers()
	{
		var l = InMondo(7);
		var s = Trova<Shuriken>("LanciaShuriken");
		float zMin = s.shuriken.transform.position.z;
		// The loop steps frame by frame while the shuriken's z keeps falling and stops at the
		// first frame it rises. This leaves zMin as the lowest z reached before the throw
		// restarts.
		for (int t = 0; t < 250; t++)
		{
			Engine.Frame();
			if (s.shuriken.transform.position.z > zMin) break;
			zMin = s.shuriken.transform.position.z;
		}
		Assert.InRange(zMin, -10.5f, -9);
		Assert.True(s.shuriken.activeSelf);
		// The throw's start is matched by exact position among posIniziali. Starts 0 and 1 must
		// send the small shuriken toward -x, and the others toward +x. A start with no match gives
		// -1, which also falls in the -x case.
		int i = System.Array.FindIndex(s.posIniziali, p => p.position == s.shuriken.transform.position);
		Assert.Equal(i < 2 ? -1 : 1, s.miniShuriken.direzione.x);

		// A player in the path of the next throw is knocked and hurt.
		var p1 = l.giocatori[0];
		for (int t = 0; t < 250 && !s.posIniziali.Any(p => p.position == s.shuriken.transform.position); t++) Engine.Frame();
		Metti(p1, s.shuriken.transform.position + s.miniShuriken.direzione * 2);
		for (int t = 0; t < 50 && p1.vita == 100; t++) Engine.Frame();
		// The damage is 50 scaled by (1 - difesa). For example, a defence of 0.2 leaves 100 - 40 =
		// 60 life.
		Assert.Equal(100 - 50 * (1 - p1.difesa), p1.vita, 3);
		Assert.True(p1.invincibileTimer > 0);
	}

	[Fact]
	public void TeleportSendsThePlayerToTheExitWithItsSpeedAndSwingsTheDoor()
	{
		var l = InMondo(1);
		var t = Trova<Teletrasporto>("Teletrasporto");
		var p1 = l.giocatori[0];
		// Entering at (-6, 0.5, 6) must put the player within 0.3 of the exit at (6, 0.5, 6) on
		// the same frame. The exit door must swing past halfway toward -z by 0.5 s and point
		// straight up 0.8 s later.
		Metti(p1, new Vector3(-6, 0.5f, 6));
		Engine.Frame();
		Assert.Equal(new Vector3(6, 0.5f, 6), p1.transform.position, new VicinoA(0.3f));
		Assert.True(p1.esploso);
		Engine.Secondi(0.5f);
		Assert.True(t.sportelloUscita.transform.forward.z < -0.5f);
		Engine.Secondi(0.8f);
		Assert.Equal(new Vector3(0, 1, 0), t.sportelloUscita.transform.forward, new VicinoA(0.01f));
	}

	[Fact]
	public void TheSeaRisesAndFallsOnItsTimersAndQAndTheRaftRidesIt()
	{
		var l = InMondo(5);
		var z = Trova<Zattera>("Zattera");
		var muovi = z.mareContainer.GetComponent<MuoviSmooth>();
		var p2 = l.giocatori[1];
		Metti(p2, new Vector3(0, 0.5f, 5));
		// Times add up from the moment InMondo returns. There is no sound at 4.5 s and sound at 5
		// s. At 7.5 s the coast is hidden, MuoviSmooth is off and the sound has stopped. At 12.6 s
		// the sea is near y 1, with the raft at the sea's height and player 2 above the raft and
		// unhurt.
		Engine.Secondi(4.5f);
		Assert.False(z.audio.isPlaying);
		Engine.Secondi(0.5f);
		Assert.True(z.audio.isPlaying);
		Engine.Secondi(2.5f);
		Assert.False(z.costa.activeSelf || muovi.enabled || z.audio.isPlaying);
		Engine.Secondi(5.1f);
		Assert.InRange(z.mare.transform.position.y, 0.85f, 1.15f);
		Assert.Equal(z.mare.transform.position.y, z.transform.position.y, 3);
		Assert.True(p2.transform.position.y > z.transform.position.y + 1);
		Assert.Equal(100, p2.vita);

		// Player 1 was left off the raft and must have lost life one frame later. Mouse1 must then
		// make it rise.
		var p1 = l.giocatori[0];
		Engine.Frame();
		Assert.True(p1.vita < 100);
		float y = p1.transform.position.y;
		Gioco.Premi(KeyCode.Mouse1);
		Assert.True(p1.GetComponent<Rigidbody>().velocity.y > 0 || p1.transform.position.y > y);

		// Q must bring the coast back within 1.1 s while MuoviSmooth stays off. Six seconds later
		// the sea is moving again and low, near y -2, and the raft rests at y -1.5.
		Gioco.Premi(KeyCode.Q);
		Engine.Secondi(1.1f);
		Assert.True(z.costa.activeSelf);
		Assert.False(muovi.enabled);
		Engine.Secondi(6);
		Assert.True(muovi.enabled);
		Assert.InRange(z.mare.transform.position.y, -2.2f, -1.8f);
		Assert.Equal(-1.5f, z.transform.position.y, 3);
	}

	[Fact]
	public void WaterSplashesWindPushesCratesRiseAndTheSkyShows()
	{
		// A round on world 5 with no player moved must not make a splash on its first frame. Only
		// after that does a fresh round place player 1 in the water at x -8.
		PartitaTest.Partita(cpu: false, mondo: 5);
		Engine.Frame();
		Assert.Null(GameObject.Find("Schizzo(Clone)"));
		var l = InMondo(5);
		var p1 = l.giocatori[0];
		Metti(p1, new Vector3(-8, 0.5f, 0));
		Engine.Frame();
		var schizzo = GameObject.Find("Schizzo(Clone)");
		Assert.Equal(new Vector3(-8, 0.5f, 0), schizzo.transform.position);
		Assert.True(p1.spruzzi[0].activeSelf);
		Assert.Equal("giocatore14", p1.audio.clip.name);
		Engine.Secondi(0.85f);
		// A Unity object tests false once it has been destroyed, so the splash must be gone within
		// 0.85 s.
		Assert.False(schizzo);

		l = InMondo(1);
		p1 = l.giocatori[0];
		Metti(p1, new Vector3(-6, 0.5f, -6));
		Engine.Secondi(0.1f);
		Assert.True(p1.transform.position.x > -6);

		InMondo(8);
		var cassa = Trova<Cassa>("Cassa");
		// Fire1 is held for exactly one frame. The crate must start by showing its spawn explosion
		// with its mesh hidden. The mesh and shadow return by 0.15 s, and the mesh settles at
		// local y -0.038.
		Input.ImpostaPulsante("Fire1", true);
		Engine.Frame();
		Input.ImpostaPulsante("Fire1", false);
		Assert.True(cassa.esplosioneNascita.activeSelf);
		Assert.False(cassa.cassaMesh.activeSelf);
		Engine.Secondi(0.15f);
		Assert.True(cassa.cassaMesh.activeSelf && cassa.ombra.activeSelf);
		Engine.Secondi(1.1f);
		Assert.Equal(-0.038f, cassa.cassaMesh.transform.localPosition.y, 3);

		InMondo(0);
		Assert.True(GameObject.Find("Cielo").activeSelf);
	}

	[Fact]
	public void CamerasFollowTheMidpointOrPlayerOneAndKeepTheirAxes()
	{
		var l = InMondo(0);
		var p = Trova<CameraPointer>("CameraPointer");
		// With the players at x -4 and +4, the pointer must settle on their midpoint (0, 2).
		// Sfondo must follow its x at local z 20, and the main camera must sit 10 units behind the
		// pointer on z.
		Metti(l.giocatori[0], new Vector3(-4, 0.5f, 2));
		Metti(l.giocatori[1], new Vector3(4, 0.5f, 2));
		Engine.Secondi(4);
		Assert.Equal(0, p.transform.position.x, 1);
		Assert.Equal(2, p.transform.position.z, 1);
		Assert.InRange(Camera.main.orthographicSize, 6.8f, 7f);
		Assert.Equal(p.transform.position.x, Trova<Transform>("Sfondo").localPosition.x, 3);
		Assert.Equal(20, Trova<Transform>("Sfondo").localPosition.z);
		Assert.Equal(p.transform.position + new Vector3(0, 0, -10), Camera.main.transform.position, new VicinoA(0.01f));

		// With cameraGiocatore set, the pointer follows player 1 alone. The player is held
		// kinematic at y 30, yet the pointer must stop at y 10 and the camera must turn to yaw
		// 342.
		l.giocatori[0].transform.position = new Vector3(-9, 30, 2);
		l.giocatori[0].GetComponent<Rigidbody>().isKinematic = true;
		p.cameraGiocatore = true;
		Engine.Secondi(4);
		Assert.Equal(-9, p.transform.position.x, 1);
		Assert.Equal(10, p.transform.position.y, 1);
		Assert.Equal(p.transform.position.y, Trova<Transform>("Sfondo").localPosition.y, 3);
		Assert.Equal(-9, Camera.main.transform.position.x, 1);
		Assert.Equal(360 - 18, Camera.main.transform.eulerAngles.y, 0);

		p.cameraGiocatore = false;
		l.giocatori[0].GetComponent<Rigidbody>().isKinematic = false;
		Metti(l.giocatori[0], new Vector3(-9, 0.5f, -9));
		Metti(l.giocatori[1], new Vector3(9, 0.5f, 9));
		Engine.Secondi(4);
		Assert.Equal(9, Camera.main.orthographicSize);
		// With the players 18 apart on each axis, the size had settled at 9. Once DisattivaFov(-1)
		// has started, a size set by hand must stay at 12 for a second.
		p.StartCoroutine(p.DisattivaFov(-1));
		Camera.main.orthographicSize = 12;
		Engine.Secondi(1);
		Assert.Equal(12, Camera.main.orthographicSize);

		var etichetta = Trova<Transform>("Etichetta");
		var mesh = l.giocatori[0].mesh.transform;
		// The label must keep yaw 0 while copying the mesh's pitch, even after the mesh is turned
		// to yaw 120.
		mesh.eulerAngles = new Vector3(10, 120, 0);
		Engine.Frame();
		Assert.True(mesh.eulerAngles.y > 10);
		Assert.Equal(0, etichetta.eulerAngles.y, 1);
		Assert.Equal(mesh.eulerAngles.x, etichetta.eulerAngles.x, 1);
	}

	static Transform Menu(string nome) => GameObject.Find(nome).transform;

	[Fact]
	public void MenuMotionEffectsPulseSpinSwingShakeAndScroll()
	{
		Gioco.Menu("MenuHome");
		Engine.Secondi(1);
		// One second into MenuHome, the logo and subtitle must be at scales 1.2 and 1.1, the frame
		// at 220 by 60, and the flag at yaw 20.
		Assert.Equal(1.2f, Menu("Logo").localScale.x, 2);
		Assert.Equal(1.1f, Menu("Sottotitolo").localScale.y, 2);
		Assert.Equal(new Vector2(220, 60), Menu("Riquadro").GetComponent<RectTransform>().sizeDelta, new VicinoA2(0.5f));
		Assert.Equal(20, Menu("Bandiera").localEulerAngles.y, 0);
		float stella = Menu("Stella").eulerAngles.y;
		Engine.Secondi(0.5f);
		// A 45 degree turn in half a second means the star spins at 90 degrees per second. The
		// cloud's x must equal sin(2t) at the current time.
		Assert.Equal(stella + 45, Menu("Stella").eulerAngles.y, 0);
		Assert.Equal(Mathf.Sin(Time.time * 2), Menu("Nuvola").localPosition.x, 3);
		Engine.Secondi(3.1f);
		Assert.InRange(Menu("Logo").GetComponent<Ingrandisci>().gradi, 0, 90);
		Assert.InRange(Menu("Bandiera").GetComponent<RotazioneOscilla>().gradi, 0, 90);

		Gioco.Menu("MenuPlay");
		var shop = Gioco.Trova<GestoreShop>("Shop");
		Gioco.Controller().bulloni = 600;
		// With the time scale at 0, the shop layout must still grow from 0 to full size in 0.35 s,
		// which only passes if that animation ignores the time scale. The scale is then set back
		// to 1 so later waits move the game again.
		Time.timeScale = 0;
		shop.ApriMenuCappelli();
		Assert.Equal(0, shop.layout.transform.localScale.x);
		Engine.Secondi(0.35f);
		Assert.Equal(Vector3.one, shop.layout.transform.localScale);
		Time.timeScale = 1;

		InMondo(5);
		var mare = Trova<Renderer>("Mare");
		// The sea texture must scroll at 0.1 units per second. The lamp's rotation z must follow
		// 0.2 sin(2t), checked to one decimal.
		Assert.Equal(Time.time * 0.1f, mare.material.GetTextureOffset("_MainTex").x, 3);
		InMondo(6);
		var lampada = Trova<Transform>("Lampadario");
		Assert.Equal(0.2f * Mathf.Sin(Time.time * 2), lampada.localRotation.z, 1);
	}

	[Fact]
	public void BlinksAndTimersToggleOnTheirClocksAndTheFaderFadesInAndOut()
	{
		Gioco.Menu("MenuHome");
		var freccia = Trova<Renderer>("Freccia");
		var fader = Trova<GUITexture>("Fader");
		// The fader starts partly opaque and the arrow visible. The arrow must be hidden at 1.6 s
		// and shown again at 2.12 s, and by 3.12 s the fader must be off and fully transparent.
		Assert.InRange(fader.color.a, 0.7f, 0.99f);
		Assert.True(freccia.enabled);
		Engine.Secondi(1.6f);
		Assert.False(freccia.enabled);
		Engine.Secondi(0.52f);
		Assert.True(freccia.enabled);
		Engine.Secondi(1);
		Assert.False(fader.enabled);
		Assert.Equal(0, fader.color.a);

		var f = fader.GetComponent<ScreenFader>();
		// EndScene is called again on each frame, up to 200 frames, until level 0 is loaded. That
		// level must be the boot level, with no errors logged.
		for (int i = 0; i < 200 && Application.loadedLevel != 0; i++) { f.EndScene(); Engine.Frame(); }
		Assert.Equal(Livelli.Boot, Application.loadedLevelName);
		Assert.Empty(Engine.errori);

		var l = InMondo(0);
		var p1 = l.giocatori[0];
		// With munizioneGhiaccio set, Mouse3 throws the frozen orb. The orb must still be shown at
		// 2.9 s and gone by 3.1 s.
		p1.munizioneGhiaccio = true;
		Engine.Secondi(0.2f);
		Gioco.Premi(KeyCode.Mouse3);
		Assert.True(p1.frozenOrbObj.activeSelf);
		Engine.Secondi(2.9f);
		Assert.True(p1.frozenOrbObj.activeSelf);
		Engine.Secondi(0.2f);
		Assert.False(p1.frozenOrbObj.activeSelf);

		// After the mine has been active for 3.1 s, its lights must be on with exactly one object
		// lit, and that object must go dark within 0.32 s.
		var luci = p1.minaObj.GetComponent<Mina>().scriptAccensione;
		p1.minaObj.SetActive(true);
		Engine.Secondi(3.1f);
		Assert.True(luci.attivo);
		Assert.Single(luci.oggetti, o => o.renderer.enabled);
		var acceso = luci.oggetti.First(o => o.renderer.enabled);
		Engine.Secondi(0.32f);
		Assert.False(acceso.renderer.enabled);
	}

	[Fact]
	public void PlatformFiltersAndTheFpsCounter()
	{
		Gioco.Menu("MenuHome");
		// On the default setup only SoloPC is kept. Setting Android and a pad in the prima
		// callback, before the boot, reverses all three. After 0.6 s the FPS text must read 50
		// with two decimals.
		Assert.Null(GameObject.Find("SoloAndroid"));
		Assert.NotNull(GameObject.Find("SoloPC"));
		Assert.Null(GameObject.Find("SoloJoystick"));
		var fps = Trova<GUIText>("FPS");
		Engine.Secondi(0.6f);
		Assert.Equal((50f).ToString("f2"), fps.text);

		Gioco.Menu("MenuHome", prima: () => { Application.platform = RuntimePlatform.Android; Input.ImpostaJoystick("pad"); });
		Assert.NotNull(GameObject.Find("SoloAndroid"));
		Assert.Null(GameObject.Find("SoloPC"));
		Assert.NotNull(GameObject.Find("SoloJoystick"));

		// An FPS component on an object built without text must disable itself on its first frame.
		Engine.Costruisci(() => Livelli.Oggetto("SenzaTesto").AddComponent<FPS>());
		Engine.Frame();
		Assert.False(Trova<FPS>("SenzaTesto").enabled);
	}

	[Fact]
	public void HovercraftThrustsBoostsAndRecharges()
	{
		InMondo(1);
		var h = Trova<Player>("Hovercraft");
		var h2 = Trova<Player>("Hovercraft2");
		// Player 2's axes must move Hovercraft2 left and forward while Hovercraft stays at x 0.
		// Horizontal then moves the first hovercraft right.
		Input.ImpostaAsse("HorizontalPlayer2", -1);
		Input.ImpostaAsse("VerticalPlayer2", 1);
		Engine.Secondi(1);
		Assert.True(h2.transform.position.x < 3.5f && h2.transform.position.z > -7.5f);
		Assert.Equal(0, h.transform.position.x, 3);
		Input.ImpostaAsse("HorizontalPlayer2", 0);
		Input.ImpostaAsse("VerticalPlayer2", 0);
		Input.ImpostaAsse("Horizontal", 1);
		Engine.Secondi(1);
		Assert.True(h.transform.position.x > 0.5f);
		Assert.Equal(1, h.potenza);
		Engine.Secondi(1.1f);
		Assert.True(h.canBoost);
		// Boosting spends canBoost and raises velMax from 4 to 8 for about a second. canBoost must
		// still be false when velMax drops, and true again one second after that.
		Input.ImpostaPulsante("Fire1", true);
		Engine.Frame();
		Input.ImpostaPulsante("Fire1", false);
		Assert.False(h.canBoost);
		Assert.Equal(8, h.velMax);
		Engine.Secondi(1.05f);
		Assert.Equal(4, h.velMax);
		Assert.False(h.canBoost);
		Engine.Secondi(1);
		Assert.True(h.canBoost);
		Input.ImpostaAsse("Horizontal", 0);
	}

	/// <summary>
	/// Two vectors count as equal when their distance is at most d. The hash is the same for every
	/// vector, so the decision always rests on Equals.
	/// </summary>
	class VicinoA : System.Collections.Generic.IEqualityComparer<Vector3>
	{
		readonly float d;
		public VicinoA(float d) { this.d = d; }
		public bool Equals(Vector3 a, Vector3 b) => (a - b).magnitude <= d;
		public int GetHashCode(Vector3 v) => 0;
	}

	class VicinoA2 : System.Collections.Generic.IEqualityComparer<Vector2>
	{
		readonly float d;
		public VicinoA2(float d) { this.d = d; }
		/// <summary>
		/// a is widened to a Vector3 with z 0, so the distance is measured in the xy plane.
		/// </summary>
		public bool Equals(Vector2 a, Vector2 b) => ((Vector3)a - b).magnitude <= d;
		public int GetHashCode(Vector2 v) => 0;
	}
}
