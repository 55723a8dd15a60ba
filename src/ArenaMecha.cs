/*
 * Runs a one-shot arena closing sequence when a Player1 or Player2 object enters the trigger.
 * While aperto is true, Update keeps the green button shown and a new entry can start Chiudi.
 * Chiudi clears aperto so entries are ignored while it runs, shows the border and salvavita, plays
 * both sounds and the animation, widens the camera slightly and sends DisattivaFov to the pointer.
 * It then reopens when the Azione clip ends. suoni needs at least two clips.
 */
using System;
using System.Collections;
using UnityEngine;


[Serializable]
public class ArenaMecha : MonoBehaviour
{
	public ArenaMecha() {
		this.aperto = true;
	}
	public GameObject pointer;
	public bool aperto;
	public GameObject pulsanteVerde;
	public AudioClip[] suoni;
	public GameObject salvavita;
	public GameObject bordo;
	
	public virtual void Start ()
	{
		this.aperto = true;
		this.salvavita.SetActive(false);
		this.bordo.SetActive(false);
	}
	
	public virtual void Update ()
	{
		if(this.aperto)
			if(!this.pulsanteVerde.activeSelf)
				this.pulsanteVerde.SetActive(true);
	}
	
	public virtual IEnumerator Chiudi (){
		this.bordo.SetActive(true);
		this.salvavita.SetActive(true);
		this.audio.clip = this.suoni[1];
		this.audio.Play();
		this.pulsanteVerde.SetActive(false);
		this.aperto = false;
		this.animation.Play();
		yield return new WaitForSeconds(1.8f);
		this.audio.clip = this.suoni[0];
		this.audio.Play();
		Camera.main.orthographicSize = Camera.main.orthographicSize+0.05f;
		this.pointer.SendMessage("DisattivaFov",0.1f);
		// Waits for the rest of the Azione clip; for example, a 3 second clip leaves 1.2 seconds
		// after the 1.8 already waited.
		yield return new WaitForSeconds(this.animation["Azione"].clip.length-1.8f);
		this.aperto= true;
		this.salvavita.SetActive(false);
		this.bordo.SetActive(false);
	}
	
	public virtual void OnTriggerEnter ( Collider other  )
	{
		if(other.gameObject.tag == "Player1" || other.gameObject.tag == "Player2")
		if(this.aperto){
			this.StartCoroutine(this.Chiudi());
		}
	}
}
