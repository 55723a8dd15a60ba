/*
 * Moves this pointer toward the players' midpoint, or toward player 1 alone when cameraGiocatore
 * is set. It also widens the main orthographic camera as the players move apart. Start finds both
 * players by tag and only then enables Update. DisattivaFov, sent as a message by ArenaMecha,
 * pauses the size logic for a given time.
 */
using System;
using System.Collections;
using UnityEngine;


[Serializable]
public class CameraPointer : MonoBehaviour
{
	public ControllerLivello controllerLivello;
	public float modificatore;
	public GameObject[] giocatori;
	public GameObject centro;
	public float damping;
	private bool attivo;
	private Vector3 posizioneIdeale;

	public CameraPointer() {
		this.damping = 5f;
	}
	public float sizeIniziale;
	public float sizeMax;
	public bool disattivo;
	public bool cameraGiocatore;
	
	public virtual IEnumerator Start ()
	{
		// Waits until the end of the first frame before looking up the players; Update does
		// nothing until attivo is set.
		yield return new WaitForEndOfFrame();
		this.attivo = true;
		this.giocatori[0] = GameObject.FindGameObjectWithTag("Player1");
		this.giocatori[1] = GameObject.FindGameObjectWithTag("Player2");
		if(this.controllerLivello.controller)
		if( this.controllerLivello.controller.cameraGiocatore ) this.cameraGiocatore = true;
	}
	
	public virtual void Update ()
	{
		if(!this.attivo){
			return;
		}
		
		if(!this.cameraGiocatore)
		{
			this.posizioneIdeale.x = Vector3.Lerp(this.giocatori[0].transform.position,this.giocatori[1].transform.position,0.5f).x;
			this.posizioneIdeale.z = Vector3.Lerp(this.giocatori[0].transform.position,this.giocatori[1].transform.position,0.5f).z;
			this.posizioneIdeale.y = Vector3.Lerp(this.giocatori[0].transform.position,this.giocatori[1].transform.position,0.5f).y;
		}else if(this.cameraGiocatore)
		{
			this.posizioneIdeale.x = this.giocatori[0].transform.position.x;
			this.posizioneIdeale.z = this.giocatori[0].transform.position.z;
			this.posizioneIdeale.y = this.giocatori[0].transform.position.y;
		}
		// Only height is bounded, to 0 through 10; x and z follow the players freely.
		this.posizioneIdeale.y = Mathf.Clamp(this.posizioneIdeale.y, 0f, 10f );
		if(!this.disattivo)
		this.CameraSize();
		this.transform.position = Vector3.Lerp(this.transform.position,this.posizioneIdeale,Time.deltaTime * 2f);
	}
	
	public virtual void CameraSize ()
	{
		// The ideal size grows linearly with player distance; for example, sizeIniziale 5,
		// distance 12 and modificatore 4 give 8.
		float sizeIdeale = this.sizeIniziale + Vector3.Distance(new Vector3(this.giocatori[0].transform.position.x,this.giocatori[0].transform.position.y,this.giocatori[0].transform.position.z),this.giocatori[1].transform.position)/this.modificatore;
		// Eases toward the ideal size each frame, then caps it at sizeMax; there is no lower
		// bound.
		Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, sizeIdeale, Time.deltaTime);
		if(Camera.main.orthographicSize > this.sizeMax){
			Camera.main.orthographicSize = this.sizeMax;
		}
	}
	
	public virtual IEnumerator DisattivaFov ( float tempo  )
	{
		this.disattivo = true;
		// A negative tempo leaves disattivo true with no timed reset.
		if(tempo >= 0){
			yield return new WaitForSeconds(tempo);
			this.disattivo = false;
		}
	}
}
