/*
 * While attivo is true, every tempo seconds Attiva hides the renderers of all objects in oggetti
 * and then shows the one at index i. It then advances i and wraps it to 0, so the objects light up
 * one at a time in order.
 */
using System;
using UnityEngine;


[Serializable]
public class AttivaDisattivaInsieme : MonoBehaviour
{
	public GameObject[] oggetti;
	public float tempo;
	private float timer;
	public float delay;
	public bool attivo;
	private int i;
	
	public virtual void Start ()
	{
		this.i = 0;
	}
	
	public virtual void Update ()
	{
		if(this.attivo){
			this.timer += Time.deltaTime;
			if(this.timer > this.tempo){
				this.Attiva();
			}
		}
	}
	
	public virtual void Attiva ()
	{
		int j;
		for(j = 0; j < this.oggetti.Length; j++) {
			this.oggetti[j].renderer.enabled = false;
		}
		// The loop above has just disabled this renderer, so this branch always turns it on.
		if(this.oggetti[this.i].renderer.enabled){
			this.oggetti[this.i].renderer.enabled = false;
		}else{
		    this.oggetti[this.i].renderer.enabled = true;
		}
		this.timer = 0;
		this.i ++;
		if(this.i >= this.oggetti.Length) this.i = 0;
	}
}
