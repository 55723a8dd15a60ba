/*
 * Keeps one object alive across scene loads that holds the player's progress (bulloni, exp, rank,
 * owned characters and hats, chosen loadouts) and saves it to PlayerPrefs. Start loads the saved
 * data, then opens MenuHome. Every later scene load first saves, then finds that scene's UI by
 * GameObject name and sets the tournament or free-play flags. The match scene "Prova" then
 * receives the chosen parameters through PassaParametri. In MenuPlay, Update gradually moves
 * pending exp into the slider and pending bulloni into the total, and calls RankUp each time the
 * bar fills.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Controller : MonoBehaviour
{
	/// <summary>
	/// Shown in scrittaBulloni and saved under "Bulloni"; Carica loads anything only when that key
	/// exists.
	/// </summary>
	public int bulloni = 0;
	/// <summary>
	/// PulsanteGiu plays suoni[0] and PulsanteSu plays suoni[1], so the array needs at least two
	/// clips.
	/// </summary>
	public AudioClip[] suoni;
	public bool android;
	/// <summary>
	/// These three counts size the ownership arrays in Start and bound the random picks in
	/// CalcolaSfidaTournament.
	/// </summary>
	public int numMondi;
	public int numPersonaggi;
	public int numCappelli;

	[Range(0,7)]
	[Tooltip("0=RounDude \n1=Bird \n2=MustacheJoe \n3=Phantom \n4=ChibiCyborg \n5=Patcheye \n6=Porker \n7=WiseBall")]
	public int personaggio = 0;
	[Range(0,20)]
	[Tooltip("0=Pelato \n1=Baseball \n2=Cowboy \n3=Corona \n4=Antenna \n5=Pirata \n6=Tuba \n7=Cinese \n8=Paglia \n9=Sombrero  \n10=Mago \n11=Vichingo \n12=Laureato \n13=DavyCrocket \n14=PacMan \n15=Polpo \n16=Tazza \n17=Pentola \n18=Parrucca \n19=Mohawk")]
	public int cappello = 0;
	[Range(0,7)]
	[Tooltip("0=RounDude \n1=Bird \n2=MustacheJoe \n3=Phantom \n4=ChibiCyborg \n5=Patcheye \n6=Porker \n7=WiseBall")]
	public int personaggio2 = 0;
	[Range(0,20)]
	[Tooltip("0=Pelato \n1=Baseball \n2=Cowboy \n3=Corona \n4=Antenna \n5=Pirata \n6=Tuba \n7=Cinese \n8=Paglia \n9=Sombrero  \n10=Mago \n11=Vichingo \n12=Laureato \n13=DavyCrocket \n14=PacMan \n15=Polpo \n16=Tazza \n17=Pentola \n18=Parrucca \n19=Mohawk")]
	public int cappello2 = 0;
	[Range(0,7)]
	[Tooltip("0=RounDude \n1=Bird \n2=MustacheJoe \n3=Phantom \n4=ChibiCyborg \n5=Patcheye \n6=Porker \n7=WiseBall")]
	public int personaggioAvversario = 0;
	[Range(0,20)]
	[Tooltip("0=Pelato \n1=Baseball \n2=Cowboy \n3=Corona \n4=Antenna \n5=Pirata \n6=Tuba \n7=Cinese \n8=Paglia \n9=Sombrero  \n10=Mago \n11=Vichingo \n12=Laureato \n13=DavyCrocket \n14=PacMan \n15=Polpo \n16=Tazza \n17=Pentola \n18=Parrucca \n19=Mohawk")]
	public int cappelloAvversario = 0;
	[Range(0,8)]
	[Tooltip("0=  \n1=Volante \n2=West \n3=Torre \n4=Mecha \n5=Isola \n6=Soggiorno \n7=Dojo \n8=Tavolo")]
	public int mondoFreePlay = 0;
	[Range(0,8)]
	[Tooltip("0=  \n1=Volante \n2=West \n3=Torre \n4=Mecha \n5=Isola \n6=Soggiorno \n7=Dojo \n8=Tavolo")]
	public int mondoTournament = 0;

	[Range(0f,1f)]
	public float difficoltaTournament;
	[Range(0f,1f)]
	public float difficoltaFreePlay;

	/// <summary>
	/// tournament and freePlay are set when a menu scene loads and read by PassaParametri when
	/// "Prova" loads; loading MenuPlay clears both.
	/// </summary>
	public bool tournament;
	public bool freePlay;

	public AudioSource musica;
	/// <summary>
	/// Start creates both arrays with only index 0 owned; Carica may replace them with saved arrays
	/// of the saved length.
	/// </summary>
	public bool[] cappelliOwned;
	public bool[] personaggiOwned;
	public int exp = 0;
	public int expBarra = 0;
	/// <summary>
	/// Pending exp; in MenuPlay, Update drains it into the slider over several frames and may leave
	/// it slightly below zero.
	/// </summary>
	public float expDaAssegnare = 0;
	/// <summary>
	/// Pending bulloni; Update moves one of them into bulloni each frame while MenuPlay is loaded.
	/// </summary>
	public int bulloniDaAssegnare = 0;
	public int expProssimoLivello;
	/// <summary>
	/// Sets the bar size as 5 + 2 * rank, e.g. rank 3 gives a bar of 11.
	/// </summary>
	public int rank = 0;


	/// <summary>
	/// Chooses whether the second free-play fighter is the CPU (giocatore 0) or a second human
	/// (giocatore 2).
	/// </summary>
	public bool freePlayCPU = false;
	public int freePlayCPUdifficolta;

	/// <summary>
	/// AggiornaBarra resets and recomputes these three values on each call.
	/// </summary>
	public float attacco = 0;
	public float difesa = 0;
	public float velocita = 0;

	/// <summary>
	/// AggiornaBarra writes indices 0 to 2 of both arrays, so each must hold at least three
	/// entries.
	/// </summary>
	public float[] lunghezzaVerde;
	public float[] lunghezzaBlu;


	public Text scrittaRank;
	public GameObject layoutMenuPlay;
	/// <summary>
	/// -2 sends the player to the tutorial, -1 is labelled as training with difficulty 0, and 0 or
	/// more are numbered rounds; Start sets -2 before Carica, so a profile with no save starts in
	/// the tutorial.
	/// </summary>
	public int round = 0;
	/// <summary>
	/// Snapshot of the slider value taken once the pending exp is used up; Salva stores it as an
	/// int, so 4.8 is saved as 4.
	/// </summary>
	public float expBarraDaSalvare = 0;




	private Text cpuSkill;
	private ControllerLivello controllerLivello;
	private Text expNextLevel;
	private Slider expSlider;
	private FuocoRank fuocoRankUp;
	private Text scrittaExpReward, scrittaBulloniReward;
	private Text numRoundScritta;
	public Text scrittaBulloni;

	/// <summary>
	/// Last value written to scrittaBulloni, so the text is rewritten only when bulloni changes.
	/// </summary>
	private int oldBulloni = 0;
	/// <summary>
	/// Both rewards are computed by CalcolaSfidaTournament and added to the pending pools by
	/// PrendiRicompensa.
	/// </summary>
	public int expReward = 0;
	public int bulloniReward = 0;
	/// <summary>
	/// The system language name; only "Italian" is checked, in CalcolaSfidaTournament.
	/// </summary>
	public string lingua;

	public bool cameraGiocatore;
	public bool noMusica;
	public int viteFreePlay;

	/// <summary>
	/// Drawn from the round seed: 0 to 9 with a 70% chance, otherwise 10 to 17.
	/// </summary>
	public int questBonus = 0;








	public void Awake()
	{

		// Without this the object and all progress held in its fields would be destroyed when
		// MenuHome loads.
		DontDestroyOnLoad(gameObject);

		if (Application.platform == RuntimePlatform.Android)
		{
			android = true;
			Screen.showCursor = false;
		}

		// Key bindings are set only off Android; on Android the cursor is hidden instead.
		if (!android)
			SetControls();
	}

	IEnumerator Start()
	{
		lingua = Application.systemLanguage.ToString();
		
		if (android)
			Screen.sleepTimeout = 100;

		// Allocated before Carica, so a profile with no save still owns item 0 of each kind.
		cappelliOwned = new bool[numCappelli];
		personaggiOwned = new bool[numPersonaggi];
		
		cappelliOwned[0] = true;
		personaggiOwned[0] = true;
		round = -2;
		Carica();
		yield return new WaitForSeconds(1);
		// Runs one second after loading, and OnLevelWasLoaded then saves the state just loaded.
		Application.LoadLevel("MenuHome");
		


	}

	public void Update()
	{
		// Lines further down unmute whenever no ControllerLivello is bound, so this check keeps
		// music muted when noMusica is on.
		if (noMusica && !musica.mute)
			musica.mute = true;

		if (expNextLevel)
		{
			// Refreshed every frame so the figure follows the bar while pending exp drains or a
			// tween runs.
			expProssimoLivello = Mathf.RoundToInt(expSlider.maxValue - expSlider.value);
			expNextLevel.text = "" + expProssimoLivello;
		}




		if (Application.loadedLevelName == "MenuPlay")
		{
			if (expDaAssegnare > 0)
			{

				if (layoutMenuPlay && layoutMenuPlay.activeSelf == false)
					layoutMenuPlay.SetActive(true);

				float valoreIniziale = expDaAssegnare;

				int ranking = rank;
				if (rank > 10)
					ranking = 10;
				
				// The drain rate is 3 * (min(rank, 10) + 1) per second: at rank 2 that is 9 per
				// second, so 7 pending exp takes about 0.78 s.
				expDaAssegnare = expDaAssegnare - (Time.deltaTime * 3 * (ranking + 1));
				// The slider gains exactly the amount drained this frame, including any overshoot
				// past zero.
				expSlider.value = expSlider.value + (valoreIniziale - expDaAssegnare);
			}
			else
			{
				if (layoutMenuPlay && layoutMenuPlay.activeSelf == true)
					layoutMenuPlay.SetActive(false);

				if (expSlider)
					expBarraDaSalvare = expSlider.value;
			}

			if (bulloniDaAssegnare > 0)
			{
				bulloniDaAssegnare--;
				bulloni++;
			}

		}

		// Checked on every scene, so a tween in AumentaExp can also trigger a rank-up; RankUp sets
		// the value back to 0, so it fires once per full bar.
		if (expSlider && expSlider.value >= expSlider.maxValue)
			RankUp(rank + 1);

		// controllerLivello is bound only in "Prova"; once that scene unloads, the destroyed
		// component tests false, so music comes back.
		if (!noMusica && controllerLivello && !musica.mute)
			musica.mute = true;

		if (!noMusica && !controllerLivello && musica.mute)
			musica.mute = false;


		if (oldBulloni != bulloni)
		{
			oldBulloni = bulloni;
			if (scrittaBulloni)
				scrittaBulloni.text = "" + bulloni;
		}
	}

	public void OnLevelWasLoaded(int level)
	{

		// Saving first means every scene change also stores the progress.
		Salva();


		if (Application.loadedLevelName == "Prova")
		{
			// PassaParametri needs this reference and the flags set by the menu scene loaded
			// earlier.
			controllerLivello = GameObject.Find("111_ControllerLivello").GetComponent(typeof(ControllerLivello)) as ControllerLivello;
			PassaParametri();
		}

		if (Application.loadedLevelName == "MenuTournament")
		{
			// A player still on round -2 goes to the match scene as the tutorial instead of the
			// tournament menu; it is a tournament match too, so PassaParametri sets up the tutorial.
			tournament = true;
			freePlay = false;
			if (round == -2)
				Application.LoadLevel("Prova");
			else
			{
				CalcolaSfidaTournament();
				tournament = true;
				freePlay = false;
			}
		}

		if (Application.loadedLevelName == "MenuFreePlay")
		{
			cpuSkill = GameObject.Find("CPUskill").GetComponent(typeof(Text)) as Text;
			// The call with 0 only clamps and shows the value, so free play always opens at skill
			// 5.
			difficoltaFreePlay = 0.5f;
			CambiaSkillCPU(0);
			tournament = false;
			freePlay = true;
		}

		if (Application.loadedLevelName == "MenuPlay")
		{
			// Steps each selection down to an owned item, so the player cannot enter play with a
			// locked character or hat.
			ArretraCappello();
			ArretraCorpo();
			freePlay = false;
			tournament = false;
		}

		// Each UI lookup is optional; when a scene lacks the object, the field keeps its earlier
		// reference.
		if (GameObject.Find("ScrittaBulloni"))
		{
			scrittaBulloni = GameObject.Find("ScrittaBulloni").GetComponent(typeof(Text)) as Text;
			scrittaBulloni.text = "" + bulloni;
		}

		if (GameObject.Find("SliderExp"))
		{
			expSlider = GameObject.Find("SliderExp").GetComponent(typeof(Slider)) as Slider;
			expSlider.maxValue = 5 + (rank * 2);
			// Restores the bar from the saved snapshot, not from exp.
			expSlider.value = expBarraDaSalvare;
		}

		if (GameObject.Find("FuocoRankUp"))
			fuocoRankUp = GameObject.Find("FuocoRankUp").GetComponent(typeof(FuocoRank)) as FuocoRank;

		if (GameObject.Find("LayoutMenuPlay"))
			layoutMenuPlay = GameObject.Find("LayoutMenuPlay");

		if (GameObject.Find("RankNum"))
		{
			scrittaRank = GameObject.Find("RankNum").GetComponent(typeof(Text)) as Text;
			scrittaRank.text = "" + rank;
		}

		if (GameObject.Find("EXPnecessaria"))
		{
			expNextLevel = GameObject.Find("EXPnecessaria").GetComponent(typeof(Text)) as Text;
			// Reads expSlider, so a scene with "EXPnecessaria" must also have "SliderExp" or have
			// bound it before.
			expProssimoLivello = (int)(expSlider.maxValue - expSlider.value);
			expNextLevel.text = "" + expProssimoLivello;
		}
	}

	public void SetControls()
	{

		// Bindings depend on the joystick count: one gives P1 the pad and P2 the keyboard, two
		// give each player a pad, none gives P1 WASD and mouse and P2 the arrows and keypad; other
		// counts set nothing here.
		if (Input.GetJoystickNames().Length == 1) //Controller 1 P
		{
			cInput.SetKey("Left_P1", "Joy1 Axis 1-"); //Sx Controller
			cInput.SetKey("Right_P1", "Joy1 Axis 1+"); //Dx Controller
			cInput.SetKey("Up_P1", "Joy1 Axis 2-"); //Su Controller
			cInput.SetKey("Down_P1", "Joy1 Axis 2+"); //Gi Controller
			cInput.SetKey("Fire1_P1", "Joystick1Button7"); //A Controller
			cInput.SetKey("Fire2_P1", "Joystick1Button2"); //X Controller
			cInput.SetKey("Fire3_P1", "Joystick1Button3"); //Y Controller
			cInput.SetKey("Pause", "Joystick1Button9");
			cInput.SetAxis("Horizontal_P1", "Left_P1", "Right_P1", 30, 30, 0.19f);
			cInput.SetAxis("Vertical_P1", "Down_P1", "Up_P1", 30, 30, 0.19f);

			cInput.SetKey("Left_P2", "LeftArrow"); //Sx P2
			cInput.SetKey("Right_P2", "RightArrow"); //Dx P2
			cInput.SetKey("Up_P2", "UpArrow"); //Su P2
			cInput.SetKey("Down_P2", "DownArrow"); //Gi P2
			cInput.SetKey("Fire1_P2", "Keypad0"); //A P2
			cInput.SetKey("Fire2_P2", "Keypad6");
			cInput.SetKey("Fire3_P2", "Keypad5");
			cInput.SetAxis("Horizontal_P2", "Left_P2", "Right_P2", 30, 30, 0.19f);
			cInput.SetAxis("Vertical_P2", "Down_P2", "Up_P2", 30, 30, 0.19f);
		}

		if (Input.GetJoystickNames().Length == 2) //Controller 2 J
		{
			cInput.SetKey("Left_P1", "Joy1 Axis 1-"); //Sx Controller
			cInput.SetKey("Right_P1", "Joy1 Axis 1+"); //Dx Controller
			cInput.SetKey("Up_P1", "Joy1 Axis 2-"); //Su Controller
			cInput.SetKey("Down_P1", "Joy1 Axis 2+"); //Gi Controller
			cInput.SetKey("Fire1_P1", "Joystick1Button7"); //A Controller
			cInput.SetKey("Fire2_P1", "Joystick1Button2"); //X Controller
			cInput.SetKey("Fire3_P1", "Joystick1Button3"); //Y Controller
			cInput.SetKey("Pause", "Joystick1Button9");
			cInput.SetAxis("Horizontal_P1", "Left_P1", "Right_P1", 30, 30, 0.19f);
			cInput.SetAxis("Vertical_P1", "Down_P1", "Up_P1", 30, 30, 0.19f);

			cInput.SetKey("Left_P2", "Joy2 Axis 1-"); //Sx Controller
			cInput.SetKey("Right_P2", "Joy2 Axis 1+"); //Dx Controller
			cInput.SetKey("Up_P2", "Joy2 Axis 2-"); //Su Controller
			cInput.SetKey("Down_P2", "Joy2 Axis 2+"); //Gi Controller

			cInput.SetKey("Fire1_P2", "Joystick2Button9"); //A Controller
			cInput.SetKey("Fire2_P2", "Joystick2Button2"); //X Controller
			cInput.SetKey("Fire3_P2", "Joystick2Button0"); //Y Controller
			cInput.SetAxis("Horizontal_P2", "Left_P2", "Right_P2", 30, 30, 0.19f);
			cInput.SetAxis("Vertical_P2", "Down_P2", "Up_P2", 30, 30, 0.19f);
		}


		if (Input.GetJoystickNames().Length == 0) //No controller
		{
			cInput.SetKey("Left_P1", "A"); //Left P1
			cInput.SetKey("Right_P1", "D"); //Right P1
			cInput.SetKey("Up_P1", "W"); //Up P1
			cInput.SetKey("Down_P1", "S"); //Down P1
			cInput.SetKey("Fire1_P1", "Mouse0"); //Sx Mouse
			cInput.SetKey("Fire2_P1", "Mouse1"); //Dx Mouse
			cInput.SetKey("Fire3_P1", "Mouse3"); //Mouse4
			cInput.SetKey("Pause", "P");
			cInput.SetAxis("Horizontal_P1", "Left_P1", "Right_P1", 30, 30, 0.001f);
			cInput.SetAxis("Vertical_P1", "Down_P1", "Up_P1", 30, 30, 0.001f);

			cInput.SetKey("Left_P2", "LeftArrow"); //Sx P2
			cInput.SetKey("Right_P2", "RightArrow"); //Dx P2
			cInput.SetKey("Up_P2", "UpArrow"); //Su P2
			cInput.SetKey("Down_P2", "DownArrow"); //Gi P2
			cInput.SetKey("Fire1_P2", "Keypad0"); //A P2
			cInput.SetKey("Fire2_P2", "Keypad6");
			cInput.SetKey("Fire3_P2", "Keypad5");
			cInput.SetAxis("Horizontal_P2", "Left_P2", "Right_P2", 30, 30, 0.19f);
			cInput.SetAxis("Vertical_P2", "Down_P2", "Up_P2", 30, 30, 0.19f);
		}
	}
		   
  

	public void AggiungiExp(int numExp)
	{
		// Clears any overshoot left by Update's drain so that exp added now is not reduced by it.
		if (expDaAssegnare < 0)
			expDaAssegnare = 0;

		// Needs expSlider and expNextLevel already bound by OnLevelWasLoaded.
		expProssimoLivello = (int)(expSlider.maxValue - expSlider.value);
		expNextLevel.text = "" + expProssimoLivello;
		expDaAssegnare = expDaAssegnare + numExp;
		exp = exp + numExp;
	}

	public void PulsanteGiu()
	{
		GetComponent<AudioSource>().clip = suoni[0];
		GetComponent<AudioSource>().Play();
	}
	public void PulsanteSu()
	{
		GetComponent<AudioSource>().clip = suoni[1];
		GetComponent<AudioSource>().Play();
	}
	public void PulsanteCambiaLivello(string livello)
	{
		// Restores normal time before the load so the next scene does not inherit a changed time
		// scale.
		Time.timeScale = 1;
		
		
		// "Ripeti" reloads the current scene by index; any other string is loaded as a scene name.
		if (livello != "Ripeti")
			Application.LoadLevel(livello);
		else
			Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// The green lengths come from the character alone and the blue ones from character plus hat,
	/// so the two bars show base and total stats.
	/// </summary>
	public void AggiornaBarra()
	{
		attacco = 0;
		difesa = 0;
		velocita = 0;

		switch(personaggio)
		{
			case 0:
				attacco += 0.3f;
				difesa += 0.3f;
				velocita += 0.3f;
				break;

			case 1:
				attacco += 0.2f;
				difesa += 0.4f;
				velocita += 0.3f;
				break;

			case 2:
				attacco += 0.5f;
				difesa += 0.1f;
				velocita += 0.3f;
				break;

			case 3:
				attacco += 0.1f;
				difesa += 0.3f;
				velocita += 0.5f;
				break;

			case 4:
				attacco += 0.4f;
				difesa += 0.2f;
				velocita += 0.3f;
				break;

			case 5:
				attacco += 0.5f;
				difesa += 0.2f;
				velocita += 0.2f;
				break;

			case 6:
				attacco += 0.3f;
				difesa += 0.5f;
				velocita += 0.1f;
				break;

			case 7:
				attacco += 0.3f;
				difesa += 0.4f;
				velocita += 0.2f;
				break;
		}


		//Calcolo lunghezze verdi
		lunghezzaVerde[0] = 0.1f*((((0.8f * (10 * attacco)) - ((10 * attacco) * 0.04f)) + 0.04f));
		lunghezzaVerde[1] = 0.1f*((((0.8f * (10 * difesa)) - ((10 * difesa) * 0.04f)) + 0.04f));
		lunghezzaVerde[2] = 0.1f*((((0.8f * (10 * velocita)) - ((10 * velocita) * 0.04f)) + 0.04f));

		switch(cappello)
		{
			case 1:
			attacco += 0.2f;
			difesa += 0.2f;
			velocita += 0.2f;
			break;

			case 2:
			attacco += 0.3f;
			difesa += 0.1f;
			velocita += 0.2f;
			break;

			case 3:
			attacco += 0.2f;
			difesa += 0.3f;
			velocita += 0.1f;
			break;

			case 4:
			attacco += 0.3f;
			difesa += 0f;
			velocita += 0.3f;
			break;

			case 5:
			attacco += 0.4f;
			difesa += 0.1f;
			velocita += 0.1f;
			break;

			case 6:
			attacco += 0f;
			difesa += 0.5f;
			velocita += 0.1f;
			break;

			case 7:
			attacco += 0.1f;
			difesa += 0.4f;
			velocita += 0.1f;
			break;

			case 8:
			attacco += 0.1f;
			difesa += 0.3f;
			velocita += 0.2f;
			break;

			case 9:
			attacco += 0.3f;
			difesa += 0.3f;
			velocita += 0.0f;
			break;

			case 10:
			attacco += 0.1f;
			difesa += 0.1f;
			velocita += 0.4f;
			break;

			case 11:
			attacco += 0.5f;
			difesa += 0.1f;
			velocita += 0.0f;
			break;

			case 12:
			attacco += 0.3f;
			difesa += 0.2f;
			velocita += 0.1f;
			break;

			case 13:
			attacco += 0.0f;
			difesa += 0.3f;
			velocita += 0.3f;
			break;

			case 14:
			attacco += 0.1f;
			difesa += 0.0f;
			velocita += 0.5f;
			break;

			case 15:
			attacco += 0.0f;
			difesa += 0.2f;
			velocita += 0.4f;
			break;

			case 16:
			attacco += 0.1f;
			difesa += 0.2f;
			velocita += 0.3f;
			break;

			case 17:
			attacco += 0.0f;
			difesa += 0.4f;
			velocita += 0.2f;
			break;

			case 18:
			attacco += 0.1f;
			difesa += 0.3f;
			velocita += 0.2f;
			break;

			case 19:
			attacco += 0.4f;
			difesa += 0.0f;
			velocita += 0.2f;
			break;

		}

		// The sums are rounded to tenths, so that e.g. 0.3f + 0.4f matches 0.7f below.
		attacco = Mathf.Round(attacco * 10) / 10;
		difesa = Mathf.Round(difesa * 10) / 10;
		velocita = Mathf.Round(velocita * 10) / 10;

		//Calcolo lunghezze blu
		if (attacco == 0.1f) lunghezzaBlu[0] = 0.1f;
		if (attacco == 0.2f) lunghezzaBlu[0] = 0.172f;
		if (attacco == 0.3f) lunghezzaBlu[0] = 0.245f;
		if (attacco == 0.4f) lunghezzaBlu[0] = 0.317f;
		if (attacco == 0.5f) lunghezzaBlu[0] = 0.390f;
		if (attacco == 0.6f) lunghezzaBlu[0] = 0.460f;
		if (attacco == 0.7f) lunghezzaBlu[0] = 0.532f;
		if (attacco == 0.8f) lunghezzaBlu[0] = 0.604f;
		if (attacco == 0.9f) lunghezzaBlu[0] = 0.677f;
		if (attacco == 1f) lunghezzaBlu[0] = 0.749f;

		if (difesa == 0.1f) lunghezzaBlu[1] = 0.1f;
		if (difesa == 0.2f) lunghezzaBlu[1] = 0.172f;
		if (difesa == 0.3f) lunghezzaBlu[1] = 0.245f;
		if (difesa == 0.4f) lunghezzaBlu[1] = 0.317f;
		if (difesa == 0.5f) lunghezzaBlu[1] = 0.390f;
		if (difesa == 0.6f) lunghezzaBlu[1] = 0.460f;
		if (difesa == 0.7f) lunghezzaBlu[1] = 0.532f;
		if (difesa == 0.8f) lunghezzaBlu[1] = 0.604f;
		if (difesa == 0.9f) lunghezzaBlu[1] = 0.677f;
		if (difesa == 1f) lunghezzaBlu[1] = 0.749f;

		if (velocita == 0.1f) lunghezzaBlu[2] = 0.1f;
		if (velocita == 0.2f) lunghezzaBlu[2] = 0.172f;
		if (velocita == 0.3f) lunghezzaBlu[2] = 0.245f;
		if (velocita == 0.4f) lunghezzaBlu[2] = 0.317f;
		if (velocita == 0.5f) lunghezzaBlu[2] = 0.390f;
		if (velocita == 0.6f) lunghezzaBlu[2] = 0.460f;
		if (velocita == 0.7f) lunghezzaBlu[2] = 0.532f;
		if (velocita == 0.8f) lunghezzaBlu[2] = 0.604f;
		if (velocita == 0.9f) lunghezzaBlu[2] = 0.677f;
		if (velocita == 1f) lunghezzaBlu[2] = 0.749f;


	}

	public void AumentaExp(float expOttenuta)
	{
		// iTween moves the bar from its value to value + expOttenuta over one second, calling
		// TweenVariabile with each step.
		float toValue = expSlider.value+expOttenuta;
		iTween.ValueTo(gameObject, iTween.Hash("from", expSlider.value, "to", toValue, "time", 1f, "onupdatetarget", gameObject, "onupdate", "TweenVariabile" ));
	}

	public void TweenVariabile(float newValue)
	{
		expSlider.value = newValue;

	}

	public void RankUp(int nextRank)
	{
		// Raises rank by one, empties the bar and enlarges it, e.g. rank 4 gets a maximum of 13;
		// scrittaRank and fuocoRankUp must be bound.
		rank++;
		scrittaRank.text = "" + rank;
		expSlider.value = 0;
		expSlider.maxValue = 5 + (rank * 2);
		fuocoRankUp.Attiva();
	}


	public void CalcolaSfidaTournament()
	{
		//Chiamato all'avvio di un menu tournament
		numRoundScritta = GameObject.Find("NumRound").GetComponent(typeof(Text)) as Text;

		if (round >= 0)
			numRoundScritta.text = "" + round;
		else
		{
			if (lingua == "Italian")
				numRoundScritta.text = "ALLENAMENTO";
			else
				numRoundScritta.text = "TRAINING";
		}

		scrittaExpReward = GameObject.Find("ExpReward").GetComponent(typeof(Text)) as Text;
		scrittaBulloniReward = GameObject.Find("BulloniReward").GetComponent(typeof(Text)) as Text;
		cpuSkill = GameObject.Find("CPUskill").GetComponent(typeof(Text)) as Text;

		int roundMax = round;

		if(round > 100)
			roundMax = 100;

		// Seeding with round makes difficulty, questBonus and random opponents the same each time
		// a given round is shown.
		Random.seed = round;

		// For round 20 this gives between 0.2 and 0.5; from round 100 on, the clamp holds it at 1.
		difficoltaTournament = Random.Range(0.00f, 0.30f) + (roundMax * 0.01f);

		difficoltaTournament = Mathf.Clamp(difficoltaTournament , 0 , 1);

		if (round == -1)
			difficoltaTournament = 0;

		if (Random.value < 0.7f)
			questBonus = Random.Range(0, 10);
		else
			questBonus = Random.Range(10, 18);


		// Truncated to one digit, e.g. 0.47 shows as 4; the text turns redder as the number rises,
		// with 2 giving (1, 0.5, 0.5).
		int numSkill = (int)(difficoltaTournament * 10);

		cpuSkill.color = new Color(1, (1f/numSkill), (1f/numSkill));
		cpuSkill.text = "" + numSkill;

		// With difficulty 0.35 at round 20: 7 * 1.35 + 2 = 11.45, truncated to 11 of each.
		expReward = (int)((7 * (1 + difficoltaTournament)) + (roundMax * 0.1f));
		bulloniReward = (int)((7 * (1 + difficoltaTournament)) + (roundMax * 0.1f));

		scrittaExpReward.text = "" + expReward;
		scrittaBulloniReward.text = "" + bulloniReward;

		// Early rounds follow a fixed order, where round n gets opponent, hat and world n + 1; the
		// opponent wraps to 0 past numPersonaggi.
		if (round >= 0 && round < numMondi - 1)
		{
			personaggioAvversario = round + 1;
			
				if (personaggioAvversario >= numPersonaggi)
					personaggioAvversario = 0;

			cappelloAvversario = round + 1;
			mondoTournament = round + 1;
		}

		if (round >= numMondi - 1)
		{
			// The upper bounds of the int Random.Range are exclusive, so every index stays inside
			// its array.
			personaggioAvversario = Random.Range(0, numPersonaggi);
			cappelloAvversario = Random.Range(0, numCappelli);
			mondoTournament = UnityEngine.Random.Range(0, numMondi);
		}

		if (round == -1)
		{
			
			personaggioAvversario = 7;
			cappelloAvversario = 7;
			mondoTournament = 0;
		}

		
	}

	public void PassaParametri() //Passo i parametri alla scena di gioco
	{
		// giocatori[0] is always the local player; giocatori[1] is the opponent set by the
		// branches below.
		controllerLivello.giocatori[0].personaggio = personaggio;
		controllerLivello.giocatori[0].cappello = cappello;

		if (tournament)
		{
			if (round != -2) //Tournament
			{
				controllerLivello.giocatori[1].difficoltaCpu = difficoltaTournament;
				controllerLivello.tournament = true;
				controllerLivello.giocatori[1].personaggio = personaggioAvversario;
				controllerLivello.giocatori[1].cappello = cappelloAvversario;
				controllerLivello.Mondo(mondoTournament);

			}
			else //Tutorial
			{
				controllerLivello.tutorial = true;
				controllerLivello.giocatori[1].personaggio = 7;
				controllerLivello.giocatori[1].cappello = 7;
				// The tutorial opponent uses character 7 and hat 7 and enables mondoTutorial
				// instead of calling Mondo.
				controllerLivello.mondoTutorial.SetActive(true);
			}
		}

		if (freePlay)
		{
			controllerLivello.freePlay = true;
			//FreePlay
			controllerLivello.Mondo(mondoFreePlay);
			controllerLivello.giocatori[1].personaggio = personaggio2;
			controllerLivello.giocatori[1].cappello = cappello2;
			controllerLivello.Mondo(mondoFreePlay);

			if (freePlayCPU)
			{
				controllerLivello.giocatori[1].giocatore = 0;  //2 giocatori = 2
				controllerLivello.giocatori[1].difficoltaCpu = difficoltaFreePlay;
			}
			else
				controllerLivello.giocatori[1].giocatore = 2;
		}
	}

	public void PrendiRicompensa()
	{
		// Rewards go into the pending pools, so the bar and counter fill gradually the next time
		// MenuPlay is shown.
		expDaAssegnare += expReward;
		bulloniDaAssegnare += bulloniReward;
	}

	public void PrendiRicompensaPredefinita(int expPresa, int bulloniPresi)
	{
		expDaAssegnare += expPresa;
		bulloniDaAssegnare += bulloniPresi;
	}

	public void ArretraCappello()
	{
		// Walks down to the nearest owned index; Start marks index 0 owned.
		while (!cappelliOwned[cappello])
			cappello--;
	}

	public void ArretraCorpo()
	{
		while (!personaggiOwned[personaggio])
			personaggio--;
	}

	public void CambiaSkillCPU(int num)
	{
		// Each call moves difficulty by num tenths and clamps it to 0–1.
		difficoltaFreePlay = difficoltaFreePlay + (num * 0.1f);
		if (difficoltaFreePlay < 0)
			difficoltaFreePlay = 0.0f;
		if (difficoltaFreePlay > 1)
			difficoltaFreePlay = 1.0f;
		
		int numSkill = (int)(difficoltaFreePlay * 10);
		
		cpuSkill.color = new Color(1, (1f/numSkill), (1f/numSkill));
		cpuSkill.text = "" + numSkill;
	}

	public void Salva() //Salvataggi
	{
		PlayerPrefs.SetInt("Bulloni", bulloni);
		PlayerPrefs.SetInt("Personaggio", personaggio);
		PlayerPrefs.SetInt("Cappello", cappello);
		// PlayerPrefsX stores the whole array under one key, and Carica reads it back with that
		// same key.
		PlayerPrefsX.SetBoolArray("CappelliOwned", cappelliOwned); 
		PlayerPrefsX.SetBoolArray("PersonaggiOwned", personaggiOwned); 
		PlayerPrefs.SetInt("ExpBarraDaSalvare", (int) expBarraDaSalvare);
		PlayerPrefs.SetInt("Round", round);
		PlayerPrefs.SetInt("Rank", rank);
		PlayerPrefsX.SetBool("CameraGiocatore", cameraGiocatore);
		PlayerPrefsX.SetBool("NoMusica", noMusica);
		PlayerPrefs.Save();
	}

	public void Carica() //Caricamenti
	{
		if (PlayerPrefs.HasKey("Bulloni"))
		{
			bulloni = PlayerPrefs.GetInt("Bulloni");
			personaggio = PlayerPrefs.GetInt("Personaggio");
			cappello = PlayerPrefs.GetInt("Cappello");
			cappelliOwned = PlayerPrefsX.GetBoolArray("CappelliOwned");
			personaggiOwned = PlayerPrefsX.GetBoolArray("PersonaggiOwned");
			expBarraDaSalvare = PlayerPrefs.GetInt("ExpBarraDaSalvare");
			// The current values act as defaults, so a save without these keys keeps round -2 and
			// the current rank.
			round = PlayerPrefs.GetInt("Round", round);
			rank = PlayerPrefs.GetInt("Rank", rank);
			cameraGiocatore = PlayerPrefsX.GetBool("CameraGiocatore");
			noMusica = PlayerPrefsX.GetBool("NoMusica");
		}
	}



	public void OnApplicationQuit()
	{
		// Saves on quit too, since a session can end without another scene load.
		Salva();
	}

	public void CompraBulloni(int bulloniComprati)
	{
		// Adds straight to bulloni, skipping the pending pool and its count-up; it is stored at
		// the next Salva.
		bulloni += bulloniComprati;
	}
}
