/*
 * Drives the menus level by level. Each test boots with Gioco.Menu or Gioco.Avvia, moves between
 * levels with Gioco.Vai, calls the handlers that the menu buttons call, and checks the
 * Controller's fields along with the texts, sliders and objects that show them. Rewards, rank-ups
 * and shop animations are tweened, so many checks depend on simulated seconds passing. InMenuPlay,
 * InTournament and InFreePlay bring the game to one menu. An optional prima callback runs before
 * the boot to set the language or the platform.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 3 to 11: the menus, through their levels and the handlers their buttons call.
public class MenuTest
{
	static Controller InMenuPlay(System.Action prima = null)
	{
		return Gioco.Menu("MenuPlay", prima: prima);
	}

	[Fact]
	public void MenuPlayPoursPendingExpAndBoltsAndRanksUpOnAFullBar()
	{
		var c = InMenuPlay();
		var slider = Gioco.Trova<Slider>("SliderExp");
		Assert.Equal(5, slider.maxValue);
		Assert.Equal("5", Gioco.Trova<Text>("EXPnecessaria").text);
		// The reward of 4 exp and 3 bolts must fill the bar over about 1.5 s. The bolts must reach
		// 3 after one second, and LayoutMenuPlay must be gone by the end.
		c.PrendiRicompensaPredefinita(4, 3);
		Engine.Frame();
		Assert.True(GameObject.Find("LayoutMenuPlay").activeSelf);
		Engine.Secondi(1);
		Assert.InRange(slider.value, 2.9f, 3.1f);
		Assert.Equal(3, c.bulloni);
		Assert.Equal("3", Gioco.Trova<Text>("ScrittaBulloni").text);
		Engine.Secondi(0.5f);
		Assert.InRange(slider.value, 3.9f, 4.1f);
		Assert.Null(GameObject.Find("LayoutMenuPlay"));

		// The bar holds 5 at rank 0, so 4 + 2 overflows it. The rank must become 1, the bar
		// maximum 7, and the rank-up fire must show.
		c.AggiungiExp(2);
		Engine.Secondi(1);
		Assert.Equal(1, c.rank);
		Assert.Equal("1", Gioco.Trova<Text>("RankNum").text);
		Assert.Equal(7, slider.maxValue);
		Assert.True(GameObject.Find("FuocoRankUp").GetComponent<FuocoRank>().fuocoRankUp.activeSelf);
		Assert.Empty(Engine.errori);
	}

	[Fact]
	public void TweenedExpRewardsAndPurchasesFeedTheBar()
	{
		var c = InMenuPlay();
		var slider = Gioco.Trova<Slider>("SliderExp");
		float prima = slider.value;
		// The bar must rise gradually, roughly halfway after 0.5 s and fully after 1.1 s.
		c.AumentaExp(2);
		Engine.Secondi(0.5f);
		Assert.InRange(slider.value, prima + 0.5f, prima + 1.5f);
		Engine.Secondi(0.6f);
		Assert.Equal(prima + 2, slider.value, 2);

		// Starting from the 0 bolts of a fresh boot, the bolt reward and the purchase must add up
		// to 9 + 100 = 109.
		c.expReward = 6; c.bulloniReward = 9;
		c.PrendiRicompensa();
		c.CompraBulloni(100);
		Engine.Secondi(0.4f);
		Assert.Equal(109, c.bulloni);
	}

	[Fact]
	public void MenuPlayFallsBackToAnOwnedHatAndCharacter()
	{
		var c = Gioco.Menu("MenuHome");
		c.cappelliOwned[3] = true;
		// Neither hat 5 nor character 6 is owned, so entering MenuPlay must switch to the owned
		// hat 3 and to character 0.
		c.cappello = 5;
		c.personaggio = 6;
		Gioco.Vai("MenuPlay");
		Assert.Equal(3, c.cappello);
		Assert.Equal(0, c.personaggio);
	}

	/// <summary>
	/// Boots to MenuHome, optionally in Italian, sets the round, and then enters MenuTournament,
	/// which picks the challenge for that round.
	/// </summary>
	static Controller InTournament(int round, bool italiano = false)
	{
		var c = Gioco.Menu("MenuHome", prima: () => { if (italiano) Application.systemLanguage = SystemLanguage.Italian; });
		c.round = round;
		Gioco.Vai("MenuTournament");
		return c;
	}

	[Fact]
	public void TournamentChallengeFollowsTheRound()
	{
		var c = InTournament(3);
		Assert.Equal("3", Gioco.Trova<Text>("NumRound").text);
		Assert.InRange(c.difficoltaTournament, 0.03f, 0.33f);
		Assert.Equal(4, c.personaggioAvversario);
		Assert.Equal(4, c.cappelloAvversario);
		Assert.Equal(4, c.mondoTournament);
		// Both rewards are 7 * (1 + difficulty) + 0.3, truncated. For example, difficulty 0.2
		// gives 8.7 and so 8. The CPU skill shows tenths of the difficulty, so 0.2 shows as 2.
		int reward = (int)(7 * (1 + c.difficoltaTournament) + 0.3f);
		Assert.Equal("" + reward, Gioco.Trova<Text>("ExpReward").text);
		Assert.Equal("" + reward, Gioco.Trova<Text>("BulloniReward").text);
		Assert.Equal("" + (int)(c.difficoltaTournament * 10), Gioco.Trova<Text>("CPUskill").text);
		Assert.True(c.tournament && !c.freePlay);
		Assert.NotEqual("", Gioco.Trova<Text>("ScrittaBonus").text);
		Assert.StartsWith("Win", Gioco.Trova<Text>("ScrittaBonus").text);
		// The bonus text mentions "using" only when questBonus is 10 or more.
		Assert.Equal(c.questBonus < 10, !Gioco.Trova<Text>("ScrittaBonus").text.Contains("using"));
		var avversario = Gioco.Trova<Pupazzo>("PupazzoAvversario");
		Assert.Equal("Personaggio4", avversario.meshVera.GetComponent<SkinnedMeshRenderer>().sharedMesh.name);
		Assert.True(avversario.meshCappelli[4].activeSelf);
		Engine.Frame();
		Assert.True(GameObject.Find("Arena4").activeSelf);
		Assert.Equal(1, GameObject.Find("Mondi").GetComponent<MondoSelect>().mondi.Count(m => m.activeSelf));
		Assert.True(Gioco.Trova<Button>("PulsanteGioca").interactable);
		Assert.Empty(Engine.errori);
	}

	[Fact]
	public void ARoundGivesTheSameChallengeEachTimeAndLateRoundsDrawFromTheSeededSequence()
	{
		var c = InTournament(20);
		var primo = (c.difficoltaTournament, c.questBonus, c.personaggioAvversario, c.cappelloAvversario, c.mondoTournament);
		// Reseeding Random and entering the menu again must give the same tuple, so the challenge
		// does not depend on the random state at the moment of entry.
		Random.seed = 99;
		Gioco.Vai("MenuTournament");
		Assert.Equal(primo, (c.difficoltaTournament, c.questBonus, c.personaggioAvversario, c.cappelloAvversario, c.mondoTournament));
		Assert.InRange(c.difficoltaTournament, 0.2f, 0.5f);
		Assert.InRange(c.expReward, 10, 12);
	}

	[Fact]
	public void TrainingRoundIsFixedAndPlayableAndSpeaksItalian()
	{
		// Round -1 is training. It has difficulty 0, opponent 7 with hat 7 on world 0, and a label
		// in the system language.
		var c = InTournament(-1, italiano: true);
		Assert.Equal("ALLENAMENTO", Gioco.Trova<Text>("NumRound").text);
		Assert.Equal(0, c.difficoltaTournament);
		Assert.Equal((7, 7, 0), (c.personaggioAvversario, c.cappelloAvversario, c.mondoTournament));
		Assert.Equal("0", Gioco.Trova<Text>("CPUskill").text);
		Assert.True(Gioco.Trova<Button>("PulsanteGioca").interactable);
		Assert.StartsWith("Vinci", Gioco.Trova<Text>("ScrittaBonus").text);

		InTournament(-1);
		Assert.Equal("TRAINING", Gioco.Trova<Text>("NumRound").text);
		Gioco.Premi(KeyCode.Escape);
		Assert.Equal("MenuHome", Application.loadedLevelName);
	}

	[Fact]
	public void FreePlayStaysLockedInMenuHomeUntilTheFirstRound()
	{
		var c = Gioco.Menu("MenuHome");
		Assert.False(Gioco.Trova<Button>("PulsanteMenuFreePlay").interactable);
		Assert.True(Gioco.Trova<Button>("PulsanteMenuTournament").interactable);
		// At the boot round of -2, free play is locked. Setting the round to 0 and reloading
		// MenuHome unlocks it.
		c.round = 0;
		Gioco.Vai("MenuHome");
		Assert.True(Gioco.Trova<Button>("PulsanteMenuFreePlay").interactable);
	}

	static FreePlayController InFreePlay(out Controller c)
	{
		c = Gioco.Menu("MenuFreePlay");
		return Gioco.Trova<FreePlayController>("FreePlay");
	}

	[Fact]
	public void FreePlaySetupTogglesTheSelectorAndStepsSkillWorldAndLives()
	{
		var f = InFreePlay(out var c);
		var skill = Gioco.Trova<Text>("CPUskill");
		Assert.Equal("5", skill.text);
		Assert.Equal("x2", Gioco.Trova<Text>("ScrittaVite").text);
		Assert.True(c.freePlay && c.freePlayCPU);

		// Turning the CPU toggle off makes it non-interactive until the selector has hidden,
		// within 0.12 s. Turning it back on shows the selector at full height by 0.4 s.
		f.cpuToggle.isOn = false;
		f.CambiaGiocatore();
		Assert.False(c.freePlayCPU);
		Assert.False(f.cpuToggle.interactable);
		Engine.Secondi(0.12f);
		Assert.False(f.selettoreDifficolta.activeSelf);
		Assert.True(f.cpuToggle.interactable);
		f.cpuToggle.isOn = true;
		f.CambiaGiocatore();
		Engine.Secondi(0.4f);
		Assert.True(f.selettoreDifficolta.activeSelf && c.freePlayCPU);
		Assert.Equal(1, f.selettoreDifficolta.transform.localScale.y, 3);

		// Each step changes difficoltaFreePlay by a tenth, clamped to the range 0 to 1. Eight
		// steps down from 6 stop at 0, and twelve steps up stop at 1.
		f.CambiaSkillCPU(1);
		Assert.Equal("6", skill.text);
		Assert.Equal(1f / 6, skill.color.g, 4);
		for (int i = 0; i < 8; i++) f.CambiaSkillCPU(-1);
		Assert.Equal(0, c.difficoltaFreePlay);
		Assert.Equal("0", skill.text);
		for (int i = 0; i < 12; i++) f.CambiaSkillCPU(1);
		Assert.Equal(1, c.difficoltaFreePlay);

		// The world index wraps over 9 worlds, so 8 + 1 gives 0 and 0 - 1 gives 8. After a frame,
		// only that world must be shown.
		c.mondoFreePlay = 8;
		f.CambiaMondo(1);
		Assert.Equal(0, c.mondoFreePlay);
		f.CambiaMondo(-1);
		Assert.Equal(8, c.mondoFreePlay);
		Engine.Frame();
		var mondi = f.mondoSelect.mondi;
		Assert.True(mondi[8].activeSelf);
		Assert.Equal(1, mondi.Count(m => m.activeSelf));

		// Lives start shown as x2, and adding 9 shows x10. Taking away 20 must stop viteFreePlay
		// at 0 rather than going negative.
		f.AddVite(9);
		Assert.Equal("x10", f.scrittaVite.text);
		f.AddVite(-20);
		Assert.Equal(0, c.viteFreePlay);
		Assert.Empty(Engine.errori);
		Gioco.Premi(KeyCode.Escape);
		Assert.Equal("MenuHome", Application.loadedLevelName);
	}

	[Fact]
	public void FreePlayStartsOnARandomWorldAndShowsIt()
	{
		var c = Gioco.Menu("MenuHome");
		var visti = new System.Collections.Generic.HashSet<int>();
		// Six entries must land on at least three different worlds, and each must show the world
		// it picked. The Controller is then destroyed and free play is entered again, so
		// MondoSelect and Pupazzo must log no errors without it.
		for (int i = 0; i < 6; i++)
		{
			Gioco.Vai("MenuFreePlay");
			visti.Add(c.mondoFreePlay);
			Assert.True(Gioco.Trova<MondoSelect>("Mondi").mondi[c.mondoFreePlay].activeSelf);
		}
		Assert.True(visti.Count > 2);

		Object.Destroy(c.gameObject);
		Gioco.Vai("MenuFreePlay");
		Engine.Secondi(0.1f);
		Assert.DoesNotContain(Engine.errori, e => e.Contains("MondoSelect") || e.Contains("Pupazzo"));
	}

	[Fact]
	public void PupazzoWrapsSkipsUnownedShowsBuyMenusBarsAndIdleAnimations()
	{
		var c = InMenuPlay();
		var p = Gioco.Trova<Pupazzo>("PUPAZZO");
		c.cappello = 0;
		// Plain stepping wraps even over unowned entries. Hats wrap over 20, so 0 - 1 gives 19,
		// and characters wrap over 8, so 0 - 1 gives 7. An unowned character opens its buy menu.
		// The first bar's green length is 0.1 * (2.4 - 0.12 + 0.04) = 0.232.
		p.CambiaCappello(-1);
		Assert.Equal(19, c.cappello);
		p.CambiaCappello(1);
		Assert.Equal(0, c.cappello);
		p.CambiaPersonaggio(-1);
		Assert.Equal(7, c.personaggio);
		Engine.Frame();
		Assert.Equal("Personaggio7", p.meshVera.GetComponent<SkinnedMeshRenderer>().sharedMesh.name);
		Assert.True(p.menuCompraPersonaggio.activeSelf);
		Assert.False(p.menuCompraCappello.activeSelf);
		Assert.Equal(c.lunghezzaVerde[0], p.barre[0].fillAmount);
		Assert.Equal(0.1f * (0.8f * 3 - 3 * 0.04f + 0.04f), c.lunghezzaVerde[0], 4);
		p.CambiaPersonaggio(1);
		Assert.Equal(0, c.personaggio);

		c.cappello = 5;
		Engine.Frame();
		Assert.Equal(0.532f, p.barre[1].fillAmount);
		c.cappello = 2;
		Engine.Frame();
		Assert.True(p.meshCappelli[2].activeSelf);
		Assert.Equal(1, p.meshCappelli.Count(h => h.activeSelf));
		Assert.True(p.menuCompraCappello.activeSelf);

		// The free play variants skip unowned entries. With hats 0 and 4 owned, stepping goes from
		// 0 to 4 and back to 0. With characters 0 and 3 owned, stepping back from 0 lands on 3.
		c.cappelliOwned[4] = true;
		c.cappello = 0;
		p.CambiaCappelliFreePlay(1);
		Assert.Equal(4, c.cappello);
		p.CambiaCappelliFreePlay(1);
		Assert.Equal(0, c.cappello);
		p.CambiaCappelliFreePlay(-1);
		Assert.Equal(4, c.cappello);
		c.personaggiOwned[3] = true;
		p.CambiaPersonaggioFreePlay(-1);
		Assert.Equal(3, c.personaggio);

		// Idle must give way to Vittoria or Schivata after about 5 s and return 2 s later. A
		// slider value of -90 must turn the model to yaw 90.
		Assert.True(p.animation.IsPlaying("Idle"));
		Engine.Secondi(5.1f);
		Assert.True(p.animation.IsPlaying("Vittoria") || p.animation.IsPlaying("Schivata"));
		Engine.Secondi(2);
		Assert.True(p.animation.IsPlaying("Idle"));

		p.slider.value = -90;
		Engine.Secondi(8);
		Assert.InRange(p.transform.eulerAngles.y, 85, 95);
		Engine.Secondi(2);
		Assert.InRange(p.transform.eulerAngles.y, 89, 91);
	}

	[Fact]
	public void CasualeTuttiPicksItsOwnLookAndPlayer2PreviewPicksAnOwnedOne()
	{
		Gioco.Menu("MenuHome");
		var casuale = Gioco.Trova<Pupazzo>("PupazzoCasuale");
		Assert.False(casuale.slider.gameObject.activeSelf);
		Assert.NotNull(casuale.meshVera.GetComponent<SkinnedMeshRenderer>().sharedMesh);

		var c = Gioco.Controller();
		c.personaggiOwned[5] = true;
		Gioco.Vai("MenuFreePlay");
		// With characters 0 and 5 owned, player 2's preview must pick one of those two and hat 0.
		Assert.Contains(c.personaggio2, new[] { 0, 5 });
		Assert.Equal(0, c.cappello2);
	}

	[Fact]
	public void ShopSellsWhatIsAffordableAndEscapeClosesItsMenus()
	{
		var c = InMenuPlay();
		var shop = Gioco.Trova<GestoreShop>("Shop");
		var p = Gioco.Trova<Pupazzo>("PUPAZZO");
		// Out of 600 bolts, hat 6 costs 500, and buying it closes both buy menus. With only 100
		// left, ApriMenuCorpi opens menuPochiSoldi instead. Character 2 costs all of 1000. Escape
		// must close whichever menus are open.
		c.bulloni = 600;
		c.cappello = 6;
		Engine.Frame();
		Assert.True(p.menuCompraCappello.activeSelf);
		shop.ApriMenuCappelli();
		Assert.True(shop.menuCompraCappelli.activeSelf && shop.layout.activeSelf);
		shop.CompraCappello();
		Assert.True(c.cappelliOwned[6]);
		Assert.Equal(100, c.bulloni);
		Assert.False(p.menuCompraCappello.activeSelf);
		Assert.False(shop.layout.activeSelf);

		c.personaggio = 2;
		shop.ApriMenuCorpi();
		Assert.True(shop.menuPochiSoldi.activeSelf);
		Assert.False(shop.menuCompraCorpi.activeSelf);
		c.bulloni = 1000;
		shop.ApriMenuCorpi();
		Assert.True(shop.menuCompraCorpi.activeSelf);
		shop.CompraCorpo();
		Assert.True(c.personaggiOwned[2]);
		Assert.Equal(0, c.bulloni);

		shop.ApriMenuCorpi();
		shop.ApriMenuCappelli();
		Gioco.Premi(KeyCode.Escape);
		Assert.False(shop.menuPochiSoldi.activeSelf || shop.layout.activeSelf);
	}

	[Fact]
	public void SettingsShowAndWriteCameraInvertedAndMusic()
	{
		var c = InMenuPlay();
		var s = Gioco.Trova<GestoreSetting>("Impostazioni");
		Assert.True(s.toggleCamera.isOn);
		Assert.False(s.toggleMusica.isOn);
		// The camera toggle shows the opposite of cameraGiocatore, and CambiaMusica reads it. The
		// music toggle maps straight onto noMusica through CambiaMusica2, and the music source is
		// muted one frame later.
		s.toggleCamera.isOn = false;
		s.CambiaMusica();
		Assert.True(c.cameraGiocatore);
		s.toggleMusica.isOn = true;
		s.CambiaMusica2();
		Engine.Frame();
		Assert.True(c.noMusica && c.musica.mute);
	}

	[Fact]
	public void RemappingTakesTheNextKeyAndEscapeWaitsForTheScan()
	{
		InMenuPlay();
		var comandi = Gioco.Trova<InputManagerMio>("Comandi");
		var etichetta = Gioco.Trova<Text>("TastoFire1_P2");
		Assert.Equal("Keypad0", etichetta.text);
		// During a scan, Escape is taken as the new key instead of leaving the menu, so the level
		// stays MenuPlay and the layout closes. The next remap takes K, and holding K must drive
		// the binding. Default brings Keypad0 back after a frame.
		comandi.Rimappa("Fire1_P2");
		Engine.Frame();
		Assert.True(cInput.scanning);
		Assert.True(comandi.layout.activeSelf);
		Gioco.Premi(KeyCode.Escape);
		Assert.Equal("MenuPlay", Application.loadedLevelName);
		Assert.Equal("Escape", cInput.GetText("Fire1_P2"));
		Assert.False(comandi.layout.activeSelf);

		comandi.Rimappa("Fire1_P2");
		Gioco.Premi(KeyCode.K);
		Assert.Equal("K", etichetta.text);
		Input.ImpostaTasto(KeyCode.K, true);
		Engine.Frame();
		Assert.True(cInput.GetKey("Fire1_P2"));
		Input.ImpostaTasto(KeyCode.K, false);
		comandi.Default();
		Engine.Frame();
		Assert.Equal("Keypad0", etichetta.text);

		Gioco.Premi(KeyCode.Escape);
		Assert.Equal("MenuHome", Application.loadedLevelName);

		// Remapping must also update the label in a freshly loaded MenuPlay, not only in the first
		// one.
		InMenuPlay();
		Gioco.Trova<InputManagerMio>("Comandi").Rimappa("Fire1_P2");
		Gioco.Premi(KeyCode.K);
		Assert.Equal("K", Gioco.Trova<Text>("TastoFire1_P2").text);
	}

	[Fact]
	public void UiButtonsSoundChangeLevelAndQuitSaving()
	{
		var prefs = Gioco.NuovoFilePrefs();
		var c = Gioco.Avvia(prefs);
		Engine.Secondi(1.1f);
		var pulsante = Gioco.Trova<PulsanteUI>("PulsanteMenuPlay");
		// With a Controller present, the button plays the Controller's clips, pulsante0 and
		// pulsante1. Changing level resets timeScale to 1, and "Ripeti" reloads the current level,
		// destroying its old objects. Esci ends the engine after saving, which a new boot on the
		// same prefs file proves by reading 77 bolts.
		pulsante.PulsanteGiu();
		Assert.Equal("pulsante0", c.audio.clip.name);
		Assert.True(c.audio.isPlaying);
		pulsante.PulsanteSu();
		Assert.Equal("pulsante1", c.audio.clip.name);
		Time.timeScale = 0.5f;
		pulsante.PulsanteCambiaLivello("MenuPlay");
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("MenuPlay", Application.loadedLevelName);
		var vecchio = GameObject.Find("Titolo");
		Gioco.Trova<PulsanteUI>("PulsanteFreePlay").PulsanteCambiaLivello("Ripeti");
		Engine.Frame();
		Assert.Equal("MenuPlay", Application.loadedLevelName);
		Assert.False(vecchio);

		c.bulloni = 77;
		Gioco.Trova<PulsanteUI>("PulsanteFreePlay").Esci();
		Assert.True(Engine.finito);
		Assert.Equal(77, Gioco.Avvia(prefs).bulloni);
	}

	[Fact]
	public void UiButtonsWithoutAControllerUseTheirOwnClipsAndLoadLevels()
	{
		// Without a boot, there is no Controller. A lone button in an empty scene must use its own
		// clips, Solo0 and Solo1, and must still reset timeScale and load the level.
		Engine.Reimposta();
		Livelli.Registra();
		Engine.Costruisci(() => Livelli.Pulsante("Solo"));
		Engine.Frame();
		var p = Gioco.Trova<PulsanteUI>("Solo");
		p.PulsanteGiu();
		Assert.Equal("Solo0", p.audio.clip.name);
		p.PulsanteSu();
		Assert.Equal("Solo1", p.audio.clip.name);
		Time.timeScale = 0;
		p.PulsanteCambiaLivello("MenuHome");
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("MenuHome", Application.loadedLevelName);
	}

	[Fact]
	public void ThreeDButtonsHoverAndLoadAfterOneSecondIgnoringLaterClicks()
	{
		Gioco.Avvia();
		Engine.Secondi(1.1f);
		var p = Gioco.Trova<PulsanteNONGui>("Pulsante3D");
		var originale = p.renderer.material;
		// Holding Mouse0 over the screen centre swaps in materialHover. Releasing it restores the
		// material and disables the button. The level must load about one second after the
		// release, and a click made halfway through is ignored.
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Input.ImpostaTasto(KeyCode.Mouse0, true);
		Engine.Frame();
		Assert.Same(p.materialHover, p.renderer.material);
		Input.ImpostaTasto(KeyCode.Mouse0, false);
		Engine.Frame();
		Assert.Same(originale, p.renderer.material);
		Assert.True(p.disattivato);
		Engine.Secondi(0.5f);
		Gioco.Premi(KeyCode.Mouse0);
		Assert.Equal("MenuHome", Application.loadedLevelName);
		Engine.Secondi(0.6f);
		Assert.Equal("MenuPlay", Application.loadedLevelName);
		Assert.Empty(Engine.errori);
	}

	// The screen point over a MenuHome 3D button at world x (the camera sees 10 units high from x 0).
	static Vector2 Sopra(float x) => new Vector2(Screen.width * (0.5f + x * Screen.height / (10f * Screen.width)), Screen.height / 2);

	[Fact]
	public void ThreeDButtonsAnswerTouchesOnAndroidAndCanQuitOrMoveTheCamera()
	{
		Gioco.Avvia(prima: () => Application.platform = RuntimePlatform.Android);
		Engine.Secondi(1.1f);
		var p = Gioco.Trova<PulsanteNONGui>("Pulsante3D");
		// On Android, touches stand in for the mouse: Began hovers and Ended clicks. The button at
		// world x -4 slides the camera to x 20 without loading a level, and the one at x 4 quits.
		Input.ImpostaTocchi(new Touch { position = Sopra(0), phase = TouchPhase.Began });
		Engine.Frame();
		Assert.Same(p.materialHover, p.renderer.material);
		Input.ImpostaTocchi(new Touch { position = Sopra(0), phase = TouchPhase.Ended });
		Engine.Frame();
		Input.ImpostaTocchi();
		Engine.Secondi(1.1f);
		Assert.Equal("MenuPlay", Application.loadedLevelName);

		Gioco.Menu("MenuHome", prima: () => Application.platform = RuntimePlatform.Android);
		foreach (var fase in new[] { TouchPhase.Began, TouchPhase.Ended })
		{
			Input.ImpostaTocchi(new Touch { position = Sopra(-4), phase = fase });
			Engine.Frame();
		}
		Input.ImpostaTocchi();
		Engine.Secondi(0.6f);
		Assert.Equal(20, Camera.main.transform.position.x, 3);
		Assert.Equal("MenuHome", Application.loadedLevelName);

		Gioco.Menu("MenuHome");
		Input.mousePosition = Sopra(4);
		Gioco.Premi(KeyCode.Mouse0);
		Assert.True(Engine.finito);
	}

	[Fact]
	public void LocalizedTextsPickTheSystemLanguageAndResizeForItalian()
	{
		InMenuPlay();
		Assert.Equal("PLAY", Gioco.Trova<Text>("Titolo").text);
		Assert.Equal("SHOP", Gioco.Trova<TextMesh>("Scritta3D").text);
		// English keeps the 3D text at fontSize 0. Italian changes the texts and sets sizes of 30
		// and 40.
		Assert.Equal(0, Gioco.Trova<TextMesh>("Scritta3D").fontSize);
		InMenuPlay(() => Application.systemLanguage = SystemLanguage.Italian);
		Assert.Equal("GIOCA", Gioco.Trova<Text>("Titolo").text);
		Assert.Equal(30, Gioco.Trova<Text>("Titolo").fontSize);
		Assert.Equal("NEGOZIO", Gioco.Trova<TextMesh>("Scritta3D").text);
		Assert.Equal(40, Gioco.Trova<TextMesh>("Scritta3D").fontSize);
	}
}
