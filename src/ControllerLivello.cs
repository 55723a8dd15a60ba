/*
 * Runs one two-player fight scene in Unity: it places both fighters, takes match settings from a
 * `Controller` object found by tag, plays a countdown, spawns random bonuses on a timer, handles
 * pause, and ends the match with the winner's name and rewards. `Start` chooses the path. Round -2
 * starts the scripted tutorial instead of the countdown. The tutorial's stages are chained by
 * `TutorialTrigger`, `TutorialSaltoFinito` and a bomb-ammo check in `Update`, and each stage
 * freezes the players, fades to black, moves them to a new set of positions and unlocks their
 * touch controls again. Pause and end-of-match set `Time.timeScale` to 0.0001 instead of zero, so
 * every animation or fade that must run while frozen passes an ignore-timescale flag to iTween.
 * Many Inspector arrays are read at fixed indices, so those entries must exist.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class ControllerLivello : MonoBehaviour {
	
	/// <summary>
	/// Picks bindings from the number of names returned by `Input.GetJoystickNames`. With one
	/// joystick, player 1 uses it and player 2 uses arrows and keypad. With two, each player gets a
	/// joystick. With none, player 1 uses WASD and mouse and player 2 uses arrows and keypad. Three
	/// or more names match none of the branches, so no call is made. In every branch, `Pause` is
	/// bound only to player 1's device.
	/// </summary>
	public virtual void SetControls() {
		
		//PlayStation controls
		if(Input.GetJoystickNames().Length == 1) {
			
			//Player 1 (PlayStation)
			cInput.SetKey("Left_P1", "Joy1 Axis 1-");
			cInput.SetKey("Right_P1",  "Joy1 Axis 1+");
			cInput.SetKey("Up_P1",  "Joy1 Axis 2-");
			cInput.SetKey("Down_P1",  "Joy1 Axis 2+");
			cInput.SetKey("Fire1_P1",  "Joystick1Button7");
			cInput.SetKey("Fire2_P1",  "Joystick1Button2");
			cInput.SetKey("Fire3_P1",  "Joystick1Button3");
			cInput.SetKey("Pause",  "Joystick1Button9");
			
			// Each axis is built from two key names set just above, with the lower or left key
			// listed before the upper or right key, so renaming a key means updating both the
			// `SetKey` and the `SetAxis` calls.
			cInput.SetAxis("Horizontal_P1", "Left_P1", "Right_P1", 30, 30, 0.19f);
			cInput.SetAxis("Vertical_P1", "Down_P1", "Up_P1", 30, 30, 0.19f);
			
			//Player 2 (Keyboard and mouse)
			cInput.SetKey("Left_P2",  "LeftArrow");
			cInput.SetKey("Right_P2",  "RightArrow");
			cInput.SetKey("Up_P2",  "UpArrow");
			cInput.SetKey("Down_P2",  "DownArrow");
			cInput.SetKey("Fire1_P2",  "Keypad0");
			cInput.SetKey("Fire2_P2",  "Keypad6");
			cInput.SetKey("Fire3_P2",  "Keypad5");
			
			cInput.SetAxis("Horizontal_P2", "Left_P2", "Right_P2", 30, 30, 0.19f);
			cInput.SetAxis("Vertical_P2", "Down_P2", "Up_P2", 30, 30, 0.19f);
		}
		
		//PlayStation controls
		if(Input.GetJoystickNames().Length == 2) {
			
			//Player 1 (PlayStation)
			cInput.SetKey("Left_P1", "Joy1 Axis 1-");
			// This branch binds the same player 1 keys as the one-joystick branch; only player 2's
			// bindings differ.
			cInput.SetKey("Right_P1",  "Joy1 Axis 1+");
			cInput.SetKey("Up_P1",  "Joy1 Axis 2-");
			cInput.SetKey("Down_P1",  "Joy1 Axis 2+");
			cInput.SetKey("Fire1_P1",  "Joystick1Button7");
			cInput.SetKey("Fire2_P1",  "Joystick1Button2");
			cInput.SetKey("Fire3_P1",  "Joystick1Button3");
			cInput.SetKey("Pause",  "Joystick1Button9");
			
			cInput.SetAxis("Horizontal_P1", "Left_P1", "Right_P1", 30, 30, 0.19f);
			cInput.SetAxis("Vertical_P1", "Down_P1", "Up_P1", 30, 30, 0.19f);
			
			//Player 2 (PlayStation)
			cInput.SetKey("Left_P2", "Joy2 Axis 1-");
			cInput.SetKey("Right_P2", "Joy2 Axis 1+");
			cInput.SetKey("Up_P2", "Joy2 Axis 2-");
			cInput.SetKey("Down_P2", "Joy2 Axis 2+");
			cInput.SetKey("Fire1_P2", "Joystick2Button9");
			cInput.SetKey("Fire2_P2", "Joystick2Button2");
			cInput.SetKey("Fire3_P2", "Joystick2Button0");
			
			cInput.SetAxis("Horizontal_P2", "Left_P2", "Right_P2", 30, 30, 0.19f);
			cInput.SetAxis("Vertical_P2", "Down_P2", "Up_P2", 30, 30, 0.19f);
		}
		
		//Keyboard and mouse controls
		if(Input.GetJoystickNames().Length == 0) {
			
			//Player 1 (Keyboard and mouse)
			cInput.SetKey("Left_P1", "A");
			cInput.SetKey("Right_P1", "D");
			cInput.SetKey("Up_P1", "W");
			cInput.SetKey("Down_P1", "S");
			cInput.SetKey("Fire1_P1", "Mouse0");
			cInput.SetKey("Fire2_P1", "Mouse1");
			cInput.SetKey("Fire3_P1", "Mouse3");
			cInput.SetKey("Pause", "P");
			
			// Keyboard player 1's axes pass 0.001f as the last argument, where every other axis in
			// this method passes 0.19f.
			cInput.SetAxis("Horizontal_P1", "Left_P1", "Right_P1", 30, 30, 0.001f);
			cInput.SetAxis("Vertical_P1", "Down_P1", "Up_P1", 30, 30, 0.001f);
			
			//Player 2 (Keyboard and mouse)
			cInput.SetKey("Left_P2", "LeftArrow");
			cInput.SetKey("Right_P2", "RightArrow");
			cInput.SetKey("Up_P2", "UpArrow");
			cInput.SetKey("Down_P2", "DownArrow");
			cInput.SetKey("Fire1_P2", "Keypad0");
			cInput.SetKey("Fire2_P2", "Keypad6");
			cInput.SetKey("Fire3_P2", "Keypad5");
			
			cInput.SetAxis("Horizontal_P2", "Left_P2", "Right_P2", 30, 30, 0.19f);
			cInput.SetAxis("Vertical_P2", "Down_P2", "Up_P2", 30, 30, 0.19f);
		}
	}
	
	//Variabiliiiii
	public bool android;
	/// <summary>
	/// Replaced in `Start` by the object tagged `Controller` when one exists. Most later steps
	/// (language, music, mode, round, rewards) read it, and `Start` only checks it for null before
	/// use.
	/// </summary>
	public Controller controller;
	/// <summary>
	/// Touch zones are toggled by name ("A", "B", "C", "Pausa", "Resume" and the "Walk" stick), so
	/// those names must exist on it.
	/// </summary>
	public TouchController comandiTouch;
	/// <summary>
	/// `Start` indexes this array with the controller's world number for tournament and free play,
	/// and with 7 for the tutorial.
	/// </summary>
	public AudioClip[] musiche;
	/// <summary>
	/// `Mondo` activates one entry; the tutorial uses index 7.
	/// </summary>
	public GameObject[] mondo;
	public GameObject mondoTutorial;
	/// <summary>
	/// When true, `Update` stops the bonus countdown; the tutorial sets it.
	/// </summary>
	public bool bonusDisattivati;
	/// <summary>
	/// Shared by pause and end of match. While true, `Update` stops fading the overlay, and `Pausa`
	/// resumes instead of pausing.
	/// </summary>
	public bool pausa;
	/// <summary>
	/// Sound indices used: 0 pause, 1 resume, 2 and 3 button sounds, 4 bonus spawn.
	/// </summary>
	public AudioClip[] suoni;
	public Image layout;
	/// <summary>
	/// Four countdown objects. `ContoRovescia` shows them in order and releases the players' input
	/// just before the fourth.
	/// </summary>
	public GameObject[] conta;
	
	/// <summary>
	/// Set by `AttivaLayout` and cleared by `DisattivaLayout`. The overlay's fade in `Update`
	/// depends on `pausa` and alpha, not on this flag.
	/// </summary>
	public bool layAttivo;
	public AudioSource musica;
	public GameObject[] pulsantiPausa;
	/// <summary>
	/// Overwritten in `Start` with every object tagged `WaypointBonus`. If it is empty, `Update`
	/// never counts down or spawns a bonus.
	/// </summary>
	public GameObject[] waypointBonus;
	public bool[] listaBonusAttivi;
	/// <summary>
	/// `SpawnaBonus` activates entries 0 to 8, so at least nine are needed.
	/// </summary>
	public GameObject[] listaBonus;
	public GameObject esplosioneBonus;
	/// <summary>
	/// Index 0 is player 1 and index 1 is player 2 throughout. Player 1's input flag also gates the
	/// match clock.
	/// </summary>
	public Giocatore[] giocatori;
	public bool bonusAttivo;
	/// <summary>
	/// Seconds left until the next bonus. It is reset from `sogliaBonus`, a whole number from 10 to
	/// 14.
	/// </summary>
	public float timerBonus;
	public float sogliaBonus;
	
	/// <summary>
	/// Exactly one of these is set by `Vinto`. They choose the end menu and decide whether
	/// tournament rewards are given.
	/// </summary>
	public bool vinto1;
	public bool vinto2;
	public Text scrittaVinto;
	public GameObject fuoco;
	
	/// <summary>
	/// On-screen panels for the two players, hidden when the match ends.
	/// </summary>
	public GameObject[] guiGiocatori;
	
	//Menu premi
	public GameObject menuVittoria;
	public GameObject menuSconfitta;
	public Image layoutVittoria;
	
	/// <summary>
	/// These three flags choose the music, the lives and the reward rules. `tutorial` is also set
	/// at runtime by `Tutorial`, which disables pause and arms the bomb check in `Update`.
	/// </summary>
	public bool tournament;
	public bool freePlay;
	public bool tutorial;
	
	/// <summary>
	/// Reward labels filled by `Vinto` with the experience and bolts earned.
	/// </summary>
	public Text scrittaExp;
	public Text scrittaBulloni;
	
	/// <summary>
	/// Copied from the controller and compared with "Italian" to choose each balloon's text. Any
	/// other value gets English.
	/// </summary>
	public string lingua;
	
	//POSIZIONE INIZIALE GIOCATORI
	public Transform posIniziale1;
	/// <summary>
	/// Both start points are found by tag in `Start`. If a tag is missing, the player stays where
	/// the scene placed them.
	/// </summary>
	public Transform posIniziale2;
	
	//TUTORIAL
	public Image layoutFader;
	/// <summary>
	/// Hidden at the start of the tutorial.
	/// </summary>
	public GameObject shuriken;
	/// <summary>
	/// Each stage array holds two positions: index 0 for player 1 and index 1 for player 2. Stage 5
	/// is used both for the special-weapon stage and for the closing talk.
	/// </summary>
	public Transform[] tutorial1Pos;
	public Transform[] tutorial2Pos;
	public Transform[] tutorial3Pos;
	public Transform[] tutorial4Pos;
	public Transform[] tutorial5Pos;
	/// <summary>
	/// Armed at the end of `TutorialJump`, then consumed once by `TutorialSaltoFinito` to start
	/// `TutorialSpecial`.
	/// </summary>
	public bool tutSalto;
	/// <summary>
	/// Two-step latch in `Update`. It becomes true when player 1 holds bomb ammo. When that ammo
	/// later runs out, `TutorialFine` starts and the latch clears.
	/// </summary>
	public bool bombaPresa;
	public bool tutorialSaltoOk;
	
	/// <summary>
	/// Tutorial scene objects. Entries 0 to 4 are switched on one at a time as the stages advance.
	/// </summary>
	public GameObject tutorialGlobale;
	
	public GameObject[] tutorialOggetti;
	
	//Statistiche tournament
	public float tempo;
	/// <summary>
	/// Read only by the tournament quest checks in `Vinto`: a flag that is still false there earns
	/// that quest's bolts. `tempo` above is the match clock used by the timed quests.
	/// </summary>
	public bool haSchivato;
	public bool haSparato;
	public bool haSpecial;
	public bool haSaltato;
	public bool haCalciato;
	
	/// <summary>
	/// Order matters here: start positions are set first, then controller settings, then the
	/// countdown or tutorial, then the bonus timer and music. When no controller is found, lives,
	/// language and the mode's music clip stay as set in the Inspector, and neither the countdown
	/// nor the tutorial starts.
	/// </summary>
	public virtual void Start() {
		//Selezione waypoints
		waypointBonus = GameObject.FindGameObjectsWithTag("WaypointBonus");
		
		//Cerca i waypoint in cui ci devono essere i giocatori all'inizio dell'incontro
		if(GameObject.FindGameObjectWithTag("PosizioneIniziale1")) {
			// The claw keeps its own height and takes only x and z from the start point, so it
			// stays above the player.
			posIniziale1 = GameObject.FindGameObjectWithTag("PosizioneIniziale1").GetComponent(typeof(Transform)) as Transform;
			giocatori[0].gameObject.transform.position = posIniziale1.position;
			//Posizione pinza giocatore1
			giocatori[0].pinza.transform.position = new Vector3(posIniziale1.position.x, giocatori[0].pinza.transform.position.y, posIniziale1.position.z);
		}
		if(GameObject.FindGameObjectWithTag("PosizioneIniziale2")) {
			posIniziale2 = GameObject.FindGameObjectWithTag("PosizioneIniziale2").GetComponent(typeof(Transform)) as Transform;
			giocatori[1].gameObject.transform.position = posIniziale2.position;
			giocatori[1].pinza.transform.position = new Vector3(posIniziale2.position.x, giocatori[1].pinza.transform.position.y, posIniziale2.position.z);
		}
		
		//Associazione controller
		if(GameObject.FindGameObjectWithTag("Controller")) {
			// Music is muted only if the controller asks for it. `Update` repeats the same check
			// every frame in case the setting changes mid-match.
			controller = GameObject.FindGameObjectWithTag("Controller").GetComponent(typeof(Controller)) as Controller;
			lingua = controller.lingua;
			if(controller.noMusica && !musica.mute) {
				musica.mute = true;
			}
			android = controller.android;
			//Tournament
			if(tournament) {
				// Seeding with the round number makes the lives roll repeatable for a given round.
				// Integer `Random.Range` excludes its upper bound, so rounds 0–9 give 0–1, rounds
				// 10–19 give 0–2, and later rounds give 0–3. For example, round 15 yields 0, 1 or
				// 2, and both players get the same value.
				Random.seed = controller.round;
				int killBonus;
				if(controller.round < 10) {
					killBonus = Random.Range(0, 2);
				} else if(controller.round < 20) {
					killBonus = Random.Range(0, 3);
				} else {
					killBonus = Random.Range(0, 4);
				}
				giocatori[0].vite = killBonus;
				giocatori[1].vite = killBonus;
			}
			//Free play
			if(freePlay) {
				// In free play, both players get the lives count stored on the controller.
				giocatori[0].vite = controller.viteFreePlay;
				giocatori[1].vite = controller.viteFreePlay;
			}
		}
		
		//Non faccio il conto alla rovescia per il tutorial
		if(controller && controller.round != -2) {
			// Round -2 marks the tutorial, which runs its own introduction instead of the
			// countdown.
			StartCoroutine(ContoRovescia());
		}
		
		//Bonus
		sogliaBonus = Random.Range(10, 15);
		// The first bonus appears after 10 to 14 seconds of scaled time. Integer arguments give a
		// whole number of seconds.
		timerBonus = sogliaBonus;
		
		//Play music
		if(controller) {
			// If more than one mode flag is set, the later check wins. With none set, the clip
			// assigned in the Inspector plays.
			if(tournament) {
				musica.clip = musiche[controller.mondoTournament];
			}
			if(freePlay) {
				musica.clip = musiche[controller.mondoFreePlay];
			}
			if(tutorial) {
				musica.clip = musiche[7];
			}
		}
		musica.Play();
		
		//TUTORIAL
		if(controller && controller.round == -2) {
			// Started after music begins. The tutorial coroutine sets `tutorial` and
			// `bonusDisattivati` itself once it runs.
			StartCoroutine(Tutorial());
		}
	}
	
	/// <summary>
	/// Each of the four objects grows vertically from 0 to 1 in 0.5 s, is shrunk over 0.25 s at the
	/// 1 s mark, and is hidden at 1.5 s. The whole sequence therefore lasts about 6 s of scaled
	/// time. Input opens at 4.5 s, between the third and fourth objects.
	/// </summary>
	public virtual IEnumerator ContoRovescia() {
		conta[0].SetActive(true);
		conta[0].transform.localScale = new Vector3(conta[0].transform.localScale.x, 0, conta[0].transform.localScale.z);
		iTween.ScaleTo(conta[0], iTween.Hash("y", 1, "time", 0.5f));
		yield return new WaitForSeconds(1);
		iTween.ScaleTo(conta[0], iTween.Hash("y", 0, "time", 0.25f));
		yield return new WaitForSeconds(0.5f);
		conta[0].SetActive(false);
		
		conta[1].SetActive(true);
		conta[1].transform.localScale = new Vector3(conta[1].transform.localScale.x, 0, conta[1].transform.localScale.z);
		iTween.ScaleTo(conta[1], iTween.Hash("y", 1, "time", 0.5f));
		yield return new WaitForSeconds(1);
		iTween.ScaleTo(conta[1], iTween.Hash("y", 0, "time", 0.25f));
		yield return new WaitForSeconds(0.5f);
		conta[1].SetActive(false);
		
		conta[2].SetActive(true);
		conta[2].transform.localScale = new Vector3(conta[2].transform.localScale.x, 0, conta[2].transform.localScale.z);
		iTween.ScaleTo(conta[2], iTween.Hash("y", 1, "time", 0.5f));
		yield return new WaitForSeconds(1);
		iTween.ScaleTo(conta[2], iTween.Hash("y", 0, "time", 0.25f));
		yield return new WaitForSeconds(0.5f);
		conta[2].SetActive(false);
		
		giocatori[0].noInput = false;
		giocatori[1].noInput = false;
		
		conta[3].SetActive(true);
		conta[3].transform.localScale = new Vector3(conta[3].transform.localScale.x, 0, conta[3].transform.localScale.z);
		iTween.ScaleTo(conta[3], iTween.Hash("y", 1, "time", 0.5f));
		yield return new WaitForSeconds(1);
		iTween.ScaleTo(conta[3], iTween.Hash("y", 0, "time", 0.25f));
		yield return new WaitForSeconds(0.5f);
		conta[3].SetActive(false);
		
		//Tournament
		if(tournament && controller.round == -1) {
			if(lingua == "Italian") {
				StartCoroutine(giocatori[1].BalloonLungo("COLPISCIMI!", 60, 5));
			} else {
				StartCoroutine(giocatori[1].BalloonLungo("HIT HARD!", 60, 5));
			}
		}
	}
	
	public virtual void Update () {
		//Time
		if(!giocatori[0].noInput) {
			// The clock advances only while player 1 has input, so the countdown and tutorial
			// freezes do not count toward the timed quests.
			tempo += Time.deltaTime;
		}
		//Pausa
		if(!tutorial) {
			// Three sources toggle pause: the cInput key, the touch button through CFInput, and
			// Escape. The tutorial ignores all three.
			if(cInput.GetKeyDown("Pause") || CFInput.GetButtonDown("Pause") || Input.GetKeyDown(KeyCode.Escape)) {
				Pausa();
			}
		}
		
		//Fade layout
		if(layout.gameObject.activeSelf && !pausa) {
			// While unpaused, the overlay loses 4 alpha per second of scaled time. From the 0.85
			// set by `AttivaLayout`, it clears in about 0.21 s after resume. During pause, `pausa`
			// blocks this fade, so the overlay stays.
			layout.color = new Color(layout.color.r, layout.color.g, layout.color.b, layout.color.a - Time.deltaTime * 4);
		}
		// Once fully transparent, the overlay is switched off, which also stops the fade above.
		if(layout.color.a <= 0 && layout.gameObject.activeSelf) {
			layout.gameObject.SetActive(false);
		}
		
		//Musica
		if(controller && controller.noMusica && !musica.mute) {
			musica.mute = true;
		}
		
		//Spawna Bonus
		if(!bonusDisattivati && waypointBonus.Length > 0) {
			// Uses scaled time, so the countdown effectively stops while the game is paused or
			// frozen at the end.
			timerBonus -= Time.deltaTime;
			// After a spawn, the next one is 10 to 14 s away. Bonuses already on the field are not
			// counted.
			if(timerBonus <= 0) {
				SpawnaBonus();
				sogliaBonus = Random.Range(10, 15);
				timerBonus = sogliaBonus;
			}
		}
		
		//TUTORIAL
		if(tutorial && giocatori[0].munizioneBomba && !bombaPresa) {
			// First step of the latch: remember that the bomb was picked up.
			bombaPresa = true;
		}
		// Second step: the bomb ammo is gone after being held, so the final tutorial stage starts.
		// Clearing the latch keeps it from starting again next frame.
		if(tutorial && bombaPresa && !giocatori[0].munizioneBomba) {
			StartCoroutine(TutorialFine());
			bombaPresa = false;
		}
	}
	
	/// <summary>
	/// Toggles on `pausa`. Pausing sets timeScale to 0.0001 rather than 0 and relies on
	/// ignore-timescale tweens for the menu. Resuming restores timeScale to 1 and leaves the
	/// overlay to fade in `Update`.
	/// </summary>
	public virtual void Pausa() {
		if(!pausa) {//Pausa
			audio.clip = suoni[0];
			audio.Play();
			musica.Pause();
			
			NascondiComandi();
			MenuPausaIn();
			
			pausa = true;
			Time.timeScale = 0.0001f;
			// Sets the overlay to 0.85 alpha. It stays there until resume because `Update` fades
			// it only while unpaused.
			AttivaLayout();
		}
		else {//Resume
			audio.clip = suoni[1];
			audio.Play();
			musica.Play();
			
			// Started before timeScale returns to 1. Its 0.25 s wait is counted in scaled time, so
			// the buttons disappear about 0.25 s after resume.
			StartCoroutine(MenuPausaOut());
			
			MostraComandi();
			pausa = false;
			Time.timeScale = 1.0f;
			// Only clears the flag; the visible overlay is removed by the fade in `Update`.
			DisattivaLayout();
		}
	}
	
	public virtual void AttivaLayout() {
		layout.gameObject.SetActive(true);
		layAttivo = true;
		layout.color = new Color(layout.color.r, layout.color.g, layout.color.b, 0.85f);
	}
	
	
	public virtual void DisattivaLayout() {
		layAttivo = false;
	}
	
	/// <summary>
	/// Runs only on Android. It swaps the action zones, the pause zone and the walk stick for the
	/// Resume zone.
	/// </summary>
	public virtual void NascondiComandi() {
		if(!android) {
			return;
		}
		comandiTouch.GetZone("B").Disable();
		comandiTouch.GetZone("B").Hide();
		comandiTouch.GetZone("A").Disable();
		comandiTouch.GetZone("A").Hide();
		comandiTouch.GetZone("C").Disable();
		comandiTouch.GetZone("C").Hide();
		comandiTouch.GetZone("Pausa").Disable();
		comandiTouch.GetZone("Pausa").Hide();
		comandiTouch.GetZone("Resume").Enable();
		comandiTouch.GetZone("Resume").Show();
		comandiTouch.GetStick("Walk").Disable();
		comandiTouch.GetStick("Walk").Hide();
	}
	
	/// <summary>
	/// Reverses `NascondiComandi`. Zone C is shown again only if player 1 holds one of the five
	/// special ammo types.
	/// </summary>
	public virtual void MostraComandi() {
		if(!android) {
			return;
		}
		comandiTouch.GetZone("B").Enable();
		comandiTouch.GetZone("B").Show();
		comandiTouch.GetZone("A").Enable();
		comandiTouch.GetZone("A").Show();
		if(giocatori[0].munizioneGhiaccio || giocatori[0].munizioneMitraglia || giocatori[0].munizioneLaser || giocatori[0].munizioneMina || giocatori[0].munizioneBomba) {
			comandiTouch.GetZone("C").Enable();
			comandiTouch.GetZone("C").Show();
		}
		comandiTouch.GetZone("Resume").Disable();
		comandiTouch.GetZone("Resume").Hide();
		comandiTouch.GetZone("Pausa").Enable();
		comandiTouch.GetZone("Pausa").Show();
		comandiTouch.GetStick("Walk").Enable();
		comandiTouch.GetStick("Walk").Show();
	}
	
	
	/// <summary>
	/// Plays `suoni[3]`; `PulsanteLivelloSu` below plays `suoni[2]`.
	/// </summary>
	public virtual void PulsanteLivelloGiu() {
		audio.clip = suoni[3];
		audio.Play();
	}
	
	
	public virtual void PulsanteLivelloSu() {
		audio.clip = suoni[2];
		audio.Play();
	}
	
	
	/// <summary>
	/// timeScale is global and survives scene loads, so it is reset here before loading from a
	/// paused or finished match. "Ripeti" reloads the current scene; any other string is loaded as
	/// a scene name.
	/// </summary>
	public virtual void PulsanteCambiaLivello(string livello) {
		Time.timeScale = 1.0f;
		if(livello != "Ripeti") {
			Application.LoadLevel(livello);
		} else {
			Application.LoadLevel(Application.loadedLevel);
		}
	}
	
	
	/// <summary>
	/// Each button is flattened to zero height before activation, so it grows from nothing. The
	/// tweens ignore timescale because the game is about to be frozen.
	/// </summary>
	public virtual void MenuPausaIn() {
		pulsantiPausa[0].transform.localScale = new Vector3(pulsantiPausa[0].transform.localScale.x, 0, pulsantiPausa[0].transform.localScale.z);
		pulsantiPausa[0].SetActive(true);
		iTween.ScaleTo(pulsantiPausa[0], iTween.Hash("y", 1, "time", 0.5f, "ignoretimescale", true));
		pulsantiPausa[1].transform.localScale = new Vector3(pulsantiPausa[1].transform.localScale.x, 0, pulsantiPausa[1].transform.localScale.z);
		pulsantiPausa[1].SetActive(true);
		iTween.ScaleTo(pulsantiPausa[1], iTween.Hash("y", 1, "time", 0.5f, "ignoretimescale", true));
		pulsantiPausa[2].transform.localScale = new Vector3(pulsantiPausa[2].transform.localScale.x, 0, pulsantiPausa[2].transform.localScale.z);
		pulsantiPausa[2].SetActive(true);
		iTween.ScaleTo(pulsantiPausa[2], iTween.Hash("y", 1, "time", 0.5f, "ignoretimescale", true));
	}
	
	/// <summary>
	/// The same three buttons shrink over 0.25 s and are then deactivated.
	/// </summary>
	public virtual IEnumerator MenuPausaOut() {
		iTween.ScaleTo(pulsantiPausa[0], iTween.Hash("y", 0, "time", 0.25f, "ignoretimescale", true));
		iTween.ScaleTo(pulsantiPausa[1], iTween.Hash("y", 0, "time", 0.25f, "ignoretimescale", true));
		iTween.ScaleTo(pulsantiPausa[2], iTween.Hash("y", 0, "time", 0.25f, "ignoretimescale", true));
		yield return new WaitForSeconds(0.25f);
		pulsantiPausa[0].SetActive(false);
		pulsantiPausa[1].SetActive(false);
		pulsantiPausa[2].SetActive(false);
	}
	
	/// <summary>
	/// Picks one bonus waypoint at random, plays the explosion effect there, and places a
	/// weighted-random bonus on the same spot. If the chosen bonus is already active, it is just
	/// moved.
	/// </summary>
	public virtual void SpawnaBonus() {
		int casWaypoint = Random.Range(0, waypointBonus.Length);
		esplosioneBonus.transform.position = waypointBonus[casWaypoint].transform.position;
		esplosioneBonus.SetActive(true);
		esplosioneBonus.particleSystem.Play();
		
		// The roll is 0–99, so each band's width is that bonus's chance in percent: 17, 15, 10,
		// 12, 10, 5, 13, 8 and 10, which sum to 100. For example, a roll of 66 falls in 64–68 and
		// selects index 5.
		int casBonus = Random.Range(0, 100);
		if(casBonus >= 0 && casBonus < 17) {
			casBonus = 0;
		} else if(casBonus >= 17 && casBonus < 32) {
			casBonus = 1;
		} else if(casBonus >= 32 && casBonus < 42) {
			casBonus = 2;
		} else if(casBonus >= 42 && casBonus < 54) {
			casBonus = 3;
		} else if(casBonus >= 54 && casBonus < 64) {
			casBonus = 4;
		} else if(casBonus >= 64 && casBonus < 69) {
			casBonus = 5;
		} else if(casBonus >= 69 && casBonus < 82) {
			casBonus = 6;
		} else if(casBonus >= 82 && casBonus < 90) {
			casBonus = 7;
		} else if(casBonus >= 90 && casBonus < 100) {
			casBonus = 8;
		}
		
		listaBonus[casBonus].transform.position = waypointBonus[casWaypoint].transform.position;
		listaBonus[casBonus].SetActive(true);
		bonusAttivo = true;
		
		audio.clip = suoni[4];
		audio.Play();
		
		// A CPU player 2 is handed the spawn point.
		if(giocatori[1].cpu) {
			giocatori[1].BonusAttivo(waypointBonus[casWaypoint].transform);
		}
	}
	
	/// <summary>
	/// `vincitore` is 1 for player 1; both 0 and 2 mean player 2, since 0 is remapped before
	/// indexing `giocatori` with `vincitore - 1`. `personaggioVincitore` 0–7 picks the name shown;
	/// other values leave the label text unchanged.
	/// </summary>
	public virtual IEnumerator Vinto(int vincitore, int personaggioVincitore) {
		if(vincitore == 0) {
			vincitore = 2;
		}
		
		guiGiocatori[0].SetActive(false);
		guiGiocatori[1].SetActive(false);
		// The main camera is switched to follow the winner and zoomed to orthographic size 3.5.
		// The object named `CameraPointer` receives `DisattivaFov` with -1.
		SmoothFollow scriptCamera = Camera.main.gameObject.GetComponent("SmoothFollow") as SmoothFollow;
		scriptCamera.target = giocatori[vincitore-1].gameObject.transform;
		GameObject.Find("CameraPointer").SendMessage("DisattivaFov", -1);
		Camera.main.orthographicSize = 3.5f;
		fuoco.transform.position = giocatori[vincitore-1].gameObject.transform.position;
		fuoco.SetActive(true);
		
		if(vincitore == 1) {
			vinto1 = true;
			vinto2 = false;
		}
		if(vincitore == 2) {
			vinto1 = false;
			vinto2 = true;
		}
		
		// Touch controls are hidden for the rest of the scene.
		comandiTouch.gameObject.SetActive(false);
		
		// This text follows the device's system language through `Application.systemLanguage`, not
		// the `lingua` field used by the balloons.
		if(System.Enum.GetName(typeof(SystemLanguage), Application.systemLanguage) == "Italian") {
			//Italiano
			if(vinto1) {
				//Nomi
				if(personaggioVincitore == 0) {
					scrittaVinto.text = "TIPOTONDO \nVINCE!";
				} else if(personaggioVincitore == 1) {
					scrittaVinto.text = "BECCACCIO \nVINCE!";
				} else if(personaggioVincitore == 2) {
					scrittaVinto.text = "BAFFALO \nVINCE!";
				} else if(personaggioVincitore == 3) {
					scrittaVinto.text = "FANTOM \nVINCE!";
				} else if(personaggioVincitore == 4) {
					scrittaVinto.text = "CHIBIBOT \nVINCE!";
				} else if(personaggioVincitore == 5) {
					scrittaVinto.text = "OCCHIOROTTO \nVINCE!";
				} else if(personaggioVincitore == 6) {
					scrittaVinto.text = "LARDOSO \nVINCE!";
				} else if(personaggioVincitore == 7) {
					scrittaVinto.text = "VECCHIO SAGGIO \nVINCE!";
				}
			}
			// Both winner blocks map the character index to the same names, so the text does not
			// depend on which side won.
			if(vinto2) {
				//Nomi
				if(personaggioVincitore == 0) {
					scrittaVinto.text = "TIPOTONDO \nVINCE!";
				} else if(personaggioVincitore == 1) {
					scrittaVinto.text = "BECCACCIO \nVINCE!";
				} else if(personaggioVincitore == 2) {
					scrittaVinto.text = "BAFFALO \nVINCE!";
				} else if(personaggioVincitore == 3) {
					scrittaVinto.text = "FANTOM \nVINCE!";
				} else if(personaggioVincitore == 4) {
					scrittaVinto.text = "CHIBIBOT \nVINCE!";
				} else if(personaggioVincitore == 5) {
					scrittaVinto.text = "OCCHIOROTTO \nVINCE!";
				} else if(personaggioVincitore == 6) {
					scrittaVinto.text = "LARDOSO \nVINCE!";
				} else if(personaggioVincitore == 7) {
					scrittaVinto.text = "VECCHIO SAGGIO \nVINCE!";
				}
			}
		} else {
			//Inglese
			if(vinto1) {
				//Nomi
				if(personaggioVincitore == 0) {
					scrittaVinto.text = "ROUNDUDE \nWINS!";
				} else if(personaggioVincitore == 1) {
					scrittaVinto.text = "BIGBEAK \nWINS!";
				} else if(personaggioVincitore == 2) {
					scrittaVinto.text = "BAFFALO \nWINS!";
				} else if(personaggioVincitore == 3) {
					scrittaVinto.text = "PHANTOM \nWINS!";
				} else if(personaggioVincitore == 4) {
					scrittaVinto.text = "CHIBIBOT \nWINS!";
				} else if(personaggioVincitore == 5) {
					scrittaVinto.text = "PATCHEYE \nWINS!";
				} else if(personaggioVincitore == 6) {
					scrittaVinto.text = "FATTY \nWINS!";
				} else if(personaggioVincitore == 7) {
					scrittaVinto.text = "WISEMAN \nWINS!";
				}
			}
			if(vinto2) {
				//Nomi
				if(personaggioVincitore == 0) {
					scrittaVinto.text = "ROUNDUDE \nWINS!";
				} else if(personaggioVincitore == 1) {
					scrittaVinto.text = "BIGBEAK \nWINS!";
				} else if(personaggioVincitore == 2) {
					scrittaVinto.text = "BAFFALO \nWINS!";
				} else if(personaggioVincitore == 3) {
					scrittaVinto.text = "PHANTOM \nWINS!";
				} else if(personaggioVincitore == 4) {
					scrittaVinto.text = "CHIBIBOT \nWINS!";
				} else if(personaggioVincitore == 5) {
					scrittaVinto.text = "PATCHEYE \nWINS!";
				} else if(personaggioVincitore == 6) {
					scrittaVinto.text = "FATTY \nWINS!";
				} else if(personaggioVincitore == 7) {
					scrittaVinto.text = "WISEMAN \nWINS!";
				}
			}
		}
		scrittaVinto.gameObject.SetActive(true);
		
		//Tournament
		if(tournament && vinto1) {
			//Missioni bonus
			int questBonus = controller.questBonus;
			// Tournament quest bonuses apply only when player 1 wins. The quest id from the
			// controller selects one condition, and meeting it adds bolts to the controller's
			// reward. For example, quest 5 with `tempo` at 48 s adds 20.
			if(questBonus == 0) {//No shooting
				if(!haSparato) {
					controller.bulloniReward = controller.bulloniReward + 30;
				}
			} else if(questBonus == 1) {//No dogde
				if(!haSchivato) {
					controller.bulloniReward = controller.bulloniReward + 20;
				}
			} else if(questBonus == 2) {//No kick
				if(!haCalciato) {
					controller.bulloniReward = controller.bulloniReward + 10;
				}
			} else if(questBonus == 3) {//No special
				if(!haSpecial) {
					controller.bulloniReward = controller.bulloniReward + 10;
				}
			} else if(questBonus == 4) {//No jump
				if(!haSaltato) {
					controller.bulloniReward = controller.bulloniReward + 20;
				}
			} else if(questBonus == 5) {//1 minuto
				// The timed quests compare the match clock, which counted only while player 1 had
				// input.
				if(tempo < 60) {
					controller.bulloniReward = controller.bulloniReward + 20;
				}
			} else if(questBonus == 6) {//2 minuti
				if(tempo < 120) {
					controller.bulloniReward = controller.bulloniReward + 10;
				}
			} else if(questBonus == 7) {//Senza cappello
				// `cappello` equal to 0 meets the hat quest.
				if(giocatori[0].cappello == 0) {
					controller.bulloniReward = controller.bulloniReward + 15;
				}
			} else if(questBonus == 8) {//30 secondi
				if(tempo < 30) {
					controller.bulloniReward = controller.bulloniReward + 30;
				}
			} else if(questBonus == 9) {//1 minuto e 30
				if(tempo < 90) {
					controller.bulloniReward = controller.bulloniReward + 15;
				}
			} else if(questBonus == 10) {//Roundude
				// Quests 10–17 reward winning with character 0–7 respectively.
				if(giocatori[0].personaggio == 0) {
					controller.bulloniReward = controller.bulloniReward + 10;
				}
			} else if(questBonus == 11) {//Bigbeak
				if(giocatori[0].personaggio == 1) {
					controller.bulloniReward = controller.bulloniReward + 10;
				}
			} else if(questBonus == 12) {//Baffalo
				if(giocatori[0].personaggio == 2) {
					controller.bulloniReward = controller.bulloniReward + 10;
				}
			} else if(questBonus == 13) {//Phantom
				if(giocatori[0].personaggio == 3) {
					controller.bulloniReward = controller.bulloniReward + 10;
				}
			} else if(questBonus == 14) {//Chibibot
				if(giocatori[0].personaggio == 4) {
					controller.bulloniReward = controller.bulloniReward + 10;
				}
			} else if(questBonus == 15) {//Patcheye
				if(giocatori[0].personaggio == 5) {
					controller.bulloniReward = controller.bulloniReward + 10;
				}
			} else if(questBonus == 16) {//Fatty
				if(giocatori[0].personaggio == 6) {
					controller.bulloniReward = controller.bulloniReward + 10;
				}
			} else if(questBonus == 17) {//Wiseman
				if(giocatori[0].personaggio == 7) {
					controller.bulloniReward = controller.bulloniReward + 10;
				}
			}
			
			
			// The labels show the rewards before the round advances and before `PrendiRicompensa`
			// is called.
			scrittaExp.text = ""+controller.expReward;
			scrittaBulloni.text = ""+controller.bulloniReward;
			
			//Next round
			controller.round = controller.round + 1;
			
			controller.PrendiRicompensa();
		}
		
		//Free play
		if(freePlay) {
			//Exp and Bulloni
			int expPresa = 0;
			// Free play gives rewards whether player 1 wins or loses.
			int bulloniPresi = 0;
			//Se l'avversario è un cpu prenderemo più bulloni ed exp in base alla difficoltà 
			if(giocatori[1].cpu && vinto1) {
				// Only a player 1 win against a CPU scales with difficulty. For example,
				// difficulty 2 gives 5 × 3 = 15 experience and 15 bolts.
				expPresa = (int)(5 * (1 + giocatori[1].difficoltaCpu));
				bulloniPresi = (int)(5 * (1 + giocatori[1].difficoltaCpu));
			} else {
				// Any other outcome, including a human-versus-human match, gives the flat 5 and 5.
				expPresa = 5;
				bulloniPresi = 5;
			}
			
			scrittaExp.text = ""+expPresa;
			scrittaBulloni.text = ""+bulloniPresi;
			
			controller.PrendiRicompensaPredefinita(expPresa, bulloniPresi);
		}
		
		// These waits use scaled time while timeScale is still 1. Music starts a 3 s fade after 1
		// s, and the game freezes 2 s later, while the fade is still running.
		yield return new WaitForSeconds(1);
		MusicaFadeOut(3);
		yield return new WaitForSeconds(2);
		
		//Congela il gioco
		pausa = true;
		// From here on, only ignore-timescale tweens and timescale-scaled waits make visible
		// progress.
		Time.timeScale = 0.0001f;
		// The defeat menu appears only when a CPU player 2 wins. A human player 2 winning gets the
		// victory menu.
		if(vinto2 && giocatori[1].cpu) {
			StartCoroutine(MenuSconfitta());
		} else {
			StartCoroutine(MenuVittoria());
		}
	}
	
	/// <summary>
	/// Tweens from the current volume to 0, calling `MusicaVolume` each update, and keeps running
	/// after the freeze.
	/// </summary>
	public virtual void MusicaFadeOut(float tempo) {
		iTween.ValueTo(gameObject, iTween.Hash("from", musica.volume, "to", 0, "time", tempo, "onupdatetarget", gameObject, "onupdate", "MusicaVolume", "ignoreTimeScale", true));
	}
	
	public virtual void MusicaVolume(float volume) {
		musica.volume = volume;
	}
	
	/// <summary>
	/// iTween callback that sets only the alpha of the end-screen overlay.
	/// </summary>
	public virtual void LayoutVittoria(float alfa) {
		layoutVittoria.color = new Color(layoutVittoria.color.r, layoutVittoria.color.g, layoutVittoria.color.b, alfa);
	}
	
	/// <summary>
	/// The overlay fades in over 1 s of real time. The wait is 1 × timeScale: at 0.0001 that is
	/// 0.0001 scaled seconds, or about 1 real second, so the menu appears as the fade ends.
	/// </summary>
	public virtual IEnumerator MenuVittoria() {
		//Layout fade
		layoutVittoria.color = new Color(layoutVittoria.color.r, layoutVittoria.color.g, layoutVittoria.color.b, 0);
		layoutVittoria.gameObject.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1, "onupdatetarget", gameObject, "onupdate", "LayoutVittoria", "ignoreTimeScale", true));
		
		yield return new WaitForSeconds(1 * Time.timeScale);
		menuVittoria.SetActive(true);
	}
	
	/// <summary>
	/// Same timing as `MenuVittoria`, but it ends by showing the defeat menu.
	/// </summary>
	public virtual IEnumerator MenuSconfitta() {
		//Layout fade
		layoutVittoria.color = new Color(layoutVittoria.color.r, layoutVittoria.color.g, layoutVittoria.color.b, 0);
		layoutVittoria.gameObject.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1, "onupdatetarget", gameObject, "onupdate", "LayoutVittoria", "ignoreTimeScale", true));
		
		yield return new WaitForSeconds(1 * Time.timeScale);
		menuSconfitta.SetActive(true);
	}
	
	public virtual void MenuPCfreePlay() {
		
	}
	
	/// <summary>
	/// Only activates; it never deactivates the other worlds.
	/// </summary>
	public virtual void Mondo(int mondoAttivo) {
		//Attiva lo scenario del mondo corrispondente
		mondo[mondoAttivo].SetActive(true);
	}
	
	/// <summary>
	/// Sets up the tutorial arena and then plays the introduction. Each balloon is followed by a
	/// wait 0.3 s longer than the third argument passed to `BalloonLungo`. The last prompt uses 80
	/// and the coroutine ends there. The next stage starts when `TutorialTrigger` receives
	/// "MoveTutorial".
	/// </summary>
	public virtual IEnumerator Tutorial(){
		//Tutorial inizio
		Mondo(7);
		// Lives labels are hidden for both players.
		giocatori[0].scrittaVite.gameObject.SetActive(false);
		giocatori[0].scrittinaVite.gameObject.SetActive(false);
		giocatori[1].scrittaVite.gameObject.SetActive(false);
		giocatori[1].scrittinaVite.gameObject.SetActive(false);
		// Player 2's rigidbody mass is set to 1000.
		giocatori[1].gameObject.rigidbody.mass = 1000;
		
		giocatori[0].transform.position = tutorial1Pos[0].position;
		giocatori[1].transform.position = tutorial1Pos[1].position;
		shuriken.SetActive(false);
		
		tutorialOggetti[0].SetActive(true);
		
		// Setting these here takes effect from the next `Update`: pause is disabled, the bomb
		// latch is armed and bonuses stop.
		tutorial = true;
		bonusDisattivati = true;
		giocatori[0].NascondiUI();
		// The screen fades in over 1 s while the first 2 s wait runs.
		StartCoroutine(FadeIn(1));
		yield return new WaitForSeconds(2);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("SVELTO RAGAZZO!\nAL TORNEO\nCI ASPETTANO!", 50, 3));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("HURRY UP, WE\nARE LATE FOR\nTHE TOURNAMENT!", 50, 3));
		}
		yield return new WaitForSeconds(3.3f);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[0].BalloonLungo("ARRIVO\nSENSEI!", 50, 3));
		} else {
			StartCoroutine(giocatori[0].BalloonLungo("I'M COMING\nSENSEI!", 50, 3));
		}
		yield return new WaitForSeconds(3.3f);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("DOVRAI FARTI\nVALERE IN\nBATTAGLIA!", 50, 3));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("YOU'LL FIGHT\nWITH THE BEST\nOPPONENTS!", 50, 3));
		}
		yield return new WaitForSeconds(3.3f);
		StartCoroutine(giocatori[1].BalloonLungo("...", 50, 1.5f));
		yield return new WaitForSeconds(1.8f);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("TI RICORDI\nCOME SI\nCOMBATTE!?", 50, 3));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("DO YOU REMEMBER\nHOW TO\nFIGHT?", 45, 3));
		}
		yield return new WaitForSeconds(3.3f);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[0].BalloonLungo("EHM...", 50, 1.5f));
		} else {
			StartCoroutine(giocatori[0].BalloonLungo("HUM...", 50, 1.5f));
		}
		yield return new WaitForSeconds(1.8f);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("HO CAPITO.", 50, 3));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("UNDERSTOOD.", 50, 3));
		}
		yield return new WaitForSeconds(3.3f);
		// Bold marks the control instructions; later stages switch back to normal for chatter.
		giocatori[1].balloonScritta.fontStyle = FontStyle.Bold;
		if(Application.platform == RuntimePlatform.Android) {
			if(lingua == "Italian") {
				StartCoroutine(giocatori[1].BalloonLungo("USA IL POLLICE\nSINISTRO PER\nMUOVERTI.", 50, 3));
			} else {
				StartCoroutine(giocatori[1].BalloonLungo("MOVE YOUR\nLEFT THUMB TO\nMOVE AROUND.", 50, 3));
			}
		} else {
			if(lingua == "Italian") {
				StartCoroutine(giocatori[1].BalloonLungo("MUOVITI\nUN PO'.", 50, 3));
			} else {
				StartCoroutine(giocatori[1].BalloonLungo("MOVE AROUND.", 50, 3));
			}
		}
		 // Only the walk stick and input are unlocked at this stage; the action zones stay off.
		 giocatori[0].comandiTouch.GetStick("Walk").Enable();
		 giocatori[0].comandiTouch.GetStick("Walk").Show();
		giocatori[0].noInput = false;
		yield return new WaitForSeconds(3.3f);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("RAGGIUNGI\nLA CROCE ROSSA.", 50, 80));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("REACH THE\nRED CROSS.", 50, 80));
		}
	}
	
	/// <summary>
	/// Each tutorial stage begins with the same freeze: dismiss player 2's balloon, release and
	/// block player 1's controls, and zero both players' direction and horizontal velocity.
	/// Vertical velocity is kept, so a falling player keeps falling. Both players are then turned
	/// to face -z.
	/// </summary>
	public virtual IEnumerator TutorialShoot() {
		if(giocatori[1].balloon.activeSelf) {
			StartCoroutine(giocatori[1].BalloonMuori());
		}
		
		giocatori[0].RilasciaComandi();
		giocatori[0].NascondiUI();
		giocatori[0].noInput = true;
		giocatori[0].RilasciaComandi();
		giocatori[0].direzione = Vector3.zero;
		giocatori[0].rigidbody.velocity = new Vector3(0, giocatori[0].rigidbody.velocity.y, giocatori[0].rigidbody.velocity.z);
		giocatori[0].rigidbody.velocity = new Vector3(giocatori[0].rigidbody.velocity.x, giocatori[0].rigidbody.velocity.y, 0);
		giocatori[0].direzioneObj.transform.forward = new Vector3(0, 0, -1);
		giocatori[0].mesh.transform.forward = new Vector3(0, 0, -1);
		
		giocatori[1].direzione = Vector3.zero;
		giocatori[1].rigidbody.velocity = new Vector3(0, giocatori[1].rigidbody.velocity.y, giocatori[1].rigidbody.velocity.z);
		giocatori[1].rigidbody.velocity = new Vector3(giocatori[1].rigidbody.velocity.x, giocatori[1].rigidbody.velocity.y, 0);
		giocatori[1].direzioneObj.transform.forward = new Vector3(0, 0, -1);
		giocatori[1].mesh.transform.forward = new Vector3(0, 0, -1);
		
		// `FadeOut` takes 0.75 s. The arena swap and both teleports happen only after the wait,
		// while the screen is fully black.
		FadeOut(0.75f);
		yield return new WaitForSeconds(0.75f);
		tutorialOggetti[0].SetActive(false);
		tutorialOggetti[1].SetActive(true);
		giocatori[0].transform.position = tutorial2Pos[0].position;
		giocatori[1].transform.position = tutorial2Pos[1].position;
		StartCoroutine(FadeIn(1));
		
		giocatori[1].balloonScritta.fontStyle = FontStyle.Normal;
		// The 2 s wait covers the 1 s fade-in before player 2 speaks.
		yield return new WaitForSeconds(2);
		giocatori[1].balloonScritta.fontStyle = FontStyle.Normal;
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("OTTIMO!", 50, 3));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("PERFECT!", 50, 3));
		}
		giocatori[1].balloonScritta.fontStyle = FontStyle.Bold;
		yield return new WaitForSeconds(3.3f);
		if(Application.platform == RuntimePlatform.Android) {
			if(lingua == "Italian") {
				StartCoroutine(giocatori[1].BalloonLungo("PREMI 'A'\nPER SPARARE!", 50, 3));
			} else {
				StartCoroutine(giocatori[1].BalloonLungo("HOLD 'A'\nTO SHOOT!", 50, 3));
			}
		} else {
			if(lingua == "Italian") {
				StartCoroutine(giocatori[1].BalloonLungo("PREMI 'SPARA'\nPER SPARARE!", 50, 3));
			} else {
				StartCoroutine(giocatori[1].BalloonLungo("HOLD 'SHOOT'\nTO SHOOT!", 50, 3));
			}
		}
		yield return new WaitForSeconds(3.3f);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("COLPISCI\nIL BERSAGLIO!", 50, 80));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("HIT THE\nTARGET!", 50, 80));
		}
		yield return new WaitForSeconds(2.3f);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[0].BalloonLungo("SI\nSENSEI!", 50, 1.5f));
		} else {
			StartCoroutine(giocatori[0].BalloonLungo("YES\nSENSEI!", 50, 1.5f));
		}
		// This stage unlocks walking and zone A. Waiting for "ShootTutorial" through
		// `TutorialTrigger` advances it.
		giocatori[0].comandiTouch.GetStick("Walk").Enable();
		giocatori[0].comandiTouch.GetStick("Walk").Show();
		giocatori[0].comandiTouch.GetZone("A").Enable();
		giocatori[0].comandiTouch.GetZone("A").Show();
		giocatori[0].noInput = false;
	}
	
	/// <summary>
	/// Maps the three trigger messages to the next stage. An unknown message does nothing, and a
	/// repeated message restarts its stage.
	/// </summary>
	public virtual void TutorialTrigger(string messaggio) {
		if(messaggio == "MoveTutorial") {//Va a sparare
			StartCoroutine(TutorialShoot());
		}
		if(messaggio == "ShootTutorial") {//Va a schivare
			StartCoroutine(TutorialDodge());
		}
		if(messaggio == "DodgeTutorial") {//Va a saltare
			StartCoroutine(TutorialJump());
		}
	}
	
	/// <summary>
	/// Unlike the other stages, this one praises the player for 1 s before fading out and swapping
	/// arenas.
	/// </summary>
	public virtual IEnumerator TutorialDodge() {
		if(giocatori[1].balloon.activeSelf) {
			StartCoroutine(giocatori[1].BalloonMuori());
		}
		
		giocatori[0].RilasciaComandi();
		giocatori[0].NascondiUI();
		giocatori[0].noInput = true;
		giocatori[0].RilasciaComandi();
		giocatori[0].direzione = Vector3.zero;
		giocatori[0].rigidbody.velocity = new Vector3(0, giocatori[0].rigidbody.velocity.y, giocatori[0].rigidbody.velocity.z);
		giocatori[0].rigidbody.velocity = new Vector3(giocatori[0].rigidbody.velocity.x, giocatori[0].rigidbody.velocity.y, 0);
		giocatori[0].direzioneObj.transform.forward = new Vector3(0, 0, -1);
		giocatori[0].mesh.transform.forward = new Vector3(0, 0, -1);
		
		giocatori[1].direzione = Vector3.zero;
		giocatori[1].rigidbody.velocity = new Vector3(0, giocatori[1].rigidbody.velocity.y, giocatori[1].rigidbody.velocity.z);
		giocatori[1].rigidbody.velocity = new Vector3(giocatori[1].rigidbody.velocity.x, giocatori[1].rigidbody.velocity.y, 0);
		giocatori[1].direzioneObj.transform.forward = new Vector3(0, 0, -1);
		giocatori[1].mesh.transform.forward = new Vector3(0, 0, -1);
		
		yield return new WaitForSeconds(1);
		giocatori[1].balloonScritta.fontStyle = FontStyle.Normal;
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("OTTIMO!", 50, 2));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("PERFECT!", 50, 2));
		}
		yield return new WaitForSeconds(2.3f);
		FadeOut(0.75f);
		yield return new WaitForSeconds(0.75f);
		tutorialOggetti[1].SetActive(false);
		tutorialOggetti[2].SetActive(true);
		giocatori[0].transform.position = tutorial3Pos[0].position;
		giocatori[1].transform.position = tutorial3Pos[1].position;
		StartCoroutine(FadeIn(1));
		
		giocatori[1].balloonScritta.fontStyle = FontStyle.Normal;
		yield return new WaitForSeconds(1);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("PER VINCERE\nDEVI IMPARARE\nCOME SCHIVARE!", 50, 3));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("YOU HAVE TO\nLEARN HOW TO\nDODGE!", 50, 3));
		}
		yield return new WaitForSeconds(3.3f);
		giocatori[1].balloonScritta.fontStyle = FontStyle.Bold;
		if(Application.platform == RuntimePlatform.Android) {
			if(lingua == "Italian") {
				StartCoroutine(giocatori[1].BalloonLungo("PREMI 'B'\nPER SCHIVARE!", 50, 80));
			} else {
				StartCoroutine(giocatori[1].BalloonLungo("HOLD 'B'\nTO DODGE!", 50, 80));
			}
		} else {
			if(lingua == "Italian") {
				StartCoroutine(giocatori[1].BalloonLungo("PREMI 'SCHIVA'\nPER ROTOLARE!", 50, 80));
			} else {
				StartCoroutine(giocatori[1].BalloonLungo("HOLD 'DODGE'\nTO ROLL!", 50, 80));
			}
		}
		 // Unlocks walking plus zones A and B; zone C stays off in the tutorial.
		 giocatori[0].comandiTouch.GetStick("Walk").Enable();
		 giocatori[0].comandiTouch.GetStick("Walk").Show();
		 giocatori[0].comandiTouch.GetZone("A").Enable();
		 giocatori[0].comandiTouch.GetZone("A").Show();
		 giocatori[0].comandiTouch.GetZone("B").Enable();
		 giocatori[0].comandiTouch.GetZone("B").Show();
		giocatori[0].noInput = false;
	}
	
	/// <summary>
	/// Arena 4 teaches the recovery jump. The landing hook `TutorialSaltoFinito` is armed 1.8 s
	/// after the last prompt starts.
	/// </summary>
	public virtual IEnumerator TutorialJump() {
		if(giocatori[1].balloon.activeSelf) {
			StartCoroutine(giocatori[1].BalloonMuori());
		}
		
		giocatori[0].RilasciaComandi();
		giocatori[0].NascondiUI();
		giocatori[0].noInput = true;
		giocatori[0].RilasciaComandi();
		giocatori[0].direzione = Vector3.zero;
		giocatori[0].rigidbody.velocity = new Vector3(0, giocatori[0].rigidbody.velocity.y, giocatori[0].rigidbody.velocity.z);
		giocatori[0].rigidbody.velocity = new Vector3(giocatori[0].rigidbody.velocity.x, giocatori[0].rigidbody.velocity.y, 0);
		giocatori[0].direzioneObj.transform.forward = new Vector3(0, 0, -1);
		giocatori[0].mesh.transform.forward = new Vector3(0, 0, -1);
		
		giocatori[1].direzione = Vector3.zero;
		giocatori[1].rigidbody.velocity = new Vector3(0, giocatori[1].rigidbody.velocity.y, giocatori[1].rigidbody.velocity.z);
		giocatori[1].rigidbody.velocity = new Vector3(giocatori[1].rigidbody.velocity.x, giocatori[1].rigidbody.velocity.y, 0);
		giocatori[1].direzioneObj.transform.forward = new Vector3(0, 0, -1);
		giocatori[1].mesh.transform.forward = new Vector3(0, 0, -1);
		
		FadeOut(0.75f);
		yield return new WaitForSeconds(0.75f);
		tutorialOggetti[2].SetActive(false);
		tutorialOggetti[3].SetActive(true);
		giocatori[0].transform.position = tutorial4Pos[0].position;
		giocatori[1].transform.position = tutorial4Pos[1].position;
		StartCoroutine(FadeIn(1));
		
		giocatori[1].balloonScritta.fontStyle = FontStyle.Normal;
		yield return new WaitForSeconds(2);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("COMPLIMENTI!\nABBIAMO QUASI\nFINITO!", 50, 3));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("CONGRATULATIONS!\nKEEP IT UP!", 50, 3));
		}
		yield return new WaitForSeconds(3.3f);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("SE STAI PER\nCADERE PUOI\nSALTARE SUL RING", 50, 3));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("IF YOU ARE\nGOING TO FALL\nYOU CAN JUMP UP", 50, 3));
		}
		giocatori[1].balloonScritta.fontStyle = FontStyle.Bold;
		yield return new WaitForSeconds(3.3f);
		if(Application.platform == RuntimePlatform.Android) {
			if(lingua == "Italian") {
				StartCoroutine(giocatori[1].BalloonLungo("PREMI 'B'\nMENTRE CADI\nPER SALTARE!", 50, 80));
			} else {
				StartCoroutine(giocatori[1].BalloonLungo("PRESS 'B'\nWHILE FALLING\nTO JUMP!", 50, 80));
			}
		} else {
			if(lingua == "Italian") {
				StartCoroutine(giocatori[1].BalloonLungo("PREMI 'SCHIVA'\nMENTRE CADI\nPER SALTARE!", 50, 80));
			} else {
				StartCoroutine(giocatori[1].BalloonLungo("PRESS 'DODGE'\nWHILE FALLING\nTO JUMP!", 50, 80));
			}
		}
		// While `tutSalto` is false, a landing reported to `TutorialSaltoFinito` is ignored, so an
		// early landing cannot skip the stage.
		yield return new WaitForSeconds(1.8f);
		//Attiva il controllo se si cade per fermare la rotazione della telecamera
		tutSalto = true;
		 giocatori[0].comandiTouch.GetStick("Walk").Enable();
		 giocatori[0].comandiTouch.GetStick("Walk").Show();
		 giocatori[0].comandiTouch.GetZone("A").Enable();
		 giocatori[0].comandiTouch.GetZone("A").Show();
		 giocatori[0].comandiTouch.GetZone("B").Enable();
		 giocatori[0].comandiTouch.GetZone("B").Show();
		giocatori[0].noInput = false;
	}
	
	/// <summary>
	/// Runs at most once per arming: clearing `tutSalto` right after starting `TutorialSpecial`
	/// blocks repeated landings.
	/// </summary>
	public virtual void TutorialSaltoFinito() {
		//Quando il giocatore salta e atterra termina un tutorial e ne inizia un altro
		if(tutSalto) {
			StartCoroutine(TutorialSpecial());
			tutSalto = false;
		}
	}
	
	/// <summary>
	/// Arena 5 places the weapon pickup. Picking up the bomb and using it up ends the tutorial
	/// through the bomb latch in `Update`.
	/// </summary>
	public virtual IEnumerator TutorialSpecial() {
		if(giocatori[1].balloon.activeSelf) {
			StartCoroutine(giocatori[1].BalloonMuori());
		}
		
		giocatori[0].RilasciaComandi();
		giocatori[0].NascondiUI();
		giocatori[0].noInput = true;
		giocatori[0].RilasciaComandi();
		giocatori[0].direzione = Vector3.zero;
		giocatori[0].rigidbody.velocity = new Vector3(0, giocatori[0].rigidbody.velocity.y, giocatori[0].rigidbody.velocity.z);
		giocatori[0].rigidbody.velocity = new Vector3(giocatori[0].rigidbody.velocity.x, giocatori[0].rigidbody.velocity.y, 0);
		giocatori[0].direzioneObj.transform.forward = new Vector3(0, 0, -1);
		giocatori[0].mesh.transform.forward = new Vector3(0, 0, -1);
		
		giocatori[1].direzione = Vector3.zero;
		giocatori[1].rigidbody.velocity = new Vector3(0, giocatori[1].rigidbody.velocity.y, giocatori[1].rigidbody.velocity.z);
		giocatori[1].rigidbody.velocity = new Vector3(giocatori[1].rigidbody.velocity.x, giocatori[1].rigidbody.velocity.y, 0);
		giocatori[1].direzioneObj.transform.forward = new Vector3(0, 0, -1);
		giocatori[1].mesh.transform.forward = new Vector3(0, 0, -1);
		
		yield return new WaitForSeconds(1);
		FadeOut(0.75f);
		yield return new WaitForSeconds(0.75f);
		tutorialOggetti[3].SetActive(false);
		tutorialOggetti[4].SetActive(true);
		giocatori[0].transform.position = tutorial5Pos[0].position;
		giocatori[1].transform.position = tutorial5Pos[1].position;
		
		giocatori[1].balloonScritta.fontStyle = FontStyle.Normal;
		StartCoroutine(FadeIn(1));
		yield return new WaitForSeconds(1);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("ECCO L'ULTIMA\nPERLA DI\nSAGGEZZA.", 50, 3));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("I'LL GIVE YOU\nTHE LAST\nINSTRUCTION.", 50, 3));
		}
		giocatori[1].balloonScritta.fontStyle = FontStyle.Bold;
		yield return new WaitForSeconds(3.3f);
		if(Application.platform == RuntimePlatform.Android) {
			if(lingua == "Italian") {
				StartCoroutine(giocatori[1].BalloonLungo("RACCOGLI L'ARMA\nE PREMI 'C'\nPER USARLA.", 50, 80));
			} else {
				StartCoroutine(giocatori[1].BalloonLungo("PICK THE WEAPON\nAND PRESS 'C'\nTO SHOOT.", 50, 80));
			}
		} else {
			if(lingua == "Italian") {
				StartCoroutine(giocatori[1].BalloonLungo("RACCOGLI L'ARMA\nE PREMI 'SPECIAL'\nPER USARLA.", 50, 80));
			} else {
				StartCoroutine(giocatori[1].BalloonLungo("PICK THE WEAPON\nAND PRESS 'SPECIAL'\nTO SHOOT.", 45, 80));
			}
		}
		// Zone C is not enabled here, even though the prompt names the 'C' button.
		giocatori[0].comandiTouch.GetStick("Walk").Enable();
		giocatori[0].comandiTouch.GetStick("Walk").Show();
		giocatori[0].comandiTouch.GetZone("A").Enable();
		giocatori[0].comandiTouch.GetZone("A").Show();
		giocatori[0].comandiTouch.GetZone("B").Enable();
		giocatori[0].comandiTouch.GetZone("B").Show();
		giocatori[0].noInput = false;
		//Ora si dovrebbe raccogliere la bomba e il tutorial si dovrebbe concludere
	}
	
	/// <summary>
	/// Freezes player 1 straight away. Player 2 is frozen only after the fade, when both are moved
	/// back to the stage 5 positions.
	/// </summary>
	public virtual IEnumerator TutorialFine() {
		if(giocatori[1].balloon.activeSelf) {
			StartCoroutine(giocatori[1].BalloonMuori());
		}
		
		giocatori[0].RilasciaComandi();
		giocatori[0].NascondiUI();
		giocatori[0].noInput = true;
		giocatori[0].RilasciaComandi();
		giocatori[0].direzione = Vector3.zero;
		giocatori[0].rigidbody.velocity = new Vector3(0, giocatori[0].rigidbody.velocity.y, giocatori[0].rigidbody.velocity.z);
		giocatori[0].rigidbody.velocity = new Vector3(giocatori[0].rigidbody.velocity.x, giocatori[0].rigidbody.velocity.y, 0);
		giocatori[0].direzioneObj.transform.forward = new Vector3(0, 0, -1);
		giocatori[0].mesh.transform.forward = new Vector3(0, 0, -1);
		
		yield return new WaitForSeconds(1);
		FadeOut(0.75f);
		yield return new WaitForSeconds(0.75f);
		// Arena 5 is switched off, and no new arena is switched on for the closing talk.
		tutorialOggetti[4].SetActive(false);
		giocatori[0].transform.position = tutorial5Pos[0].position;
		giocatori[1].transform.position = tutorial5Pos[1].position;
		giocatori[1].direzione = Vector3.zero;
		giocatori[1].rigidbody.velocity = new Vector3(0, giocatori[1].rigidbody.velocity.y, giocatori[1].rigidbody.velocity.z);
		giocatori[1].rigidbody.velocity = new Vector3(giocatori[1].rigidbody.velocity.x, giocatori[1].rigidbody.velocity.y, 0);
		giocatori[1].direzioneObj.transform.forward = new Vector3(0, 0, -1);
		giocatori[1].mesh.transform.forward = new Vector3(0, 0, -1);
		
		giocatori[1].balloonScritta.fontStyle = FontStyle.Normal;
		StartCoroutine(FadeIn(1));
		yield return new WaitForSeconds(1);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("SEI PRONTO!", 50, 2));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("YOU ARE\nREADY!", 50, 2));
		}
		yield return new WaitForSeconds(2.3f);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("ASPETTAMI\nNEL CORTILE\nDI CASA TUA...", 50, 3));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("I'LL WAIT\nFOR YOU IN\nYOUR GARDEN...", 50, 3));
		}
		yield return new WaitForSeconds(3.3f);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[1].BalloonLungo("FAREMO UN\nINCONTRO DI\nPROVA!", 50, 3));
		} else {
			StartCoroutine(giocatori[1].BalloonLungo("WE'LL DO\nA TEST\nMATCH!", 50, 3));
		}
		yield return new WaitForSeconds(3.3f);
		if(lingua == "Italian") {
			StartCoroutine(giocatori[0].BalloonLungo("SI\nSENSEI!", 50, 2));
		} else {
			StartCoroutine(giocatori[0].BalloonLungo("YES\nSENSEI!", 50, 2));
		}
		yield return new WaitForSeconds(2.3f);
		FadeOut(0.75f);
		// After the final fade, the round is set to -1, which `ContoRovescia` later reads for the
		// tournament taunt. On Android, the controller's player camera flag is set before
		// returning to the MenuPlay scene.
		yield return new WaitForSeconds(0.75f);
		//Torna al menù play
		controller.round = -1;
		if(Application.platform == RuntimePlatform.Android) {
			controller.cameraGiocatore = true;
		}
		Application.LoadLevel("MenuPlay");
	}
	
	/// <summary>
	/// Fades the black overlay from 0 to 1 over the given time. It also hides player 1's UI first.
	/// The overlay stays opaque until a later `FadeIn`.
	/// </summary>
	public virtual void FadeOut(float tempoFade) {
		giocatori[0].NascondiUI();
		layoutFader.color = new Color(layoutFader.color.r, layoutFader.color.g, layoutFader.color.b, 0);
		layoutFader.gameObject.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", tempoFade, "onupdatetarget", gameObject, "onupdate", "Fader", "ignoreTimeScale", true));
	}
	
	/// <summary>
	/// Sets the overlay fully opaque, tweens it to clear over the given real time, and deactivates
	/// it afterwards.
	/// </summary>
	public virtual IEnumerator FadeIn(float tempoFade) {
		layoutFader.color = new Color(layoutFader.color.r, layoutFader.color.g, layoutFader.color.b, 1);
		layoutFader.gameObject.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", tempoFade, "onupdatetarget", gameObject, "onupdate", "Fader", "ignoreTimeScale", true));
		// The extra 0.1 s lets the tween reach 0 before the overlay is switched off. This wait is
		// in scaled time, so it lasts much longer if the game is frozen.
		yield return new WaitForSeconds(tempoFade + 0.1f);
		layoutFader.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// iTween callback for both fades that changes only the overlay's alpha.
	/// </summary>
	public virtual void Fader(float alfa) {
		layoutFader.color = new Color(layoutFader.color.r, layoutFader.color.g, layoutFader.color.b, alfa);
	}
}
