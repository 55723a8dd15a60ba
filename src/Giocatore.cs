using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class Giocatore : MonoBehaviour
{

public bool android;

[Tooltip ("0=CPU \n1=PLAYER 1 \n2=PLAYER 2")]
public int giocatore;
public bool cpu;

[Tooltip ("0=Idiota\n1=Campione")]
[Range(0.0f, 1.0f)]
public float difficoltaCpu;

[Range(0.0f, 1.0f)]
public float attacco;
[Range(0.0f, 1.0f)]
public float difesa;
[Range(0.0f, 1.0f)]
public float velocitaStat;

[Tooltip ("0=RounDude \n1=Bird \n2=MustacheJoe \n3=Phantom \n4=ChibiCyborg \n5=Patcheye \n6=Porker \n7=WiseBall")]
[Range(0, 7)]
public int personaggio;

[Tooltip ("0=Pelato \n1=Baseball \n2=Cowboy \n3=Corona \n4=Antenna \n5=Pirata \n6=Tuba \n7=Cinese \n8=Paglia \n9=Sombrero  \n10=Mago \n11=Vichingo \n12=Laureato \n13=DavyCrocket \n14=PacMan \n15=Polpo \n16=Tazza \n17=Pentola \n18=Parrucca \n19=Mohawk")]
[Range(0, 20)]
public int cappello;

public bool debug;
public float vita;
public int vite;
public bool perso;
public bool vinto;
public float velocita;
public float schivata;
public float orizzontale;
public float verticale;
public bool canSalto;
public float salto;
public float potenzaSpinta;
public GameObject centro;
public Vector3 velAttuale;
public Vector3 direzione;
public float velMax;
public ParticleSystem flashParticle;
public float velocitaFlash;
public float velocitaFlashMax;
public float gravita;
public bool flash;
public bool noInput;
public bool immobile;
public bool ghiacciato;
public bool scudo;
public bool munizioneGhiaccio;
public bool munizioneMitraglia;
public bool munizioneLaser;
public bool munizioneMina;
public bool munizioneBomba;
private float timerGhiacciato;
private float timerScudo;
public GameObject ghiaccio;
public GameObject sferaEnergetica;
public bool rallentato;
public bool rallentatoSpecial;
public bool esploso;
public float varRallentato;
public float varRallentatoSpecial;
public float timerArma;
private float timerArmaIniziale;
public float timerArmaPotenziata;
public float velocitaMunizione1;
public float velocitaFrozenOrb;
public float velocitaMunizione2;
public float velocitaMunizioneMitralglia;
public float velocitaLaser;
public GameObject lanciatore;
public Mesh[] meshLista;
public Mesh[] meshListaLowPoly;
public GameObject[] cappelli;
public bool saltato;
public GameObject pinza;
public GameObject pinzaPos;
public AudioClip[] suoni;
public Image[] cuori;
public Image iconaGhiaccio;
public Image iconaMitraglia;
public Image iconaLaser;
public Image iconaMina;
public Image iconaBomba;
public Text scrittaVite;
public Text scrittinaVite;
public float invincibileTimer;
public bool croceRegen;
public bool cuoreRegen;
public bool morto;
public AudioSource altoparlanteCamminata;
public GameObject ombraProiettore;
public GameObject bolle;
public GameObject[] spruzzi;
public float timerArma1;
public GameObject[] munizioni1;
public GameObject[] munizioniMitraglia;
public GameObject particleSpinta;
public GameObject particleLaser;
public GameObject frozenOrbObj;
public GameObject laserObj;
public GameObject minaObj;
public GameObject minaObjObj;
public GameObject bombaObj;
public float timerArmaGhiaccio;
public GameObject[] munizioni2;
public float sogliaSalto;
private bool affoga;
private float timerAria;
private float velocitaIniziale;
private float velocitaInizialeVera;
private float velMaxIniziale;
public GameObject ombra;
private float distToGround;
public GameObject direzioneObj;
public GameObject mesh;
public GameObject meshVera;
public float dampingDirezione;
public float dampingAria;
private float dampingIniziale;
private int i;
private float timerFlash;
public bool nascendo;
public GameObject altoparlante1;
public GameObject altoparlante2;
private bool arma2Pronta;
public GameObject riflesso;
public TouchController comandiTouch;
public GameObject comandiTouchObj;
public GameObject balloon;
public TextMesh balloonScritta;
private float raggio;

//CPU
public ControllerLivello controllerLivello;
public Transform bersaglioCPU;
private bool bersaglioRaggiunto;
public Transform[] waypointsRifugio;
public Transform waypointBonus;
public Transform[] waypointsCardinali;
public GameObject[] waypointsSicuri;
public bool spostamentoCPU;
public bool attaccoCPU;
public bool schivaCPU;
public bool scappaCPU;
public bool specialeCPU;
public bool cercaBonusCPU;
public LayerMask mascheraRaggio;
public bool sinistraOccupata;
public bool destraOccupata;
public bool davantiOccupato;
public bool hoCapitoCheDavantiEOccupato;
public bool inPericolo;
public Giocatore altroGiocatore;
public float distanzaAltro;
public float angololoAltro;
public bool bordo;
public float timerComportamento;
private float cercaBonusTimer;
private float timerFermo;
private float timerSpeciale;
private bool sparatoCpu;
private bool fermo;
public string lingua;

private bool Agiu;
private bool A;
private bool Asu;

private bool Bgiu;
private bool B;
private bool Bsu;

private bool Cgiu;
private bool C;
private bool Csu;

public void Awake() {
	QualitySettings.vSyncCount = 0;
   	Application.targetFrameRate = -1;
}

IEnumerator Start ()  //Comincia parita
{
	android = controllerLivello.android;

	if(android == false) { comandiTouchObj.SetActive(false); }

//SETUP

	if(giocatore == 1) 	//Player 1
	{
		gameObject.tag = "Player1"; 
		gameObject.layer = 8; 
		sferaEnergetica.layer = 20;
	}
	if(giocatore == 2 || giocatore == 0) 	//Player 2
	{
		gameObject.tag = "Player2"; 
		gameObject.layer = 9; 
		sferaEnergetica.layer = 21;
	}

//SETUP

	if(giocatore == 0) { cpu = true; } else { cpu = false; }

	lingua = controllerLivello.lingua;

	raggio = GetComponent<SphereCollider>().radius;

	if(giocatore == 1) { NascondiPulsante(); }

	dampingIniziale = dampingDirezione;
	velocitaIniziale = velocita;
	velocitaInizialeVera = velocita;
	velMaxIniziale = velMax;

	distToGround = collider.bounds.extents.y;

	//Prende le mesh dei personaggi dall'array, usa quelle corrette a seconda della variabile personaggio
	if(android == false) { meshVera.GetComponent<SkinnedMeshRenderer>().sharedMesh = meshLista[personaggio]; }
	else { meshVera.GetComponent<SkinnedMeshRenderer>().sharedMesh = meshListaLowPoly[personaggio]; }
	if(cappello != 0) { cappelli[cappello].SetActive(true); }

	timerArmaIniziale = timerArma;

	mesh.animation["Schivata"].speed = 1.95f;

	scrittaVite.text = "x" + vite;
	scrittinaVite.text = scrittaVite.text;

	waypointsSicuri = GameObject.FindGameObjectsWithTag("WaypointSicuro");



	if(giocatore == 2 || giocatore == 0) { altroGiocatore = GameObject.FindWithTag("Player1").GetComponent<Giocatore>(); }

	yield return new WaitForEndOfFrame();
	if(giocatore == 1) { altroGiocatore = GameObject.FindWithTag("Player2").GetComponent<Giocatore>(); }

	if(controllerLivello.giocatori[1].cpu == false) {
		if(controllerLivello.controller) { controllerLivello.controller.cameraGiocatore = false; }
	}

	CalcolaStatistiche();

	if(controllerLivello.controller) {
		if(controllerLivello.controller.round == -1 && cpu) {
			attacco = 0;
			difesa = 0.2f;
			velocitaStat = 0.2f;
		}
	}

	if(controllerLivello.controller && controllerLivello.tournament) {
		if(controllerLivello.controller.round <= 15 && cpu) {
			attacco *= controllerLivello.controller.round/15f; 
			difesa *= controllerLivello.controller.round/15f;
			velocitaStat *= controllerLivello.controller.round/15f;
		}
	}

	if(difesa == 1) { difesa = 0.94f; }
	velMax += velocitaStat*2;
	velMaxIniziale = velMax;
}
	
void FixedUpdate ()  //Applica forza nella direzione
{
	if(cpu == false) {
		if(!vinto && !immobile && IsGrounded() && !nascendo && !esploso  && !ghiacciato && !morto) { GetComponent<Rigidbody>().AddForce(new Vector3 (orizzontale * velocita, 0, verticale * velocita)); }
		if(!vinto && !immobile && !IsGrounded() && !nascendo && !esploso  && !ghiacciato && !morto) { GetComponent<Rigidbody>().AddForce(new Vector3 (orizzontale * velocita * 0.1f, 0, verticale * velocita * dampingAria)); }
	} 

	else {
		if(spostamentoCPU) {
			if(!vinto && !immobile && IsGrounded() && !nascendo && !esploso  && !ghiacciato && !morto && !bersaglioRaggiunto) { GetComponent<Rigidbody>().AddForce(new Vector3 (orizzontale * velocita, 0, verticale * velocita)); }
			if(!vinto && !immobile && !IsGrounded() && !nascendo && !esploso  && !ghiacciato && !morto && !bersaglioRaggiunto) { GetComponent<Rigidbody>().AddForce(new Vector3 (orizzontale * velocita * 0.1f, 0, verticale * velocita * dampingAria)); }
		}
	}

	if(!IsGrounded() && !nascendo) { //Fa cadere

		if(affoga == false) { GetComponent<Rigidbody>().AddForce(new Vector3 (0, gravita, 0)); }
		else { GetComponent<Rigidbody>().AddForce(new Vector3 (0, gravita*0.1f, 0)); }
		if(rallentato) { rallentato = false; }
		if(rallentatoSpecial) { rallentatoSpecial = false; }
	}
	if(Mathf.Abs(velAttuale.y) > velMax) { 
		if(GetComponent<Rigidbody>().isKinematic == false) { GetComponent<Rigidbody>().velocity = new Vector3 (GetComponent<Rigidbody>().velocity.x, GetComponent<Rigidbody>().velocity.y*0.9f, GetComponent<Rigidbody>().velocity.z); }
	}

}

// Update is called once per frame
void Update ()
{
	cuori[3].fillAmount = (vita - 75) / 25;
	cuori[2].fillAmount = (vita - 50) / 25;
	cuori[1].fillAmount = (vita - 25) / 25;
	cuori[0].fillAmount = vita / 25;

	if(iconaGhiaccio.gameObject.activeSelf) { iconaGhiaccio.fillAmount = (timerArmaGhiaccio - 5) / -5; }
	if(iconaMitraglia.gameObject.activeSelf) { iconaMitraglia.fillAmount = (timerArmaGhiaccio - 5) / -5; }
	if(iconaLaser.gameObject.activeSelf) { iconaLaser.fillAmount = (timerArmaGhiaccio - 5) / -5; }
	if(iconaMina.gameObject.activeSelf) { iconaMina.fillAmount = (timerArmaGhiaccio - 5) / -5; }
	if(iconaBomba.gameObject.activeSelf) { iconaBomba.fillAmount = (timerArmaGhiaccio - 5) / -5; }

	Munizioni();

	if(GetComponent<Rigidbody>().isKinematic == true) { 
		return;	}

	//Stop tutto
	if(esploso == false) {
		if(Mathf.Abs(orizzontale) < 0.1f) { GetComponent<Rigidbody>().velocity = new Vector3 (GetComponent<Rigidbody>().velocity.x*0.9f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z); }
		if(Mathf.Abs(verticale) < 0.1f) { GetComponent<Rigidbody>().velocity = new Vector3 (GetComponent<Rigidbody>().velocity.x, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z*0.9f); }
		velAttuale.x = GetComponent<Rigidbody>().velocity.x;
		velAttuale.y = GetComponent<Rigidbody>().velocity.y;
		velAttuale.z = GetComponent<Rigidbody>().velocity.z;
		if(Mathf.Abs(velAttuale.x) > velMax) { GetComponent<Rigidbody>().velocity = new Vector3 (GetComponent<Rigidbody>().velocity.x*0.9f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z); }
		if(Mathf.Abs(velAttuale.z) > velMax) { GetComponent<Rigidbody>().velocity = new Vector3 (GetComponent<Rigidbody>().velocity.x, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z*0.9f); }
		if(Mathf.Sqrt((velAttuale.x*velAttuale.x) + (velAttuale.z*velAttuale.z)) > velMax) { GetComponent<Rigidbody>().velocity = new Vector3 (GetComponent<Rigidbody>().velocity.x*0.5f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z*0.5f); }

		if(rallentato && Mathf.Sqrt((velAttuale.x*velAttuale.x) + (velAttuale.z*velAttuale.z)) > (velMax*0.1f)) { GetComponent<Rigidbody>().velocity = new Vector3 (GetComponent<Rigidbody>().velocity.x*0.5f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z*0.5f); }
		if(rallentatoSpecial && Mathf.Sqrt((velAttuale.x*velAttuale.x) + (velAttuale.z*velAttuale.z)) > (velMax*0.1f)) { GetComponent<Rigidbody>().velocity = new Vector3 (GetComponent<Rigidbody>().velocity.x*varRallentatoSpecial, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z*varRallentatoSpecial); }
		if(immobile == true && rallentatoSpecial){ rallentatoSpecial = false; }
	}
	else {
		if(Mathf.Abs(velAttuale.x) > (velMax*2)) { GetComponent<Rigidbody>().velocity = new Vector3 (GetComponent<Rigidbody>().velocity.x*0.95f, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z); }
		if(Mathf.Abs(velAttuale.z) > (velMax*2)) { GetComponent<Rigidbody>().velocity = new Vector3 (GetComponent<Rigidbody>().velocity.x, GetComponent<Rigidbody>().velocity.y, GetComponent<Rigidbody>().velocity.z*0.95f); }
	}

	//Si ghiaccia

	if(ghiacciato) {  
	timerGhiacciato -= Time.deltaTime;
	if(ghiaccio.activeSelf == false) { ghiaccio.SetActive(true); }
	}
	if(timerGhiacciato <= 0 && ghiacciato) { ghiacciato = false; if(ghiaccio.activeSelf) { ghiaccio.SetActive(false); } }
	if(ghiacciato) { mesh.animation.Stop(); }

	//Scudo
	if(scudo) { timerScudo -= Time.deltaTime;
	if(sferaEnergetica.activeSelf == false) { sferaEnergetica.SetActive(true); }
	}
	if(timerScudo <= 0 && scudo) { scudo = false; if(sferaEnergetica.activeSelf) { sferaEnergetica.SetActive(false); } }

	//Animazioni default
	if(ghiacciato == false && vinto == false) {
		if(immobile == false && rallentato == false && direzione == Vector3.zero && A == false) { mesh.animation.CrossFade("Idle"); }
		if(immobile == false && rallentato == false && direzione != Vector3.zero) { mesh.animation.CrossFade("Corsa"); }
		if(immobile == false && rallentato == true && direzione != Vector3.zero) {
			if(angololoAltro >= 45) { mesh.animation.CrossFade("SparaCorsa", 0.1f); }
			if(distanzaAltro <= 1.5f && angololoAltro >= 45) { mesh.animation.CrossFade("SparaCorsa", 0.1f); }
			if(distanzaAltro > 1.5f) { mesh.animation.CrossFade("SparaCorsa", 0.1f); }
		}
		if(immobile == false && rallentato == true && distanzaAltro <= 1.5f && angololoAltro < 45) { mesh.animation.CrossFade("Spinta", 0.1f); }
		if(cpu == false && immobile == false && rallentato == true && direzione == Vector3.zero) {
			if(distanzaAltro > 1.5f) { mesh.animation.CrossFade("Spara", 0.1f); }
			if(distanzaAltro <= 1.5f && angololoAltro >= 45) { mesh.animation.CrossFade("Spara", 0.1f); }
		}
		if(cpu && immobile == false && rallentato == true) { if(GetComponent<Rigidbody>().velocity.sqrMagnitude < 0.1f) { mesh.animation.CrossFade("Spara", 0.1f); } }
		if(immobile == false && IsGrounded() == false) { mesh.animation.CrossFade("Fall", 0.1f); }
		if(cpu && controllerLivello.tutorial) { mesh.animation.CrossFade("Idle"); }
	}
	

	//Animazioni vittoria/sconfitta
	
	if(vinto && ghiacciato == false) { mesh.animation.CrossFade("Vittoria", 0.1f); }

	// ------ P1 ------

	if(giocatore == 1 && cpu == false && !controllerLivello.pausa && noInput == false) {
		if(android) {
			orizzontale = CFInput.GetAxis("Horizontal"); 
			verticale = CFInput.GetAxis("Vertical");
			if(debug) {
				orizzontale += cInput.GetAxis("Horizontal_P1");  
				verticale += cInput.GetAxis("Vertical_P1");
			}

			A = CFInput.GetButton("Fire1");
			Agiu = CFInput.GetButtonDown("Fire1");
			Asu = CFInput.GetButtonUp("Fire1");

			B = CFInput.GetButton("Fire2");
			Bgiu = CFInput.GetButtonDown("Fire2");
			Bsu = CFInput.GetButtonUp("Fire2");

			C = CFInput.GetButton("Fire3");
			Cgiu = CFInput.GetButtonDown("Fire3");
			Csu = CFInput.GetButtonUp("Fire3");	
		}
		else {
		orizzontale = cInput.GetAxis("Horizontal_P1");  
		verticale = cInput.GetAxis("Vertical_P1");

		A = cInput.GetKey("Fire1_P1");
		Agiu = cInput.GetKeyDown("Fire1_P1");
		Asu = cInput.GetKeyUp("Fire1_P1");

		B = cInput.GetButton("Fire2_P1");
		Bgiu = cInput.GetButtonDown("Fire2_P1");
		Bsu = cInput.GetButtonUp("Fire2_P1");

		C = cInput.GetButton("Fire3_P1");
		Cgiu = cInput.GetButtonDown("Fire3_P1");
		Csu = cInput.GetButtonUp("Fire3_P1");
		}
		direzione = new Vector3(orizzontale, 0, verticale);		
	}

	// ------ P2 ------

	if(giocatore == 2 && cpu == false && !controllerLivello.pausa && noInput == false) {
		if(android == false) {
			orizzontale = cInput.GetAxis("Horizontal_P2");  
			verticale = cInput.GetAxis("Vertical_P2");

			A = cInput.GetKey("Fire1_P2");
			Agiu = cInput.GetKeyDown("Fire1_P2");
			Asu = cInput.GetKeyUp("Fire1_P2");

			B = cInput.GetButton("Fire2_P2");
			Bgiu = cInput.GetButtonDown("Fire2_P2");
			Bsu = cInput.GetButtonUp("Fire2_P2");

			C = cInput.GetButton("Fire3_P2");
			Cgiu = cInput.GetButtonDown("Fire3_P2");
			Csu = cInput.GetButtonUp("Fire3_P2");
		}
		direzione = new Vector3(orizzontale, 0, verticale);		
	}

	// ------ CPU ------

	if(altroGiocatore) { 
		distanzaAltro = Vector3.Distance(altroGiocatore.gameObject.transform.position, transform.position);
		angololoAltro = Vector3.Angle(altroGiocatore.gameObject.transform.position - transform.position, mesh.transform.forward);
	}

	if(cpu && !controllerLivello.pausa && noInput == false) {

		if(altroGiocatore.ghiacciato && !inPericolo && !attaccoCPU && Random.value <= difficoltaCpu) { attaccoCPU = true; } 
		

		timerComportamento -= Time.deltaTime;
		if(inPericolo && attaccoCPU) { attaccoCPU = false; }
		if(timerComportamento <= 0) {
			if(!cercaBonusCPU && !inPericolo) { if(Random.value <= difficoltaCpu) { attaccoCPU = true; } else { attaccoCPU = false; } }
			timerComportamento = 3;
		} 

		if(spostamentoCPU) {
			direzione = new Vector3(bersaglioCPU.position.x, transform.position.y, bersaglioCPU.position.z) - transform.position;
			direzione = Vector3.ClampMagnitude(direzione, 1);
			if(bersaglioRaggiunto) { direzione = Vector3.zero; }
			orizzontale = direzione.x;
			verticale = direzione.z; 
		}

		if(GetComponent<Rigidbody>().velocity.sqrMagnitude <= 0.1f && fermo == true) { direzione = Vector3.zero; }
		if(GetComponent<Rigidbody>().velocity.sqrMagnitude <= 0.1f) { fermo = true; }
		if(fermo) { timerFermo += Time.deltaTime; }
		if(fermo == false && timerFermo > 0) { timerFermo = 0; }

		if(attaccoCPU && !schivaCPU){
			A = true; //Pow Pow Pa-pow-pa-pow-pow
			Vector3 punto;

			float mult = 1 + distanzaAltro*0.01f;
			if(!altroGiocatore.ghiacciato && altroGiocatore.GetComponent<Rigidbody>().velocity.sqrMagnitude > 1) { punto = altroGiocatore.direzioneObj.transform.position + (altroGiocatore.direzioneObj.transform.forward*(0.1f+distanzaAltro*0.5f)*difficoltaCpu*altroGiocatore.direzione.magnitude*altroGiocatore.GetComponent<Rigidbody>().velocity.normalized.magnitude*mult); }//Il bersaglio e praticamente dove va a parare
			else { punto = altroGiocatore.direzioneObj.transform.position; }
			if(debug) { Debug.DrawRay(transform.position, punto-transform.position, Color.blue); }
			direzione = punto-transform.position;
			direzione.y = 0;
			direzione = Vector3.ClampMagnitude(direzione, 1);
			orizzontale = direzione.x;
			verticale = direzione.z; 
		} else { A = false; }

		if(schivaCPU) { Bgiu = true; }
		else if(Bgiu) { Bgiu = false; }

		if(cercaBonusCPU) { cercaBonusTimer += Time.deltaTime; }

		if(cercaBonusCPU == true && fermo == true && timerFermo > 3) { cercaBonusCPU = false; }

		if(controllerLivello.bonusAttivo == false && cercaBonusCPU == true) { cercaBonusCPU = false; }

		if(cercaBonusCPU && spostamentoCPU == false) { spostamentoCPU = true; }

		if(cercaBonusCPU && bersaglioCPU.position != waypointBonus.position) { bersaglioCPU.position = waypointBonus.position; spostamentoCPU = true; attaccoCPU = false;}

		if(cercaBonusCPU == false && inPericolo == false && bersaglioCPU.position != centro.transform.position) { 
		if(Random.value <= difficoltaCpu) { attaccoCPU = true; }
			bersaglioCPU.position = centro.transform.position; 
		}
		//SPARA SPARA SPARA GIOCA GIOCA SPARA
		if(attaccoCPU) {
			bool sparoOstacolo = Physics.Raycast(transform.position, altroGiocatore.gameObject.transform.position - transform.position, Vector3.Distance(transform.position, altroGiocatore.gameObject.transform.position) - 0.6f);
			Debug.DrawRay(lanciatore.transform.position, altroGiocatore.gameObject.transform.position - lanciatore.transform.position);

			if(timerSpeciale <= 0 && sparatoCpu == false && sparoOstacolo == false) {
				if(munizioneGhiaccio || munizioneMitraglia || munizioneMina || munizioneLaser || munizioneBomba) {
					if(munizioneGhiaccio || munizioneLaser || munizioneMina) {
						spostamentoCPU = false;
						mesh.transform.rotation = Quaternion.LookRotation(direzioneObj.transform.forward);
						A = false;
						attaccoCPU = false;
						StartCoroutine(CPU_Speciale());
					}
					if(munizioneBomba &&  distanzaAltro < 7) {
						spostamentoCPU = false;
						mesh.transform.rotation = Quaternion.LookRotation(direzioneObj.transform.forward);
						A = false;
						attaccoCPU = false;
						StartCoroutine(CPU_Speciale());
					}
					if(munizioneMitraglia && distanzaAltro < 3) {
						spostamentoCPU = false;
						mesh.transform.rotation = Quaternion.LookRotation(direzioneObj.transform.forward);
						A = false;
						attaccoCPU = false;
						StartCoroutine(CPU_Speciale());
					}
				}
			}	
		}

		if(attaccoCPU) {
			if(altroGiocatore.nascendo || altroGiocatore.morto || altroGiocatore.noInput) { attaccoCPU = false; }
		}

		timerSpeciale -= Time.deltaTime;

		if(inPericolo && bersaglioCPU.position != centro.transform.position) { 
			bersaglioCPU.position = centro.transform.position; 
			attaccoCPU = false;
		}
	}

	//Evita muri

	if(cpu && spostamentoCPU) {
		RaycastHit hit;
		davantiOccupato = Physics.Raycast(transform.position, new Vector3(bersaglioCPU.position.x, transform.position.y, bersaglioCPU.position.z) - transform.position, out hit, raggio + 0.25f, mascheraRaggio);
		Debug.DrawRay(transform.position, bersaglioCPU.position - transform.position, Color.green);

		if (davantiOccupato && !hoCapitoCheDavantiEOccupato) { hoCapitoCheDavantiEOccupato = true; }
		if(hoCapitoCheDavantiEOccupato) {

		destraOccupata = Physics.Raycast(transform.position, direzioneObj.transform.right, raggio + 0.8f);
		sinistraOccupata = Physics.Raycast(transform.position, -direzioneObj.transform.right, raggio + 0.8f);

			if(direzioneObj.transform.localEulerAngles.y < 45 || (direzioneObj.transform.localEulerAngles.y > 315) || (direzioneObj.transform.localEulerAngles.y < 225 && direzioneObj.transform.localEulerAngles.y > 135)) {
				if(destraOccupata == false && sinistraOccupata == false) { orizzontale += 1; verticale *= Time.deltaTime*2;}
				else {
					if(destraOccupata == true && sinistraOccupata == false && direzioneObj.transform.localEulerAngles.y > 135 && direzioneObj.transform.localEulerAngles.y < 225) { orizzontale += 1; verticale *= Time.deltaTime*2;}
					if(destraOccupata == false && sinistraOccupata == true && direzioneObj.transform.localEulerAngles.y > 135 && direzioneObj.transform.localEulerAngles.y < 225) { orizzontale -= 1; verticale *= Time.deltaTime*2;}
					if(destraOccupata == true && sinistraOccupata == false && (direzioneObj.transform.localEulerAngles.y > 315 || direzioneObj.transform.localEulerAngles.y < 45)) { orizzontale -= 1; verticale *= Time.deltaTime*2;}
					if(destraOccupata == false && sinistraOccupata == true && (direzioneObj.transform.localEulerAngles.y > 315 || direzioneObj.transform.localEulerAngles.y < 45)) { orizzontale += 1; verticale *= Time.deltaTime*2;}
					if(destraOccupata == true && sinistraOccupata == true) { orizzontale += 1; verticale *= Time.deltaTime*2;}
				}
			} else {
				if(destraOccupata == false && sinistraOccupata == false) { verticale += 1; orizzontale *= Time.deltaTime*2;}
				else {
					if(destraOccupata == true && sinistraOccupata == false && direzioneObj.transform.localEulerAngles.y >= 45 && direzioneObj.transform.localEulerAngles.y <= 135) { verticale += 1; orizzontale *= Time.deltaTime*2;}
					if(destraOccupata == true && sinistraOccupata == false && direzioneObj.transform.localEulerAngles.y >= 225 && direzioneObj.transform.localEulerAngles.y <= 315) { verticale -= 1; orizzontale *= Time.deltaTime*2;}
					if(destraOccupata == false && sinistraOccupata == true && direzioneObj.transform.localEulerAngles.y >= 45 && direzioneObj.transform.localEulerAngles.y <= 135) { verticale -= 1; orizzontale *= Time.deltaTime*2;}
					if(destraOccupata == false && sinistraOccupata == true && direzioneObj.transform.localEulerAngles.y >= 225 && direzioneObj.transform.localEulerAngles.y <= 315) { verticale += 1; orizzontale *= Time.deltaTime*2;}
					if(destraOccupata == true && sinistraOccupata == true) { verticale += 1; orizzontale *= Time.deltaTime*2;}
				}
			}
			if(davantiOccupato == false) { hoCapitoCheDavantiEOccupato = false; }
		}
	}


	//Cammina audio
	if(altoparlanteCamminata) {
	if(mesh.animation.IsPlaying("Corsa") && IsGrounded() && altoparlanteCamminata.mute == true) { altoparlanteCamminata.mute = false; }
	if((!mesh.animation.IsPlaying("Corsa") || !IsGrounded()) && altoparlanteCamminata.mute == false) { altoparlanteCamminata.mute = true; }
	}
	
	//Direzione rotazione scia
	if(direzione != Vector3.zero) { direzioneObj.transform.rotation = Quaternion.LookRotation(direzione); }

	if(immobile == false && ghiacciato == false) { mesh.transform.rotation = Quaternion.Slerp(mesh.transform.rotation, Quaternion.LookRotation(direzioneObj.transform.forward), Time.deltaTime * dampingDirezione); }

	if(vita <= 0 && morto == false) { StartCoroutine(Morto()); }

	//Timer invincibile
	if(invincibileTimer >= 0) { invincibileTimer -= Time.deltaTime; }

	//Salto
	if(canSalto && timerAria < sogliaSalto && saltato == false){
		if(GetComponent<Rigidbody>().velocity.y < 0.1f) { 
			if(Input.GetButtonDown("Jump")) {
				Salto();
			}
		}
	}

	if(IsGrounded()) { 
		if(timerAria > 0) { timerAria = 0; }
		if(saltato) {saltato = false;} 
	} else {
		timerAria += Time.deltaTime;
	}

	if(cpu && affoga) { if(spostamentoCPU == false) { spostamentoCPU = true;}
		if(bersaglioCPU.position != waypointsSicuri[0].transform.position) { bersaglioCPU.position = waypointsSicuri[0].transform.position; }
		if(Random.value <= difficoltaCpu) { CPU_Nuota(); }
	}

	if(cpu && inPericolo && !IsGrounded() && timerAria > 0.15f && Random.value <= difficoltaCpu) { 
		StartCoroutine(CPU_Schiva());
	}

	if (!IsGrounded() && timerAria < sogliaSalto && !nascendo && !esploso && !saltato && !affoga && !immobile && !ghiacciato && !morto && Bgiu){ //Premi per schivata/salto
		int suono = Random.Range(0,3);
	audio.clip = suoni[suono];
	audio.Play();

		Salto();

		if(controllerLivello.haSaltato == false) { controllerLivello.haSaltato = true; }

		if(controllerLivello.tutorial) { controllerLivello.TutorialSaltoFinito(); }
	}

	//Spara

	if(A && !immobile && !ghiacciato && !morto && IsGrounded() && !rallentato && !rallentatoSpecial) { 
		if(rallentatoSpecial) { rallentatoSpecial = false; }
		dampingDirezione *= 0.75f; //Sterzo ridotto
		Vector3 angoliMesh = mesh.transform.eulerAngles;
		angoliMesh.y = direzioneObj.transform.eulerAngles.y;
		mesh.transform.eulerAngles = angoliMesh;
		rallentato = true;
		velocita *= varRallentato;
	}

	if((rallentato && Asu && !immobile && !ghiacciato && !morto) || (A == false && !rallentatoSpecial)){ 
		dampingDirezione = dampingIniziale;
		rallentato = false;
		velocita = velocitaIniziale;
	}

	if(rallentato && timerArma1 > timerArma) { if(distanzaAltro <= 1.5f && angololoAltro < 45) { Spinta(); } else { Sparo(); }}

	if(timerArma1 < timerArma) { timerArma1 += Time.deltaTime; }
	bool armaVuota = false;
	if((!munizioneLaser && !munizioneMitraglia && !munizioneBomba && !munizioneGhiaccio && !munizioneMina) || timerArmaGhiaccio > 0 || (munizioneMina && minaObj.activeSelf))
	{
		if(Cgiu && !immobile && IsGrounded() && !rallentato && !rallentatoSpecial)
		{
	audio.clip = suoni[5];
	audio.Play();
			armaVuota = true;
		}
	}

	if(!armaVuota && (munizioneBomba && timerArmaGhiaccio <= 0 || (munizioneLaser && timerArmaGhiaccio <= 0) || (munizioneGhiaccio && timerArmaGhiaccio <= 0) || (munizioneMina && timerArmaGhiaccio <= 0) || (munizioneMina && minaObj.activeSelf) || (munizioneMitraglia && timerArmaGhiaccio <= 0)))
	{
		if(C && !immobile && !morto && !ghiacciato && IsGrounded() && !rallentato && !rallentatoSpecial) { 
			if(rallentato) { rallentato = false;}
			dampingDirezione *= 0.75f; //Sterzo ridotto
			Vector3 angoliMesh = mesh.transform.eulerAngles;
			angoliMesh.y = direzioneObj.transform.eulerAngles.y;
			mesh.transform.eulerAngles = angoliMesh;
			rallentatoSpecial = true;
			velocita *= varRallentatoSpecial;
		}
		if(rallentatoSpecial && Csu && !ghiacciato && !immobile && !morto)//Spara l'arma
		{ 
			dampingDirezione = dampingIniziale;
			rallentatoSpecial = false;
			if(controllerLivello.haSpecial == false) { controllerLivello.haSpecial = true; }
			velocita = velocitaIniziale;
			mesh.animation.Play("SparaCorsa");
			if(munizioneGhiaccio) { 
				SparoGhiacciato();
				if(giocatore == 1) { NascondiPulsante(); }
 			} else if(munizioneMitraglia) { 
				SparoMitraglia();
				if(giocatore == 1) { NascondiPulsante(); }
			} else if(munizioneLaser) {
				SparoLaser();
				if(giocatore == 1) { NascondiPulsante(); }
			} else if(munizioneMina) {
				SparoMina();
				if(giocatore == 1) { NascondiPulsante(); }
			} else if(munizioneBomba) {
				SparoBomba();
				if(giocatore == 1) { NascondiPulsante(); }
			}
		}
	}


	if(munizioneGhiaccio) { if(!iconaGhiaccio.gameObject.activeSelf) { iconaGhiaccio.gameObject.SetActive(true); StartCoroutine(ScalaIcona(iconaGhiaccio.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.2f, 0.2f)); }
	} else { if(iconaGhiaccio.gameObject.activeSelf) { iconaGhiaccio.gameObject.SetActive(false); } }

	if(munizioneMitraglia) { if(!iconaMitraglia.gameObject.activeSelf) { iconaMitraglia.gameObject.SetActive(true); StartCoroutine(ScalaIcona(iconaMitraglia.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.2f, 0.2f)); }
	} else { if(iconaMitraglia.gameObject.activeSelf) { iconaMitraglia.gameObject.SetActive(false); } }

	if(munizioneLaser) { if(!iconaLaser.gameObject.activeSelf) { iconaLaser.gameObject.SetActive(true); StartCoroutine(ScalaIcona(iconaLaser.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.2f, 0.2f)); }
	} else { if(iconaLaser.gameObject.activeSelf) { iconaLaser.gameObject.SetActive(false); } }

	if(munizioneMina) { if(!iconaMina.gameObject.activeSelf) { iconaMina.gameObject.SetActive(true); StartCoroutine(ScalaIcona(iconaMina.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.2f, 0.2f)); }
	} else { if(iconaMina.gameObject.activeSelf) { iconaMina.gameObject.SetActive(false); } }

	if(munizioneBomba) { if(!iconaBomba.gameObject.activeSelf) { iconaBomba.gameObject.SetActive(true); StartCoroutine(ScalaIcona(iconaBomba.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.2f, 0.2f)); }
	} else { if(iconaBomba.gameObject.activeSelf) { iconaBomba.gameObject.SetActive(false); } }

	if(timerArmaGhiaccio > 0) { 
		timerArmaGhiaccio -= Time.deltaTime; 
		if(arma2Pronta) { arma2Pronta = false;}
	}
	if(munizioneGhiaccio && (timerArmaGhiaccio <= 0) && arma2Pronta == false) { SuonaAltoparlante2(suoni[6]); StartCoroutine(ScalaIcona(iconaGhiaccio.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.2f, 0.2f)); arma2Pronta = true; if(!cpu) { MostraPulsante(); } }
	if(munizioneMitraglia && (timerArmaGhiaccio <= 0) && arma2Pronta == false) { SuonaAltoparlante2(suoni[6]); StartCoroutine(ScalaIcona(iconaMitraglia.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.2f, 0.2f)); arma2Pronta = true;if(!cpu) { MostraPulsante(); } }
	if(munizioneLaser && (timerArmaGhiaccio <= 0) && arma2Pronta == false){ SuonaAltoparlante2(suoni[6]); StartCoroutine(ScalaIcona(iconaLaser.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.2f, 0.2f)); arma2Pronta = true; if(!cpu) { MostraPulsante(); }}
	if(munizioneMina && (timerArmaGhiaccio <= 0) && arma2Pronta == false){  SuonaAltoparlante2(suoni[6]); StartCoroutine(ScalaIcona(iconaMina.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.2f, 0.2f)); arma2Pronta = true; if(!cpu) { MostraPulsante(); }}
	if(munizioneBomba && (timerArmaGhiaccio <= 0) &&  arma2Pronta == false){  SuonaAltoparlante2(suoni[6]);StartCoroutine(ScalaIcona(iconaBomba.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.2f, 0.2f)); arma2Pronta = true; if(!cpu) { MostraPulsante(); }}

	//Schivata

	if(immobile) { GetComponent<Rigidbody>().velocity = mesh.transform.TransformDirection(new Vector3 (0, GetComponent<Rigidbody>().velocity.y*0.9f, (1 * schivata))); }
	if(Bgiu && immobile == false && ghiacciato == false && morto == false) { 
		if(IsGrounded() && affoga == false) { StartCoroutine(Schivata()); }
		if(affoga) { Nuoto(); }
	}

	//Timer flash

	if(timerFlash > 0) { timerFlash -= Time.deltaTime; }
	if(timerFlash <= 0) { if(velocita != velocitaInizialeVera && rallentato == false && rallentatoSpecial == false) { velocita = velocitaIniziale; } if(velocitaInizialeVera != velocitaIniziale) { velocitaIniziale = velocitaInizialeVera; } if(velMax != velMaxIniziale) { velMax = velMaxIniziale; } if(flash) { flash = false; } }
	if(flash) {  if(timerArma == timerArmaIniziale) { timerArma = timerArmaPotenziata; }
	if(GetComponent<Rigidbody>().velocity.sqrMagnitude > 0.1f) {
		if(flashParticle.emissionRate != 100) { flashParticle.emissionRate = 100; }
	} else { flashParticle.emissionRate = 0; }
	} else { if(timerArma != timerArmaIniziale) { timerArma = timerArmaIniziale; } if(flashParticle.emissionRate != 0) { flashParticle.emissionRate = 0; } }

	//Croce cuore

	if(controllerLivello.tutorial && vita < 100) { vita += Time.deltaTime * 120; }
	if(croceRegen && vita < 100) { vita += Time.deltaTime * 60; }
	if(cuoreRegen && vita < 100) { vita += Time.deltaTime * 60; }

	//Limitador vita

	if(vita > 100) { vita = 100; }
	if(vita < 0) { vita = 0; }  

}
	//Scala Icona

IEnumerator ScalaIcona (GameObject oggetto, Vector3 scala, float tempoIngrandisci, float tempoDiminuisci)  //Scala icona UI
{
	iTween.ScaleTo(oggetto, scala, tempoIngrandisci);
	yield return new WaitForSeconds(tempoIngrandisci);
	iTween.ScaleTo(oggetto, new Vector3(1, 1, 1), tempoDiminuisci);
}
	
	//Salto delle cazzo 
	
public void Salto()  //Fa un salto
{       
	GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 22, GetComponent<Rigidbody>().velocity.z);

	saltato = true;
}

