/*
 * Repeatedly drops a boulder on a random spot. Every tempo seconds Spawna moves this object to the
 * x and z of a random entry in posti, plays suoni[0] and activates masso there. masso falls at
 * velMasso per second while attivo is set. When a Pavimento-tagged collider enters this trigger,
 * the boulder is hidden and the explosion plays at its position at height 0.5. The timer then
 * restarts and suoni[1] plays.
 */
using System;
using UnityEngine;


[Serializable]
public class Catapulta : MonoBehaviour
{
	public GameObject masso;
	public GameObject esplosione;
	public bool attivo;
	public float velMasso;
	public Transform[] posti;
	private float timer;
	public float tempo;
	public AudioClip[] suoni;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		if(this.attivo){
		if(this.masso.activeSelf){
			Vector3 t = this.masso.transform.position;
			t.y = this.masso.transform.position.y-Time.deltaTime * this.velMasso;
			this.masso.transform.position = t;
		}}
		this.timer += Time.deltaTime;
		if(this.timer > this.tempo){
			this.Spawna();
		}
	}
	
	public virtual void OnTriggerEnter ( Collider other  )
	{
		if(other.gameObject.tag == "Pavimento"){
			
			this.masso.SetActive(false);
			this.esplosione.transform.position = new Vector3(this.masso.transform.position.x,0.5f,this.masso.transform.position.z);
			this.esplosione.SetActive(true);
			this.esplosione.particleSystem.Play();
			this.timer = 0;
			this.audio.clip = this.suoni[1];
			this.audio.Play();
		}
	}
	
	public virtual void Spawna ()
	{
		this.timer = 0;
		int r = UnityEngine.Random.Range(0,this.posti.Length);
		Vector3 posizione = this.transform.position;
		posizione.x = this.posti[r].position.x;
		posizione.z = this.posti[r].position.z;
		this.transform.position = posizione;
		this.audio.clip = this.suoni[0];
		this.audio.Play();
		this.masso.transform.position = this.transform.position;
		this.masso.SetActive(true);
	}
}
