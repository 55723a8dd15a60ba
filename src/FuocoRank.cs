/*
 * Turns on the fuocoRankUp object when Attiva is called.
 */
using UnityEngine;
using System;

[Serializable]
public class FuocoRank : MonoBehaviour {

	public GameObject fuocoRankUp;

	public void Attiva()
	{
		fuocoRankUp.SetActive(true);
	}
}