public IEnumerator SaltoNuvola (int saltoNuvola) //Salto a seconda della potenza della nuvola
{
	GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, saltoNuvola, GetComponent<Rigidbody>().velocity.z);
	yield return new WaitForSeconds(0.1f);
	saltato = true;
}

	//Spara

public void Sparo()  //Crea la munizione a seconda di quali munizioni sono disponibili
{

	if(!controllerLivello.haSparato) { controllerLivello.haSparato = true; }

	for(i=0; i < munizioni1.Length; i++)
	{
		if(munizioni1[i].activeSelf == false)
		{
	audio.clip = suoni[3];
	audio.Play();
			munizioni1[i].transform.position = lanciatore.transform.position;
			Vector3 angoli = munizioni1[i].transform.eulerAngles;
			angoli.y = mesh.transform.eulerAngles.y;
			munizioni1[i].transform.eulerAngles = angoli;
			munizioni1[i].SetActive(true);

			break;
		}
	}
	timerArma1 = 0;
}

public void SparoBomba()  //Crea la bomba a seconda di quali munizioni sono disponibili
{

	if(munizioneBomba == true && bombaObj.activeSelf == false) { bombaObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        SuonaAltoparlante2(suoni[13]);
	 	bombaObj.transform.position = lanciatore.transform.position;
	 	Vector3 angoli = bombaObj.transform.eulerAngles;
	 	angoli.y = mesh.transform.eulerAngles.y;
	 	bombaObj.transform.eulerAngles = angoli;
	 	bombaObj.SetActive(true);
		bombaObj.GetComponent<Rigidbody>().velocity = direzioneObj.transform.forward*10;
		timerArmaGhiaccio = 5;
		munizioneBomba = false;
	}
}

