/*
 * After delay seconds, flips this object's renderer on or off each time the timer passes tempo, so
 * it blinks with period tempo. Attiva resets the timer after every flip.
 */
using System;
using System.Collections;
using UnityEngine;


[Serializable]
public class AttivaDisattiva : MonoBehaviour
{
	public float tempo;
	private float timer;
	public float delay;
	private bool  attivo;
	
	public virtual IEnumerator Start ()
	{
		yield return new WaitForSeconds(this.delay);
		this.attivo = true;
	}
	
	public virtual void Update ()
	{
		if(!this.attivo){
			return;
		}
		this.timer += Time.deltaTime;
		if(this.timer > this.tempo){
			this.Attiva();
		}
	}
	
	public virtual void Attiva ()
	{
		if(this.gameObject.renderer.enabled){
			this.gameObject.renderer.enabled = false;
		}else{
		    this.gameObject.renderer.enabled = true;
		}
		this.timer = 0;
	}
}
