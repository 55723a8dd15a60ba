/*
 * If a Controller-tagged object exists, reads its Controller and, when round is negative, makes
 * the assigned Button non-interactable, or this object's own Button if none is assigned. Without
 * that object nothing changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


[Serializable]
public class BloccaPulsanti : MonoBehaviour
{
	public Controller controller;
	public Button bottone;
	
	public virtual void Start ()
	{
		if(GameObject.FindGameObjectWithTag("Controller")){
			this.controller = (Controller) GameObject.FindGameObjectWithTag("Controller").GetComponent(typeof(Controller));
			if(!this.bottone) this.bottone = (Button) this.gameObject.GetComponent(typeof(Button));
			if(this.controller.round < 0) this.bottone.interactable = false;
		}
	}
}