public void SparoMina()  //Crea la mina a seconda di quali munizioni sono disponibili
{
	if(munizioneMina == true && minaObj.activeSelf == false) { 
        SuonaAltoparlante2(suoni[13]);
	 	minaObj.transform.position = lanciatore.transform.position;
	 	Vector3 angoli = minaObj.transform.eulerAngles;
	 	angoli.y = mesh.transform.eulerAngles.y;
	 	minaObj.transform.eulerAngles = angoli;
	 	minaObj.SetActive(true);
		minaObj.GetComponent<Rigidbody>().velocity = direzioneObj.transform.forward*5;
		timerArmaGhiaccio = 5;
		munizioneMina = false;
	}
}

public void SparoMitraglia()  //Crea i 5 proiettili a seconda di quali munizioni sono disponibili
{
	int i;
audio.clip = suoni[8];
audio.Play();
	for(i=0; i < munizioniMitraglia.Length; i++) { //Attiva tutti e 5
munizioniMitraglia[i].transform.position = lanciatore.transform.position;
}
	Vector3 angoli = munizioniMitraglia[0].transform.eulerAngles;
	angoli.y = mesh.transform.eulerAngles.y - 30;
	munizioniMitraglia[0].transform.eulerAngles = angoli;
	angoli = munizioniMitraglia[1].transform.eulerAngles;
	angoli.y = mesh.transform.eulerAngles.y - 15;
	munizioniMitraglia[1].transform.eulerAngles = angoli;
	angoli = munizioniMitraglia[2].transform.eulerAngles;
	angoli.y = mesh.transform.eulerAngles.y;
	munizioniMitraglia[2].transform.eulerAngles = angoli;
	angoli = munizioniMitraglia[3].transform.eulerAngles;
	angoli.y = mesh.transform.eulerAngles.y + 15;
	munizioniMitraglia[3].transform.eulerAngles = angoli;
	angoli = munizioniMitraglia[4].transform.eulerAngles;
	angoli.y = mesh.transform.eulerAngles.y + 30;
	munizioniMitraglia[4].transform.eulerAngles = angoli;
for(i=0; i < munizioniMitraglia.Length; i++) { //Attiva tutti e 5
munizioniMitraglia[i].SetActive(true);
}
	munizioneMitraglia = false;
	timerArmaGhiaccio = 5;
}

