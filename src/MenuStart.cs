/*
 * Unity behaviours for the menus, the character preview, and level props and triggers. PulsanteUI
 * and Pupazzo both look up the object tagged Controller at Start and route work through it.
 * Buttons forward presses and level changes to it. Pupazzo's selection methods write character and
 * hat indices there, and its Update notices the change on the next frame and rebuilds the mesh,
 * hat and bars. The other components act alone each frame or on trigger contact, mostly on
 * rigidbodies of objects tagged Player1 or Player2, while Zattera runs a timed cycle that raises
 * and lowers a sea container.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PulsanteUI : MonoBehaviour {

  /// <summary>
  /// Set in Start: true when an object tagged Controller exists, so button calls go to it; false
  /// makes the button play its own clips and load scenes itself.
  /// </summary>
  public bool controllerDipendente;
  /// <summary>
  /// Index 0 is played by PulsanteGiu and index 1 by PulsanteSu, so at least two clips are needed
  /// when no Controller is present.
  /// </summary>
  public AudioClip[] suoni;
  Controller controller;

  public virtual void Start () {
    controllerDipendente = true;
    if(GameObject.FindGameObjectWithTag("Controller"))
      controller = GameObject.FindGameObjectWithTag("Controller").
        GetComponent(typeof(Controller)) as Controller;
    else
      controllerDipendente = false;
  }

  public virtual void PulsanteGiu () {
    if(controllerDipendente)
      controller.PulsanteGiu();
    else {
      audio.clip = suoni[0];
      audio.Play();
    }
  }

  public virtual void PulsanteSu () {
    if(controllerDipendente)
      controller.PulsanteSu();
    else {
      audio.clip = suoni[1];
      audio.Play();
    }
  }

  public virtual void PulsanteCambiaLivello (string livello) {
    if(controllerDipendente)
      controller.PulsanteCambiaLivello(livello);
    else {
      // Time scale carries over between scenes, so it is reset to 1 first; a paused or slowed
      // scene would otherwise start the next one frozen or slowed.
      Time.timeScale = 1;
      // The word Ripeti reloads the current scene by its index; any other string is loaded as a
      // scene name.
      if(livello != "Ripeti")
        Application.LoadLevel(livello);
      else
        Application.LoadLevel(Application.loadedLevel);
    }
  }

  public virtual void Esci () {
    // Preferences are written before quitting so pending PlayerPrefs changes are kept.
    PlayerPrefs.Save();
    Application.Quit();
  }

}

[System.Serializable]
public class Pupazzo : MonoBehaviour {

  /// <summary>
  /// The code uses these values: 1 takes personaggio and cappello from the Controller, 2 takes
  /// personaggio2 and cappello2, -1 takes personaggioAvversario and cappelloAvversario, and -2 uses
  /// this puppet's own personaggio and cappello.
  /// </summary>
  [Tooltip("-1=tournament\n0=player1\n1=player2")]
  public int giocatore;

  public bool iniziaRandom;
  public bool cambiaAnimazione;
  public bool noCappello;
  /// <summary>
  /// Seconds until the next random animation; reset to 5 after each one.
  /// </summary>
  float timerAnimazioni;
  Controller controller;
  public GameObject meshVera;
  public Mesh[] meshLista;
  public GameObject[] meshCappelli;
  public UnityEngine.UI.Slider slider;
  public GameObject menuCompraCappello;
  public GameObject menuCompraPersonaggio;

  /// <summary>
  /// Last indices seen on the Controller, which Update compares against to detect a change; with
  /// giocatore -2 they are the shown look itself.
  /// </summary>
  int cappello;
  int personaggio;
  public UnityEngine.UI.Image[] barre;

  public bool casualeTutti;

  public virtual void Start () {
    if(GameObject.FindGameObjectWithTag("Controller"))
      controller = GameObject.FindGameObjectWithTag("Controller").
        GetComponent(typeof(Controller)) as Controller;
    // Without a Controller only the puppet with its own look (giocatore -2) has something to show.
    if(!controller && giocatore != -2) {
      enabled = false;
      return;
    }
    timerAnimazioni = 5;
    // Picks a random character and hat for player 2, then walks forward, wrapping to 0, until each
    // index is owned. Example with four characters owned as [yes, yes, no, no] and a roll of 2: 2
    // and 3 are skipped and the wrap gives 0.
    if(iniziaRandom) {
      controller.personaggio2 = Random.Range(0, meshLista.Length);
      controller.cappello2 = Random.Range(0, meshCappelli.Length);
      while (!controller.personaggiOwned[controller.personaggio2]) {
        if(controller.personaggio2 < meshLista.Length - 1)
          controller.personaggio2 = controller.personaggio2 + 1;
        else controller.personaggio2 = 0;
      }
      while (!controller.cappelliOwned[controller.cappello2]) {
        if(controller.cappello2 < meshCappelli.Length - 1)
          controller.cappello2 = controller.cappello2 + 1;
        else controller.cappello2 = 0;
      }
    }

    // The random look is kept in this puppet's own fields; the rotation slider is hidden and
    // Update stops steering the rotation.
    if(casualeTutti) {
      cappello = Random.Range(0, meshCappelli.Length);
      personaggio = Random.Range(0, meshLista.Length);
      slider.gameObject.SetActive(false);
    }
    // Builds the first look now, since Update only rebuilds on a change.
    CambiaAspetto();
  }

  public void Update () {
    if(giocatore == 1) {
      // CambiaAspetto reads the Controller directly, so it can run before the cached index is
      // updated.
      if(cappello != controller.cappello) {
        CambiaAspetto();
        cappello = controller.cappello;
      }
      if(personaggio != controller.personaggio) {
        CambiaAspetto();
        personaggio = controller.personaggio;
      }
    }
    if(giocatore == 2) {
      if(cappello != controller.cappello2) {
        CambiaAspetto();
        cappello = controller.cappello2;
      }
      if(personaggio != controller.personaggio2) {
        CambiaAspetto();
        personaggio = controller.personaggio2;
      }
    }
    if(giocatore == -1) {
      if(cappello != controller.cappelloAvversario) {
        CambiaAspetto();
        cappello = controller.cappelloAvversario;
      }
      if(personaggio != controller.personaggioAvversario) {
        CambiaAspetto();
        personaggio = controller.personaggioAvversario;
      }
    }
    // Falls back to Idle whenever no clip is playing, such as after a one-shot clip ends.
    if(!animation.isPlaying)
      animation.CrossFade("Idle", 0.25f);
    // The countdown pauses while a change is pending; setting cambiaAnimazione from outside plays
    // a random clip on the next frame.
    if(!cambiaAnimazione)
      timerAnimazioni -= Time.deltaTime;
    if(timerAnimazioni <= 0)
      cambiaAnimazione = true;
    if(cambiaAnimazione)
      CambiaAnimazione();
    if(!casualeTutti)
      AggiornaRotazione(slider.value);
  }

  public virtual void CambiaAnimazione () {
    cambiaAnimazione = false;
    // Integer Random.Range excludes the upper bound, so the result is 0 or 1 and the two clips are
    // equally likely.
    int random = Random.Range(0, 2);
    if(random == 0) {
      animation["Vittoria"].wrapMode = WrapMode.Once;
      animation.CrossFade("Vittoria", 0.2f);
    } else if(random == 1) {
      animation["Schivata"].wrapMode = WrapMode.Once;
      animation.CrossFade("Schivata", 0.1f);
    }
    timerAnimazioni = 5;
  }

  public virtual void AggiornaRotazione (float angolo) {
    // Each frame covers a deltaTime share of the remaining gap toward the slider value plus 180.
    // Example: y at 100, slider 20 and deltaTime 0.02 give a target of 200 and a new y of 102.
    float angoloY =
      Mathf.Lerp(transform.rotation.eulerAngles.y, angolo + 180, Time.deltaTime);
    Quaternion rotazione = transform.rotation;
    Vector3 angoli = rotazione.eulerAngles;
    angoli.y = angoloY;
    rotazione.eulerAngles = angoli;
    transform.rotation = rotazione;
  }

  public virtual void CambiaAspetto () {
    // The buy menus follow the Controller's player 1 character and hat, whatever giocatore this
    // puppet has: each shows when its item is not owned.
    if(menuCompraCappello) {
      if(controller.cappelliOwned[controller.cappello])
        menuCompraCappello.SetActive(false);
      else
        menuCompraCappello.SetActive(true);
      if(controller.personaggiOwned[controller.personaggio])
        menuCompraPersonaggio.SetActive(false);
      else
        menuCompraPersonaggio.SetActive(true);
    }
    // Only the mesh asset on the existing SkinnedMeshRenderer is swapped; the object and its
    // components stay the same.
    if(giocatore == 1)
      (meshVera.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).sharedMesh = 
        meshLista[controller.personaggio];
    if(giocatore == 2)
      (meshVera.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).sharedMesh = 
        meshLista[controller.personaggio2];
    if(giocatore == -1)
      (meshVera.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).sharedMesh = 
        meshLista[controller.personaggioAvversario];
    if(giocatore == -2)
      (meshVera.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).sharedMesh =
        meshLista[personaggio];

    // Hat index 0 means no hat: it is never switched on here, and DisattivaCappelli starts at 1,
    // so slot 0 is left untouched.
    DisattivaCappelli();
    if(!noCappello) {
      if(giocatore == 1 && controller.cappello != 0)
        meshCappelli[controller.cappello].SetActive(true);
      if(giocatore == 2 && controller.cappello2 != 0)
        meshCappelli[controller.cappello2].SetActive(true);
      if(giocatore == -1 && controller.cappelloAvversario != 0)
        meshCappelli[controller.cappelloAvversario].SetActive(true);
      if(giocatore == -2 && cappello != 0)
        meshCappelli[cappello].SetActive(true);
    }
    // Six images are read, a green and a blue bar for each of three entries.
    if(barre.Length > 0)
      AggiornaBarre();
  }

  public virtual void DisattivaCappelli () {
    for(int i = 1; i < meshCappelli.Length; i++)
      if(meshCappelli[i].activeSelf)
        meshCappelli[i].SetActive(false);
  }

  /// <summary>
  /// Steps player 1's character without checking ownership, wrapping at both ends. Example with
  /// four meshes: 3 with +1 gives 0, and 0 with -1 gives 3.
  /// </summary>
  public virtual void CambiaPersonaggio (int num) {
    if(num > 0)
      if(controller.personaggio < meshLista.Length - 1)
        controller.personaggio = controller.personaggio + num; else controller.personaggio = 0;
    if(num < 0)
      if(controller.personaggio != 0)
        controller.personaggio = controller.personaggio + num; else
        controller.personaggio = meshLista.Length - 1;
  }

  /// <summary>
  /// Same stepping as CambiaPersonaggio, applied to player 1's hat.
  /// </summary>
  public virtual void CambiaCappello (int num) {
    if(num > 0)
      if(controller.cappello < meshCappelli.Length - 1)
        controller.cappello = controller.cappello + num;
      else controller.cappello = 0;
    if(num < 0)
      if(controller.cappello != 0)
        controller.cappello = controller.cappello + num;
      else controller.cappello = meshCappelli.Length - 1;
  }

  public virtual void AggiornaBarre () {
    // The Controller refreshes its bar lengths before they are read.
    controller.AggiornaBarra();
    barre[0].fillAmount = controller.lunghezzaVerde[0];
    barre[1].fillAmount = controller.lunghezzaBlu[0];
    barre[2].fillAmount = controller.lunghezzaVerde[1];
    barre[3].fillAmount = controller.lunghezzaBlu[1];
    barre[4].fillAmount = controller.lunghezzaVerde[2];
    barre[5].fillAmount = controller.lunghezzaBlu[2];
  }

  /// <summary>
  /// Steps player 2 to an owned character. Forward, the last index wraps straight to 0 with no
  /// ownership check; otherwise it moves up and keeps searching, wrapping past the end. Backward, 0
  /// jumps to the last index and walks down until owned; any other index walks down and stays at 0
  /// once it gets there. Example with owned [yes, no, yes, no], index 0 and +1: 1 is skipped and
  /// the search stops at 2.
  /// </summary>
  public virtual void CambiaPersonaggioFreePlay2 (int num) {
    if(num > 0)
      if(controller.personaggio2 >= meshLista.Length - 1)
        controller.personaggio2 = 0;
      else {
        controller.personaggio2 = controller.personaggio2 + 1;
        while (!controller.personaggiOwned[controller.personaggio2]) {
          if(controller.personaggio2 < meshLista.Length - 1)
            controller.personaggio2 = controller.personaggio2 + 1;
          else controller.personaggio2 = 0;
        }
      }
    if(num < 0)
      if(controller.personaggio2 == 0) {
        controller.personaggio2 = meshLista.Length - 1;
        while (!controller.personaggiOwned[controller.personaggio2]) {
          controller.personaggio2 = controller.personaggio2 - 1;
        }
      } else {
        controller.personaggio2 = controller.personaggio2 - 1;
        while (!controller.personaggiOwned[controller.personaggio2]) {
          if(controller.personaggio2 == 0)
            controller.personaggio2 = 0;
          else controller.personaggio2 = controller.personaggio2 - 1;
        }
      }
  }

  /// <summary>
  /// Same search as CambiaPersonaggioFreePlay2, over player 2's hat and cappelliOwned.
  /// </summary>
  public virtual void CambiaCappelliFreePlay2 (int num) {
    if(num > 0)
      if(controller.cappello2 >= meshCappelli.Length - 1)
        controller.cappello2 = 0;
      else {
        controller.cappello2 = controller.cappello2 + 1;
        while (!controller.cappelliOwned[controller.cappello2]) {
          if(controller.cappello2 < meshCappelli.Length - 1)
            controller.cappello2 = controller.cappello2 + 1;
          else controller.cappello2 = 0;
        }
      }

    if(num < 0)
      if(controller.cappello2 == 0) {
        controller.cappello2 = meshCappelli.Length - 1;
        while (!controller.cappelliOwned[controller.cappello2]) {
          controller.cappello2 = controller.cappello2 - 1;
        }
      } else {
        controller.cappello2 = controller.cappello2 - 1;
        while (!controller.cappelliOwned[controller.cappello2]) {
          if(controller.cappello2 == 0)
            controller.cappello2 = 0;
          else controller.cappello2 = controller.cappello2 - 1;
        }
      }
  }

  /// <summary>
  /// Same search as CambiaPersonaggioFreePlay2, applied to player 1's personaggio.
  /// </summary>
  public virtual void CambiaPersonaggioFreePlay (int num) {
    if(num > 0)
      if(controller.personaggio >= meshLista.Length - 1)
        controller.personaggio = 0;
      else {
        controller.personaggio = controller.personaggio + 1;
        while (!controller.personaggiOwned[controller.personaggio]) {
          if(controller.personaggio < meshLista.Length - 1)
            controller.personaggio = controller.personaggio + 1;
          else controller.personaggio = 0;
        }
      }
    if(num < 0)
      if(controller.personaggio == 0) {
        controller.personaggio = meshLista.Length - 1;
        while (!controller.personaggiOwned[controller.personaggio]) {
          controller.personaggio = controller.personaggio - 1;
        }
      } else {
        controller.personaggio = controller.personaggio - 1;
        while (!controller.personaggiOwned[controller.personaggio]) {
          if(controller.personaggio == 0)
            controller.personaggio = 0;
          else controller.personaggio = controller.personaggio - 1;
        }
      }
  }

  /// <summary>
  /// Same search again, applied to player 1's hat.
  /// </summary>
  public virtual void CambiaCappelliFreePlay (int num) {
    if(num > 0)
      if(controller.cappello >= meshCappelli.Length - 1)
        controller.cappello = 0;
      else {
        controller.cappello = controller.cappello + 1;
        while (!controller.cappelliOwned[controller.cappello]) {
          if(controller.cappello < meshCappelli.Length - 1)
            controller.cappello = controller.cappello + 1;
          else controller.cappello = 0;
        }
      }

    if(num < 0)
      if(controller.cappello == 0) {
        controller.cappello = meshCappelli.Length - 1;
        while (!controller.cappelliOwned[controller.cappello]) {
          controller.cappello = controller.cappello - 1;
        }
      } else {
        controller.cappello = controller.cappello - 1;
        while (!controller.cappelliOwned[controller.cappello]) {
          if(controller.cappello == 0)
            controller.cappello = 0;
          else controller.cappello = controller.cappello - 1;
        }
      }
  }

}

[System.Serializable]
public class Rotazione : MonoBehaviour {

  public float x;
  public float y;
  public float z;

  public virtual void Start () {

  }

  public virtual void Update () {
    // x, y and z are degrees per second, so the spin rate does not depend on frame rate.
    transform.Rotate(x * Time.deltaTime, y * Time.deltaTime,
      z * Time.deltaTime);
  }
}
[System.Serializable]
public class RotazioneOscilla : MonoBehaviour {

  /// <summary>
  /// Local angles taken at Start; the swing is centred on the starting y.
  /// </summary>
  Vector3 startRotation;
  public Vector3 angolo;
  public float gradi;
  public float velocita;

  public virtual void Start () {
    startRotation = transform.localEulerAngles;
  }

  public virtual void Update () {
    // gradi is a phase in degrees, reset to 0 once it reaches a full turn.
    if(gradi >= 360)
      gradi = 0;
    // Dividing by timeScale cancels the scaling already in deltaTime, so the swing keeps a
    // real-time pace when the game is slowed.
    gradi = gradi + Time.deltaTime * velocita / Time.timeScale;
    // Example: angolo.y 20 at phase 90 gives sin 1, so y is start plus 20; at phase 270 it is
    // start minus 20. Only y moves.
    float angoloY = 
      startRotation.y + Mathf.Sin(gradi/180*Mathf.PI) * angolo.y;
    Vector3 angoli = transform.localEulerAngles;
    angoli.y = angoloY;
    transform.localEulerAngles = angoli;
  }
}
[System.Serializable]
public class ScenaPrecedente : MonoBehaviour {

  public string scenaPrecedente;

  public void Update () {

    // Escape goes back only when a scene name is set; while cInput.scanning is true the key is
    // ignored.
    if(Input.GetKeyDown (KeyCode.Escape) && !string.IsNullOrEmpty(scenaPrecedente) && !cInput.scanning)
      Application.LoadLevel(scenaPrecedente);
  }
}
[System.Serializable]
public class ScreenFader : MonoBehaviour {

  public float fadeSpeed = 1.5f;
  /// <summary>
  /// True until the fade-in finishes; Update keeps fading only while it is set.
  /// </summary>
  bool sceneStarting = true;

  public virtual void Awake () {
    // Stretches the overlay to the screen size when the scene loads.
    guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
  }

  public virtual void Update () {
    if(sceneStarting)
      StartScene();
  }

  public virtual void FadeToClear () {
    // Lerp with fadeSpeed times deltaTime closes a fixed share of the gap each frame, so the
    // colour approaches clear without reaching it exactly; StartScene snaps it the rest of the
    // way.
    guiTexture.color =
      Color.Lerp(guiTexture.color, Color.clear, fadeSpeed * Time.deltaTime);
  }

  public virtual void FadeToBlack () {
    guiTexture.color =
      Color.Lerp(guiTexture.color, Color.black, fadeSpeed * Time.deltaTime);
  }

  public virtual void StartScene () {
    FadeToClear();
    // Below 5% alpha the overlay is set fully clear and switched off, which ends the fade-in for
    // good.
    if(guiTexture.color.a <= 0.05f) {
      guiTexture.color = Color.clear;
      guiTexture.enabled = false;
      sceneStarting = false;
    }
  }

  /// <summary>
  /// Each call advances the fade by one step, and scene 0 loads only once alpha reaches 0.95, so
  /// this must be called every frame until then.
  /// </summary>
  public virtual void EndScene () {
    guiTexture.enabled = true;
    FadeToBlack();
    if(guiTexture.color.a >= 0.95f)
      Application.LoadLevel(0);
  }
}
[System.Serializable]
public class ScriptPerIlCielo : MonoBehaviour {

  public GameObject cielo;

  /// <summary>
  /// Switches on the cielo object when this object starts.
  /// </summary>
  public virtual void Start () {
    if(gameObject.activeSelf)
      cielo.SetActive(true);
  }

}
[System.Serializable]
public class Shake : MonoBehaviour {

  public float speed = 1f;
  public float amount = 1f;

  public virtual void Update () {
    // All three axes get the same sine, so the object moves along its local diagonal, each
    // coordinate between -amount and amount.
    float spostamento = Mathf.Sin(Time.time * speed) * amount;
    Vector3 posizione = transform.localPosition;
    posizione.x = spostamento;
    posizione.z = spostamento;
    posizione.y = spostamento;
    transform.localPosition = posizione;
  }
}

[System.Serializable]
public class Shuriken : MonoBehaviour {

  public GameObject shuriken;
  public Transform[] posIniziali;
  public MiniShuriken miniShuriken;
  public float delay;

  public virtual void Start () {
  }

  public virtual void Update () {
    // delay counts down only while non-negative, so once it runs out it stays at or just below
    // zero and spawning depends only on the shuriken being inactive.
    if(delay >= 0)
      delay = delay - Time.deltaTime;
    if(!shuriken.activeSelf && delay <= 0)
      Spawna();
  }

  public virtual void Spawna () {
    // Integer range 0 to 3 picks one of four start points, so posIniziali needs at least four
    // entries; 0 and 1 send the shuriken toward negative x, 2 and 3 toward positive x, both toward
    // negative z.
    int random = Random.Range(0, 4);
    if(random == 0 || random == 1)
      miniShuriken.direzione = new Vector3(-1, 0, -1);
    else miniShuriken.direzione = new Vector3(1, 0, -1);
    shuriken.transform.position = posIniziali[random].position;
    shuriken.SetActive(true);
  }
}
[System.Serializable]
public class SoloAndroid : MonoBehaviour {

  public virtual void Start () {
    if(Application.platform != RuntimePlatform.Android)
      gameObject.SetActive(false);
  }
}

[System.Serializable]
public class SoloJoystick : MonoBehaviour {

  /// <summary>
  /// Runs in Awake so the object is hidden before Start runs on other objects when no joystick name
  /// is reported.
  /// </summary>
  public virtual void Awake () {
    if(Input.GetJoystickNames().Length == 0)
      gameObject.SetActive(false);
  }

}

[System.Serializable]
public class SoloPC : MonoBehaviour {

  public virtual void Start () {
    if(Application.platform == RuntimePlatform.Android)
      gameObject.SetActive(false);
  }
}

[System.Serializable]
public class Teletrasporto : MonoBehaviour {

  public Transform uscita;
  public Vector3 potenza;
  public GameObject sportelloUscita;

  public virtual void Start () {
  }

  public virtual void Update () {
  }

  public void OnTriggerEnter (Collider other) {
    // Either player's tag triggers it, and each entry starts its own coroutine.
    if(other.gameObject.tag == "Player1" || other.gameObject.tag == "Player2")
      StartCoroutine(Teletrasporta(other.gameObject));
  }

  /// <summary>
  /// Moves the player to the exit, turns the exit hatch to 180 on x over 0.6 s, replaces the
  /// velocity with potenza and sends EsplosoTrue to the player; after 0.6 s the hatch turns to 270.
  /// </summary>
  public virtual IEnumerator Teletrasporta (GameObject other) {
    other.gameObject.transform.position = uscita.transform.position;
    iTween.RotateTo(sportelloUscita, new Vector3(180, sportelloUscita.transform.eulerAngles.y, sportelloUscita.transform.eulerAngles.z), 0.6f);
    other.gameObject.rigidbody.velocity = new Vector3(0, 0, 0);
    other.rigidbody.velocity = potenza;
    other.gameObject.SendMessage("EsplosoTrue");
    yield return new WaitForSeconds(0.6f);
    iTween.RotateTo(sportelloUscita, new Vector3(270, sportelloUscita.transform.eulerAngles.y, sportelloUscita.transform.eulerAngles.z), 0.6f);
  }
}
[System.Serializable]
public class TriggerEsplosione : MonoBehaviour {

  public float potenza;
  public float potenzaAlto;

  public void OnTriggerEnter (Collider other) {
    if(other.gameObject.tag == "Player2" || other.gameObject.tag == "Player1") {
      // The player gets the message first, then its velocity is set.
      other.gameObject.SendMessage("EsplodiBomba");
      Esplodi(other.gameObject);
    }
  }

  public virtual void Esplodi (GameObject other) {
    // The direction is the horizontal offset from the trigger to the player, with potenzaAlto as
    // height, normalized and scaled by potenza, so the speed is always potenza. Example: an x
    // offset of 1 with potenzaAlto 1 gives about 45 degrees up; an x offset of 3 gives about 18
    // degrees, so farther players fly flatter.
    other.rigidbody.velocity = new UnityEngine.Vector3(other.transform.position.x - transform.position.x, potenzaAlto, other.transform.position.z - transform.position.z).normalized * potenza;
  }
}

    [System.Serializable]
    public class TriggerTutorial1 : MonoBehaviour {

  public ControllerLivello controllerLivello;
  public string messaggio;
  /// <summary>
  /// Counts entries by objects tagged Munizione1_1; Update fires the tutorial step at three.
  /// </summary>
  int colpi;

  public virtual void Start () {
  }

  public virtual void Update () {
    // Disabling stops Update, so TutorialTrigger is called only once.
    if(colpi >= 3) {
      controllerLivello.TutorialTrigger(messaggio);
    enabled = false;
    }
  }

  public void OnTriggerEnter (Collider other) {
    if(other.gameObject.tag == "Munizione1_1")
      colpi++;
  }
}

    [System.Serializable]
    public class TriggerTutorial2 : MonoBehaviour {

  public ControllerLivello controllerLivello;
  public string messaggio;
  int schivate;

  public virtual void Start () {
  }

  public virtual void Update () {
    // A press on either input source counts once per frame, even if both report it.
    if(CFInput.GetButtonDown("Fire2") || cInput.GetButtonDown("Fire2_P1"))
      schivate++;
    if(schivate >= 3) {
      controllerLivello.TutorialTrigger(messaggio);
    enabled = false;
    }
  }
}
[System.Serializable]
public class TutorialSaver : MonoBehaviour {

  public Transform respawn;
  public GameObject puff;

  public void OnTriggerEnter (Collider other) {
    if(other.gameObject.tag == "Player1") {
      // Vertical speed is cleared and horizontal speed kept before the player is moved to respawn,
      // so it does not arrive still moving downward.
      Vector3 velocita = other.gameObject.rigidbody.velocity;
      velocita.y = 0;
      other.gameObject.
        rigidbody.velocity = velocita;
      other.gameObject.transform.position = respawn.position;
      puff.SetActive(true);
      puff.particleSystem.Play();
      audio.Play();
    }
  }
}
[System.Serializable]
public class UvScroll : MonoBehaviour {

  public float scrollSpeedX = 0.5f;
  public float scrollSpeedY = 0.5f;

  public virtual void Update () {
    // The offset is total time times speed, so the texture position depends only on elapsed time;
    // renderer.material gives this renderer its own material instance.
    float offsetX = Time.time * scrollSpeedX;
    float offsetY = Time.time * scrollSpeedY;
    renderer.material.
      SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
  }
}
    [System.Serializable]
    public class WindZoneMia : MonoBehaviour {

  public virtual void Start () {

  }

  public virtual void Update () {

  }

  public void OnTriggerStay (Collider other) {
    // Pushes Player1 along world x with a force of 40 on each physics step it stays inside; other
    // tags are ignored.
    if(other.gameObject.tag == "Player1")
      other.rigidbody.AddForce(Vector3.right * 40);
  }
}
[System.Serializable]
public class Zattera : MonoBehaviour {

  public GameObject mare;
  public GameObject mareContainer;
  public GameObject costa;
  float posIniziale;
  bool alzata;
  /// <summary>
  /// timer runs while the water is low and timer2 while it is raised; Acqua zeroes both.
  /// </summary>
  float timer;
  float timer2;
  public float tempo1;
  public float tempo2;
  /// <summary>
  /// Set once the warning has played in the current low phase, so it plays only once per phase.
  /// </summary>
  bool suonato;

  public virtual void Start () {
    posIniziale = transform.position.y;
  }

  public virtual void Update () {
    if(!alzata)
      timer = timer + Time.deltaTime;
    if(alzata)
      timer2 = timer2 + Time.deltaTime;
    // The warning plays 2.5 s before the rise. Example: tempo1 10 gives the sound at 7.5 s and the
    // rise at 10 s.
    if(timer > tempo1 - 2.5f && !suonato)
      Pericolo();
    if(timer > tempo1)
      this.Acqua();
    if(timer2 > tempo2)
      this.Acqua();
    // Together these three checks leave the raft at the higher of the sea's y and its starting y.
    // Example: start 0 and sea 1.2 give 1.2, while sea -0.5 gives 0.
    if(mare.transform.position.y > transform.position.y) {
      Vector3 posizione = transform.position;
      posizione.y = mare.transform.position.y;
      transform.position = posizione;
    }
    if(transform.position.y > mare.transform.position.y)
      if(transform.position.y > posIniziale) {
        Vector3 posizione = transform.position;
        posizione.y = mare.transform.position.y;
        transform.position = posizione;
      }
    if(transform.position.y < posIniziale) {
      Vector3 posizione = transform.position;
      posizione.y = posIniziale;
      transform.position = posizione;
    }
    // Q toggles the water at once and restarts both timers.
    if(Input.GetKeyDown(KeyCode.Q))
      this.Acqua();
  }

  public virtual void Acqua () {
    suonato = false;
    timer = 0;
    timer2 = 0;
    if(alzata)
      StartCoroutine(AbbassaAcqua());
    else AlzaAcqua();
  }

  public virtual void AlzaAcqua () {
    // MuoviSmooth on mareContainer stays off while the water is raised, and a lowering still
    // waiting to bring back the coast and MuoviSmooth is stopped.
    StopAllCoroutines();
    costa.SetActive(false);
    (mareContainer.GetComponent(typeof(MuoviSmooth)) as MuoviSmooth).enabled = false;
    // Raises the container 3 units above its current position over 5 s.
    iTween.MoveTo(mareContainer, new Vector3(mareContainer.transform.position.x, mareContainer.transform.position.y + 3, mareContainer.transform.position.z), 5);
    alzata = true;
  }

  /// <summary>
  /// alzata is cleared before the first yield, so the state flips as soon as Acqua starts the
  /// coroutine. The coast returns after 1 s and MuoviSmooth after 6 s, unless the water rises first.
  /// </summary>
  public virtual IEnumerator AbbassaAcqua () {
    alzata = false;
    (mareContainer.GetComponent(typeof(MuoviSmooth)) as MuoviSmooth).enabled = false;
    // Lowers by 3 units over 7 s, slower than the 5 s rise.
    iTween.MoveTo(mareContainer, new Vector3(mareContainer.transform.position.x, mareContainer.transform.position.y - 3, mareContainer.transform.position.z), 7);
    yield return new WaitForSeconds(1);
    costa.SetActive(true);
    yield return new WaitForSeconds(5);
    (mareContainer.GetComponent(typeof(MuoviSmooth)) as MuoviSmooth).enabled = true;
  }

  /// <summary>
  /// The clip is not restarted while it is already playing.
  /// </summary>
  public virtual void Pericolo () {
    if(!audio.isPlaying)
      audio.Play();
    suonato = true;
  }
}
