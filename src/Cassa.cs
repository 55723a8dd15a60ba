/*
 * Each Fire1 press starts Nasci. Nasci plays the spawn particles and drops the crate mesh to local
 * y -1.2. After 0.1 seconds it shows the shadow and the mesh and tweens the mesh up to local y
 * -0.038 over one second with iTween.
 */
using System;
using System.Collections;
using UnityEngine;


[Serializable]
public class Cassa : MonoBehaviour
{
	public GameObject cassaMesh;
	public GameObject ombra;
	public GameObject esplosioneNascita;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		if(Input.GetButtonDown("Fire1")){
			this.StartCoroutine(this.Nasci());
		}
	}
	
	public virtual IEnumerator Nasci (){
		this.esplosioneNascita.SetActive(true);
		this.esplosioneNascita.particleSystem.Play();
		Vector3 posizione = this.cassaMesh.transform.localPosition;
		posizione.y = -1.2f;
		this.cassaMesh.transform.localPosition = posizione;
		
		
		
		yield return new WaitForSeconds(0.1f);
		this.ombra.SetActive(true);
		this.cassaMesh.SetActive(true);
		iTween.MoveTo(this.cassaMesh,iTween.Hash("position",new Vector3(this.cassaMesh.transform.localPosition.x,-0.038f,this.cassaMesh.transform.localPosition.z),"islocal",true,"time",1));
	}
}