public void SparoGhiacciato()  //Crea la sfera a seconda di quali munizioni sono disponibili
{
	if(munizioneGhiaccio == true && frozenOrbObj.activeSelf == false) {
	audio.clip = suoni[4];
	audio.Play();
	frozenOrbObj.transform.position = lanciatore.transform.position;
	Vector3 angoli = frozenOrbObj.transform.eulerAngles;
	angoli.y = mesh.transform.eulerAngles.y;
	frozenOrbObj.transform.eulerAngles = angoli;
	frozenOrbObj.SetActive(true);
		timerArmaGhiaccio = 5;
		munizioneGhiaccio = false;
	}
}

public void SparoLaser()  //Crea laser a seconda di quali munizioni sono disponibili
{
	if(munizioneLaser == true && laserObj.activeSelf == false) { SuonaAltoparlante2(suoni[10]);
	 	particleLaser.transform.position = lanciatore.transform.position;
	 	particleLaser.SetActive(true);
	 	laserObj.transform.position = lanciatore.transform.position;
	 	Vector3 angoli = laserObj.transform.eulerAngles;
	 	angoli.y = mesh.transform.eulerAngles.y;
	 	laserObj.transform.eulerAngles = angoli;
	 	laserObj.SetActive(true);
		timerArmaGhiaccio = 5;
		munizioneLaser = false;
	}
}

