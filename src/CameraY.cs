/*
 * Yaws this object in proportion to its x offset from centro while keeping its x and z angles. For
 * example, distanza 2 with moltiplicatore 5 sets the y Euler angle to 10 degrees.
 */
using System;
using UnityEngine;


[Serializable]
public class CameraY : MonoBehaviour
{
	public GameObject centro;
	public float moltiplicatore;
	public float distanza;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		this.distanza = this.transform.position.x - this.centro.transform.position.x;
		float campo = this.distanza * this.moltiplicatore;
		Quaternion rotazione = this.transform.rotation;
		Vector3 angoli = rotazione.eulerAngles;
		angoli.y = campo;
		rotazione.eulerAngles = angoli;
		this.transform.rotation = rotazione;
	}
}
