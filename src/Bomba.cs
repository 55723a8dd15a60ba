/*
 * A bomb owned by player 0 or 1 that ends by deactivating itself. This happens after 5 seconds of
 * life, on hitting the opposing player, or on a side hit faster than 0.8 against anything but its
 * owner. Deactivation acts as the detonation: OnDisable moves the explosion trigger and effect to
 * the bomb and starts them. OnEnable resets the life timer so the object can be reused.
 */
using System;
using UnityEngine;


[Serializable]
public class Bomba : MonoBehaviour
{
	public int owner;
	public GameObject esplosione;
	private float timerVita;
	public float potenzaAlto;
	public float potenza;
	public GameObject ombra;
	public GameObject triggerEsplosione;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		this.timerVita -= Time.deltaTime;
		if(this.timerVita <= 0){
			this.gameObject.SetActive(false);
		}
	}
	
	public virtual void OnCollisionEnter ( Collision other  )
	{
		if(this.owner == 0){
			if(other.gameObject.tag == "Player2"){
				this.gameObject.SetActive(false);
			}
		}
		else if(this.owner == 1){
			if(other.gameObject.tag == "Player1"){
				this.gameObject.SetActive(false);
			}
		}
		// A contact normal with absolute y at most 0.1 means a wall-like side hit. Rolling on the
		// floor, with a normal y near 1, does not detonate.
		if(this.owner == 0)
		if(other.gameObject.tag != "Player1")
		if(Mathf.Abs(other.contacts[0].normal.y) <= 0.1f)
		if(this.rigidbody.velocity.magnitude > 0.8f)
		this.gameObject.SetActive(false);
		if(this.owner == 1)
		if(other.gameObject.tag != "Player2")
		if(Mathf.Abs(other.contacts[0].normal.y) <= 0.1f)
		if(this.rigidbody.velocity.magnitude > 0.8f)
		this.gameObject.SetActive(false);
	}
	
	public virtual void Esplodi ( GameObject other  )
	{
		// Pushes other horizontally away from the bomb, with potenzaAlto as the upward component.
		// The direction is normalized, so the launch speed is potenza whatever the distance.
		other.rigidbody.velocity = new Vector3(other.transform.position.x-this.transform.position.x,this.potenzaAlto,other.transform.position.z-this.transform.position.z).normalized * this.potenza;
		this.gameObject.SetActive(false);
	}
	
	public virtual void OnEnable ()
	{
		this.timerVita = 5;
		this.ombra.SetActive(true);
	}
	
	public virtual void OnDisable ()
	{
		this.triggerEsplosione.transform.position = this.transform.position;
		this.triggerEsplosione.SetActive(true);
		this.ombra.SetActive(false);
		this.esplosione.transform.position = this.transform.position;
		this.esplosione.SetActive(true);
		if(this.esplosione.activeSelf){
			this.esplosione.particleSystem.Play();
			if(((AudioSource) this.esplosione.GetComponent(typeof(AudioSource))).enabled){
				this.esplosione.audio.Play();
			}
		}
	}
}