public void Munizioni()  //Metti a posto
{
	if(frozenOrbObj.activeSelf == true) { frozenOrbObj.transform.localPosition += frozenOrbObj.transform.forward * Time.deltaTime * velocitaFrozenOrb; }
	if(laserObj.activeSelf == true) { laserObj.transform.localPosition += laserObj.transform.forward * Time.deltaTime * velocitaLaser; }
}

	//Altri effetti

public void Nuoto()   //Nuota se è in acqua
{

	GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 4, GetComponent<Rigidbody>().velocity.z);
}

public IEnumerator Schivata()  //Esegue schivata
{
	if(!controllerLivello.haSchivato) { controllerLivello.haSchivato = true; }

	rallentato = false;
	immobile = true;
	int suonoDaFare = Random.Range(0,3);
	audio.clip = suoni[suonoDaFare];
	audio.Play();
	mesh.animation.Play("Schivata");
	Vector3 meshEuler = mesh.transform.eulerAngles; 
	meshEuler.y = direzioneObj.transform.eulerAngles.y;
	mesh.transform.eulerAngles = meshEuler;
	yield return new WaitForSeconds(0.05f);
	if(riflesso) {riflesso.SetActive(false);}
	yield return new WaitForSeconds(0.3f);
	if(riflesso) {riflesso.SetActive(true);}
	yield return new WaitForSeconds(0.08f);
	dampingDirezione = dampingIniziale;
	immobile = false;
}

public void Affoga()    //Affoga
{
	if(scudo == false) { vita -= Time.deltaTime * 30; }
}

	//Collisione
	
