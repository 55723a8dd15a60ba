/*
 * Hides its object after over nine seconds active, then resets the timer and clears
 * controllerLivello.bonusAttivo.
 */
using UnityEngine;
using System;

[Serializable]
public class DisattivaBonus : MonoBehaviour {

	private float timer;
	public ControllerLivello controllerLivello;
	
	void Update () {
		timer+=Time.deltaTime;
		if(timer>9)
			gameObject.SetActive(false);
	}
	
	void OnDisable() {
		timer = 0;
		controllerLivello.bonusAttivo = false;

	}
}
