/*
 * Deactivates its object tempo seconds after each enable, since OnEnable restarts the countdown.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class Disattiva : MonoBehaviour {

	public float tempo;
	public float timer;

	
	void OnEnable() {
		timer = tempo;
	}
	
	void Update () {
		timer -= Time.deltaTime;
		if(timer<=0)
			gameObject.SetActive(false);
	}
}