public void OnCollisionEnter(Collision other) 
{ 
	if(esploso) {esploso = false;}

	if(other.gameObject.tag == "Shuriken" && invincibileTimer <= 0) { ColpitoDaShuriken(other.gameObject); } //Viene colpito da shuriken

}
	
void OnTriggerStay (Collider other)  //Sono nella stanza
{
	if(cpu) {
		if(inPericolo == false && other.gameObject.tag == "SalvaVita") { inPericolo = true; if(spostamentoCPU == false) { spostamentoCPU = true; } }
		if(other.gameObject.tag == "Bordo") { bordo = true; }
	}

	Vector3 a;  //Valore a cazzo

	if (other.gameObject.tag == "SalvaVita" && centro && saltato == true) //Se avvicina il centro quando vola
	{
		a = (centro.transform.position - transform.position).normalized*10; 
		a.y = 0;
		GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity + a;
	}
	
	Vector3 b;	 //Analogo

	if (other.gameObject.tag == "SalvaVitaPunto" && centro && saltato == true) //Se avvicina il punto da salvare quando vola
	{
		b = (other.transform.position - transform.position).normalized*10;
		b.y = 0;
		GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity + b;
	}

	//Mare
	
	if (other.gameObject.tag == "MareDanni") { 
		if(other.transform.position.y + 1 > transform.position.y){ Affoga(); }}
	if (other.gameObject.tag == "MareDanni") { affoga = true; }

	//Bersaglio cpu
	
	if(other.gameObject.tag == "BersaglioCPU" && bersaglioRaggiunto == false) { bersaglioRaggiunto = true; }
}
	
void OnTriggerExit(Collider other)  //Altro
{
	if(cpu && other.gameObject.tag == "SalvaVita" && inPericolo) { inPericolo = false; } 
	if(cpu && other.gameObject.tag == "Bordo") { bordo = false; }
	if (other.gameObject.tag == "MareDanni") { bolle.particleSystem.emissionRate = 0; affoga = false; }
	if (other.gameObject.tag == "BersaglioCPU" && bersaglioRaggiunto) { bersaglioRaggiunto = false;}

}
	
void OnTriggerEnter (Collider other) 
	{
	//Viene colpito

		if(giocatore == 1) {
	if(other.gameObject.tag == "Munizione2_1") {//Player 2
		vita -= (2 * (1 - difesa)*(1 + altroGiocatore.attacco)); //Calcolatrice danni cara cara
	}
	if(other.gameObject.tag == "Munizione2_3") {//Missile
		vita -= (10 * (1 - difesa)*(1 + altroGiocatore.attacco));
	}
	}


	if(giocatore == 2 || giocatore == 0) {
	if(other.gameObject.tag == "Munizione1_1") {//Player 1
		vita -= (2 * (1 - difesa)*(1 + altroGiocatore.attacco));
	}
	if(other.gameObject.tag == "Munizione1_3") {//Missile
		vita -= (10 * (1 - difesa)*(1 + altroGiocatore.attacco));	 
	}
	}

	//Parolacce cpu

	if(cpu) {
		if(controllerLivello.controller) {if(other.gameObject.tag == "Munizione1_1") { 
		if(controllerLivello.controller.round == -2 || controllerLivello.controller.round == -1) { 
			if(Random.value <= 0.5f) { StartCoroutine(BalloonLungo("OUCH!", 60, 0.5f)); } else { StartCoroutine(BalloonLungo("AHI!", 60, 0.5f)); }
		}
		}}

		if(other.gameObject.tag == "ArmaGhiaccio" || other.gameObject.tag == "ArmaMitraglia" || other.gameObject.tag == "ArmaLaser" || other.gameObject.tag == "ArmaBomba" || other.gameObject.tag == "ArmaMina") { timerSpeciale = 4; }
        if(other.gameObject.tag == "PericoloCPUcentrale" && scudo == false && (Random.value <= difficoltaCpu)) {
			spostamentoCPU = false;
			fermo = false;
			direzione = transform.position - new Vector3(other.gameObject.transform.position.x, transform.position.y, other.gameObject.transform.position.z);
			StartCoroutine(CPU_SchivaVeloce());
		}
		if(other.gameObject.tag == "PericoloCPU" && scudo == false && (Random.value <= difficoltaCpu)) {
			spostamentoCPU = false;
			fermo = false;
			direzione = transform.position - new Vector3(other.gameObject.transform.position.x, transform.position.y, other.gameObject.transform.position.z);
			float angoloSinistra;
			if(transform.position.x - other.transform.position.x <= 0) { angoloSinistra = -90; } else { angoloSinistra = 90; }
			direzione = Quaternion.AngleAxis(angoloSinistra, Vector3.up) * direzione;
			StartCoroutine(CPU_SchivaVeloce());
		}
		if(other.gameObject.tag == "PericoloCPUpiccolo" && scudo == false && (Random.value <= difficoltaCpu)) {
			spostamentoCPU = false;
			fermo = false;
			if( bordo != true) { direzione = transform.position - new Vector3(other.gameObject.transform.position.x, transform.position.y, other.gameObject.transform.position.z);
				float angoloSinistra;
			if(transform.position.x - other.transform.position.x <= 0) { angoloSinistra = -90; } else { angoloSinistra = 90; }
			direzione = Quaternion.AngleAxis(angoloSinistra, Vector3.up) * direzione; }
			else { direzione = new Vector3(centro.transform.position.x, transform.position.y, centro.transform.position.z) - transform.position; }
			StartCoroutine(CPU_SchivaVeloce());
		}
	}
		if(cpu && schivaCPU && other.gameObject.tag == "WaypointSicuro") { schivaCPU = false; }


	//Spruzzi d'acqua da sx a dx
	if (other.gameObject.tag == "MareDanni") { 
	if(other.transform.position.y + 1 > transform.position.y){ bolle.particleSystem.emissionRate = 2; }}     //Mare
	
	if(other.gameObject.tag == "Acqua") { spruzzi[1].particleSystem.Play(); spruzzi[2].particleSystem.Play();
			spruzzi[0].transform.position = new Vector3(transform.position.x, transform.position.y -0.25f, transform.position.z); spruzzi[0].SetActive(true); audio.clip = suoni[14]; audio.Play(); }
		
	if (other.gameObject.tag == "FondoMortale" && morto == false) { StartCoroutine(Morto()); } //Cadi da qualcosa di mortale
	if (other.gameObject.tag == "Croce") { StartCoroutine(Croce()); other.gameObject.SetActive(false); }
	if (other.gameObject.tag == "Cuore") { StartCoroutine(Cuore()); other.gameObject.SetActive(false); }
	if (other.gameObject.tag == "Flash") { Flash(); other.gameObject.SetActive(false); }
	if (other.gameObject.tag == "ArmaScudo") { SferaEnergetica(); other.gameObject.SetActive(false); }
	if (other.gameObject.tag == "ArmaGhiaccio") { munizioneLaser = false; munizioneMitraglia = false; munizioneGhiaccio = true; munizioneMina = false; munizioneBomba = false; other.gameObject.SetActive(false); if(arma2Pronta) { SuonaAltoparlante2(suoni[6]); } }
	if (other.gameObject.tag == "ArmaMitraglia") { munizioneLaser = false; munizioneMitraglia = true; munizioneGhiaccio = false; munizioneMina = false; munizioneBomba = false; other.gameObject.SetActive(false);   if(arma2Pronta) { SuonaAltoparlante2(suoni[6]); } }
	if (other.gameObject.tag == "ArmaLaser") { munizioneLaser = true; munizioneMitraglia = false; munizioneGhiaccio = false; munizioneMina = false; munizioneBomba = false; other.gameObject.SetActive(false);   if(arma2Pronta) { SuonaAltoparlante2(suoni[6]); } }
	if (other.gameObject.tag == "ArmaMina") { munizioneLaser = false; munizioneMitraglia = false; munizioneGhiaccio = false; munizioneMina = true; munizioneBomba = false; other.gameObject.SetActive(false);   if(arma2Pronta) { SuonaAltoparlante2(suoni[6]); } }
	if (other.gameObject.tag == "ArmaBomba") { munizioneLaser = false; munizioneMitraglia = false; munizioneGhiaccio = false; munizioneMina = false; munizioneBomba = true; other.gameObject.SetActive(false);   if(arma2Pronta) { SuonaAltoparlante2(suoni[6]); } }
	if (giocatore == 1 && other.gameObject.tag == "Munizione2_2") { Ghiacciati();  if(other.gameObject.activeSelf) { other.gameObject.SetActive(false); }}
	if((giocatore == 0 || giocatore == 2) && other.gameObject.tag == "Munizione1_2") { Ghiacciati();  if(other.gameObject.activeSelf) { other.gameObject.SetActive(false); }}
	}
	
	//Bonus della croce rossa
	
public IEnumerator Croce()  //Cura
{
	croceRegen = true;
	SuonaAltoparlante(suoni[9]);
	yield return new WaitForSeconds(1.7f);
	croceRegen = false;
}

	//Cure
public IEnumerator Cuore()  //Cura
{
	cuoreRegen = true;
	SuonaAltoparlante(suoni[7]);
	yield return new WaitForSeconds(0.405f);
	cuoreRegen = false;
}

	//Flash
public void Flash()  //Flesh
{
	SuonaAltoparlante(suoni[11]);
	flash = true;
	velocita = velocitaFlash;
	velocitaIniziale = velocitaFlash;
	velMax = velocitaFlashMax;
	timerFlash = 7;
}

	
	//Mina
public void EsplodiMina()  //Mina esplode
{ 
	immobile = false;
	esploso = true;
	if(scudo == false) { vita -= 70 * (1 - difesa); }
}

	//Bomba
public void EsplodiBomba()  //Esplodi
{		immobile = false;
	esploso = true;
	if(scudo == false) { vita -= 100 * (1 - difesa); }
}

	//Laser
public void DannoLaser()  //brucia
{
	if(scudo == false) { vita -= 50 * (1 - difesa)*(1 + altroGiocatore.attacco); }
}

	//Voci

public void SuonaAltoparlante(AudioClip suono)  //Priorita
{
	altoparlante1.audio.clip = suono;
	altoparlante1.audio.Play();
}

public void SuonaAltoparlante2(AudioClip suono) //Un momento eh!
{
	altoparlante2.audio.clip = suono;
	altoparlante2.audio.Play();
}

public void CambiaVite(int num)  //Diminuisce o aumenta il numero di vite
{
	vite += num;
	scrittaVite.text = "x" + vite;
	scrittinaVite.text = scrittaVite.text;
}
	//Va a morire sulla pinza
public IEnumerator MortoCaduto()  //Applica tutti gli effetti da cancellare quando muore
{	
	sferaEnergetica.SetActive(false);
	timerScudo = 0;
	timerFlash = 0;
	flashParticle.emissionRate = 0;
	mesh.transform.localScale = new Vector3(1,1,1);
	vita = 100;
	morto = false;
	pinza.SetActive(true);

	transform.position = pinzaPos.transform.position;
	GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
	GetComponent<Rigidbody>().isKinematic = true;
	mesh.animation.Stop();
	transform.parent = pinzaPos.transform;

	yield return new WaitForSeconds(1);

	iTween.MoveTo(pinza, new Vector3(pinza.transform.position.x, 5, pinza.transform.position.z), 2);
	yield return new WaitForSeconds(2);

	pinza.animation.Play();
	transform.parent = null;
	GetComponent<Rigidbody>().isKinematic = false;	
	ghiacciato = false;
	rallentato =  false;
	rallentatoSpecial =  false;
	nascendo = true;
	yield return new WaitForSeconds(1f);

	ombraProiettore.SetActive(true);
	nascendo = false;

	iTween.MoveTo(pinza, new Vector3(pinza.transform.position.x, 20, pinza.transform.position.z), 1.5f);

	yield return new WaitForSeconds(1f);

	pinza.SampleAnimation(pinza.animation.clip, 0); pinza.animation.Stop();
	pinza.SetActive(false);

}
	//Mori male
public IEnumerator Morto()  //Applica effetto animazione e vai a morire
{
	morto = true;
	GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
	rallentato = false;
	rallentatoSpecial = false;
	munizioneGhiaccio = false;
	munizioneLaser = false;
	munizioneMitraglia = false;
	munizioneMina = false;
	munizioneBomba = false;
	iTween.ScaleTo(mesh, new Vector3(1.2f, 1.2f, 1.2f), 0.25f);
	yield return new WaitForSeconds(0.25f);
	ombraProiettore.SetActive(false);
	iTween.ScaleTo(mesh, new Vector3(0, 0, 0), 0.75f);

	yield return new WaitForSeconds(1);

	if(altroGiocatore.vite > 0){
	if(lingua == "Italian") {
	//I fighetti ringraziano
		switch (altroGiocatore.personaggio)
		{
			case 0:
				StartCoroutine(altroGiocatore.Balloon("MI DISPIACE...", 60));
			break;
			case 1:
				StartCoroutine(altroGiocatore.Balloon("CIP!", 60));
			break;
			case 2:
				StartCoroutine(altroGiocatore.Balloon("AHAHAH!!!", 60));
			break;
			case 3:
				StartCoroutine(altroGiocatore.Balloon("DOVRESTI\nIMPARARE\nA VOLARE!", 60));
			break;
			case 4:
				StartCoroutine(altroGiocatore.Balloon("Bzzz...\nPERDENTE!", 60));
			break;
			case 5:
				StartCoroutine(altroGiocatore.Balloon("AHRR!\nMANGIME PER\nGLI SQUALI!", 60));
			break;
			case 6:
				StartCoroutine(altroGiocatore.Balloon("OINK!", 60));
			break;
			case 7:
				StartCoroutine(altroGiocatore.Balloon("LA PROSSIMA\nVOLTA ANDRA'\nMEGLIO!", 60));
			break;
		}
	} else
	{
		switch (altroGiocatore.personaggio)
		{
			case 0:
				StartCoroutine(altroGiocatore.Balloon("I'M SORRY...", 60));
			break;
			case 1:
				StartCoroutine(altroGiocatore.Balloon("CHIRP!", 60));
			break;
			case 2:
				StartCoroutine(altroGiocatore.Balloon("HEHEHE!!!", 60));
			break;
			case 3:
				StartCoroutine(altroGiocatore.Balloon("YOU SHOULD\nLEARN\nTO FLY!", 60));
			break;
			case 4:
				StartCoroutine(altroGiocatore.Balloon("Bzzz...\nLOSER!", 60));
			break;
			case 5:
				StartCoroutine(altroGiocatore.Balloon("YAHRRR!\nSHARK BAIT!", 60));
			break;
			case 6:
				StartCoroutine(altroGiocatore.Balloon("OINK!", 60));
			break;
			case 7:
				StartCoroutine(altroGiocatore.Balloon("BETTER LUCK\nNEXT TIME!", 60));
			break;
		}
	}
	}

	if(vite > 0) { CambiaVite(-1); //Se hai vite sufficienti respawni
		StartCoroutine(MortoCaduto());
	} else {
	if(controllerLivello.vinto1 == false && controllerLivello.vinto2 == false) {StartCoroutine(controllerLivello.Vinto(altroGiocatore.giocatore, altroGiocatore.personaggio)); altroGiocatore.Vinto(); //Ma se sei morto per davvero passa il controllo a Vinto nei Controller
	perso = true;
	}
	}
}

	//Scudo

public void SferaEnergetica()  //Attiva sfera di energia che ti protegge
{
	SuonaAltoparlante(suoni[12]);
	scudo = true;
	timerScudo = 8;
}
	
public bool IsGrounded() => Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.3f);
	
	//Congelato
public void Ghiacciati()  //Esegui effetto ghiacciato
{
	if(cpu) { attaccoCPU = false; }
	audio.clip = suoni[15];
	audio.Play();
	immobile = false;
	ghiacciato = true;
	ghiaccio.SetActive(true);
	timerGhiacciato = 4;
}

	
public void EsplosoTrue() { //Oggetto esploso (per mina e bomba)
	immobile = false;
	esploso = true;
}

public void NascondiUI() { //Versione mobile: esegui in certe scene per nascondere i pulsanti
	if (android) {
		comandiTouch.GetStick("Walk").Disable();
		comandiTouch.GetStick("Walk").Hide();
		comandiTouch.GetZone("Pausa").Disable();
		comandiTouch.GetZone("Pausa").Hide();
		comandiTouch.GetZone("A").Disable();
		comandiTouch.GetZone("A").Hide();
		comandiTouch.GetZone("B").Disable();
		comandiTouch.GetZone("B").Hide();
		comandiTouch.GetZone("C").Disable();
		comandiTouch.GetZone("C").Hide();
	}
}
void NascondiPulsante() { if(android) {
	comandiTouch.GetZone("C").Disable();
	comandiTouch.GetZone("C").Hide();} }
void MostraPulsante() { if(android) {
	comandiTouch.GetZone("C").Enable();
	comandiTouch.GetZone("C").Show();} }

void BalloonNasci() {
	balloon.SetActive(true);
	balloon.transform.localScale = new Vector3(0, 0, 0);
	iTween.ScaleTo(balloon, new Vector3(1, 1, 1), 0.5f);
} 
 
public IEnumerator BalloonMuori() {
	balloon.transform.localScale = new Vector3(1, 1, 1);
	iTween.ScaleTo(balloon, new Vector3(0, 0, 0), 0.25f);
	yield return new WaitForSeconds(0.25f);
	balloon.SetActive(false);
}

public IEnumerator Balloon(string testo, int dimensione) {
	balloonScritta.text = testo;
	balloonScritta.fontSize = dimensione;
	BalloonNasci();
	yield return new WaitForSeconds(2);
	StartCoroutine(BalloonMuori());
}

public IEnumerator BalloonLungo(string testo, int dimensione, float tempo) {
	balloonScritta.text = testo;
	balloonScritta.fontSize = dimensione;
	BalloonNasci();
	yield return new WaitForSeconds(tempo);
	StartCoroutine(BalloonMuori());
}

	//CPU
public IEnumerator CPU_Schiva() {
	schivaCPU = true;
	yield return new WaitForSeconds(0.1f);
	schivaCPU = false;
}

public IEnumerator CPU_Speciale() {//Attiva l'arma
	sparatoCpu = true;
	noInput = true;
	Cgiu = true;
	yield return new WaitForSeconds(0.05f);
	C = true;
	yield return new WaitForSeconds(0.05f);
	Csu = true;
	Cgiu = false;
	C = false;
	yield return new WaitForSeconds(0.05f);
	Csu = false;
	noInput = false;
	munizioneBomba = false;
	munizioneGhiaccio = false;
	munizioneLaser = false;
	munizioneMina = false;
	munizioneMitraglia = false;
	sparatoCpu = false;
}

public IEnumerator CPU_SchivaVeloce() {
	schivaCPU = true;
	yield return new WaitForSeconds(0.05f);
	schivaCPU = false;
}

public void CPU_Nuota() { schivaCPU = true; }

public void Partenza() {
}

	//Migliorie varie

public void BonusAttivo(Transform dove)  //Comunica se c'è un bonus attivo
{
    timerFermo = 0;
	cercaBonusTimer = 0;
	if(Random.value*0.5f <= difficoltaCpu) { cercaBonusCPU = true; }
	waypointBonus = dove;
}

public void Spinta() { //Dai una spinta all'avversario
if(!controllerLivello.haCalciato) { controllerLivello.haCalciato = true; }
if(Random.value <= 0.5f) { SuonaAltoparlante2(suoni[16]); } else { SuonaAltoparlante2(suoni[17]); }
	particleSpinta.transform.position = altroGiocatore.gameObject.transform.position;
	particleSpinta.SetActive(true);
	particleSpinta.particleSystem.Play();
 if(altroGiocatore.scudo == false) {
altroGiocatore.gameObject.rigidbody.AddForce(mesh.transform.forward * potenzaSpinta);
altroGiocatore.mesh.transform.forward = mesh.transform.forward;
altroGiocatore.direzioneObj.transform.forward = mesh.transform.forward;
StartCoroutine(altroGiocatore.Spinto(3 * (1 + attacco)));
}
	timerArma1 = 0;
}

public IEnumerator Spinto(float danno) { //Effetto spinta
	immobile = true;
	if(ghiacciato == false) {mesh.animation.CrossFade("Spinto", 0.1f);}
	yield return new WaitForSeconds(0.15f);
	vita -= (danno * (1 - difesa));
	immobile = false; 
}

public void Vinto()  //Effetto animazione vittoria
{
	vinto = true;
	noInput = true;
	direzione = Vector3.zero;
	Vector3 velocitaVinto = GetComponent<Rigidbody>().velocity;
	velocitaVinto.x = 0; velocitaVinto.z = 0;
	GetComponent<Rigidbody>().velocity = velocitaVinto;
	direzioneObj.transform.forward = new Vector3(0, 0, -1);
	mesh.transform.forward = new Vector3(0, 0, -1);
	if(lingua == "Italian") {
	switch (personaggio)
	{
		case 0:
			StartCoroutine(Balloon("CE L'HO\nFATTA!", 60));
		break;
		case 1:
			StartCoroutine(Balloon("CIP! CIP!", 60));
		break;
		case 2:
			StartCoroutine(Balloon("PRENDI QUESTO\nCANAGLIA!", 60));
		break;
		case 3:
			StartCoroutine(Balloon("NON SEMBRA\nMA SONO\nMOLTO FELICE...", 60));
		break;
		case 4:
			StartCoroutine(Balloon("Bzzz...\nEVVIVA!", 60));
		break;
		case 5:
			StartCoroutine(Balloon("AHRR!\nISSATE LA\nBANDIERA!", 60));
		break;
		case 6:
			StartCoroutine(Balloon("OINK! OINK!", 60));
		break;
		case 7:
			StartCoroutine(Balloon("NON AVRESTI\nDOVUTO\nSFIDARMI...", 60));
		break;
	}
	} else
	{
	if(personaggio == 0)
		{
		StartCoroutine(Balloon("I'M SORRY...", 60));
		}
		else if(personaggio == 1)
		{
		StartCoroutine(Balloon("CHIRP!", 60));
		}
		else if(personaggio == 2)
		{
		StartCoroutine(Balloon("TAKE THIS\nSCOUNDREL!", 60));
		}
		else if(personaggio == 3)
		{
		StartCoroutine(Balloon("I'M REALLY\nHAPPY.\nI THINK...", 60));
		}
		else if(personaggio == 4)
		{
		StartCoroutine(Balloon("Bzzz...\nHOORAY!", 60));
		}
		else if(personaggio == 5)
		{
		StartCoroutine(Balloon("YAHRRR!\nHOIST THE\nFLAG!", 60));
		}
		else if(personaggio == 6)
		{
		StartCoroutine(Balloon("OINK! OINK!", 60));
		}
		else if(personaggio == 7)
		{
		StartCoroutine(Balloon("WHY DID \nYOU FACED\nME?", 60));
		}
	}
}

public void CalcolaStatistiche() //Attacco, difesa e velocita
{
	attacco = 0;
	difesa = 0;
	velocitaStat = 0;
	if(personaggio == 0)
		  {
		  attacco += 0.3f;
	  	  difesa += 0.3f;
		  velocitaStat += 0.3f;
		  }
		else if(personaggio == 1)
		  {
		  attacco += 0.2f;
	  	  difesa += 0.4f;
		  velocitaStat += 0.3f;
		  }
		else if(personaggio == 2)
		  {
		  attacco += 0.5f;
	  	  difesa += 0.1f;
		  velocitaStat += 0.3f;
		  }
		else if(personaggio == 3)
		  {
		  attacco += 0.1f;
	  	  difesa += 0.3f;
		  velocitaStat += 0.5f;
		  }
		else if(personaggio == 4)
		  {
		  attacco += 0.4f;
	  	  difesa += 0.2f;
		  velocitaStat += 0.3f;
		  }
		else if(personaggio == 5)
		  {
		  attacco += 0.5f;
	  	  difesa += 0.2f;
		  velocitaStat += 0.2f;
		  }
		else if(personaggio == 6)
		  {
		  attacco += 0.3f;
	  	  difesa += 0.5f;
		  velocitaStat += 0.1f;
		  }
		else if(personaggio == 7)
		  {
		  attacco += 0.3f;
	  	  difesa += 0.4f;
		  velocitaStat += 0.2f;
		  }
		if(cappello == 1)
		  {
		  attacco += 0.2f;
	  	  difesa += 0.2f;
		  velocitaStat += 0.2f;
		  }
		else if(cappello == 2)
		  {
		  attacco += 0.3f;
	  	  difesa += 0.1f;
		  velocitaStat += 0.2f;
		  }
		else if(cappello == 3)
		  {
		  attacco += 0.2f;
	  	  difesa += 0.3f;
		  velocitaStat += 0.1f;
		  }
		else if(cappello == 4)
		  {
		  attacco += 0.3f;
	  	  difesa += 0;
		  velocitaStat += 0.3f;
		  }
		else if(cappello == 5)
		  {
		  attacco += 0.4f;
	  	  difesa += 0.1f;
		  velocitaStat += 0.1f;
		  }
		else if(cappello == 6)
		  {
		  attacco += 0;
	  	  difesa += 0.5f;
		  velocitaStat += 0.1f;
		  }
		else if(cappello == 7)
		  {
		  attacco += 0.1f;
	  	  difesa += 0.4f;
		  velocitaStat += 0.1f;
		  }
		else if(cappello == 8)
		  {
		  attacco += 0.1f;
	  	  difesa += 0.3f;
		  velocitaStat += 0.2f;
		  }
		else if(cappello == 9)
		  {
		  attacco += 0.3f;
	  	  difesa += 0.3f;
		  velocitaStat += 0;
		  }
		else if(cappello == 10)
		  {
		  attacco += 0.1f;
	  	  difesa += 0.1f;
		  velocitaStat += 0.4f;
		  }
		else if(cappello == 11)
		  {
		  attacco += 0.5f;
	  	  difesa += 0.1f;
		  velocitaStat += 0;
		  }
		else if(cappello == 12)
		  {
		  attacco += 0.3f;
	  	  difesa += 0.2f;
		  velocitaStat += 0.1f;
		  }
		else if(cappello == 13)
		  {
		  attacco += 0;
	  	  difesa += 0.3f;
		  velocitaStat += 0.3f;
		  }
		else if(cappello == 14)
		  {
		  attacco += 0.1f;
	  	  difesa += 0;
		  velocitaStat += 0.5f;
		  }
		else if(cappello == 15)
		  {
		  attacco += 0;
	  	  difesa += 0.2f;
		  velocitaStat += 0.4f;
		  }
		else if(cappello == 16)
		  {
		  attacco += 0.1f;
	  	  difesa += 0.2f;
		  velocitaStat += 0.3f;
		  }
		else if(cappello == 17)
		  {
		  attacco += 0;
	  	  difesa += 0.4f;
		  velocitaStat += 0.2f;
		  }
		else if(cappello == 18)
		  {
		  attacco += 0.1f;
	  	  difesa += 0.3f;
		  velocitaStat += 0.2f;
		  }
		else if(cappello == 19)
		  {
		  attacco += 0.4f;
	  	  difesa += 0;
		  velocitaStat += 0.2f;
		  }

	  	  }

public void ColpitoDaShuriken(GameObject shury) //Effetto shuriken
{
	if(scudo) { return; }
	invincibileTimer = 0.25f;
	particleSpinta.transform.position = gameObject.transform.position;
	particleSpinta.SetActive(true);
	particleSpinta.particleSystem.Play();
	if(Random.value <= 0.5f) { SuonaAltoparlante2(suoni[16]); } else { SuonaAltoparlante2(suoni[17]); }
	gameObject.rigidbody.AddForce((this.transform.position - new Vector3(shury.transform.position.x, this.transform.position.y, shury.transform.position.z))*10);
	mesh.transform.forward = this.transform.position - new Vector3(shury.transform.position.x, this.transform.position.y, shury.transform.position.z);
	direzioneObj.transform.forward = mesh.transform.forward;
	StartCoroutine(this.Spinto(0));
	vita -= (50 * (1 - difesa));
}

public void RilasciaComandi() { //Comandi a zero
orizzontale = 0;
verticale = 0;
A = false; 
Agiu = false;
Asu = false;
B = false;
Bgiu = false;
Bsu = false;
C = false;
Cgiu = false;
Csu = false;
}

}
