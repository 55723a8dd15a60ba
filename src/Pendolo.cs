/*
 * Swings the object every frame by writing sine waves of game time into the x, y and z components
 * of its local rotation quaternion, each axis with its own frequency from speed and a shared
 * amplitude angolo.
 */
using System;
using UnityEngine;

[Serializable]
public class Pendolo : MonoBehaviour
{
	public Vector3 speed;
	public float angolo = 0.2f;

	public virtual void Update ()
	{
		var deltaX = Mathf.Sin(Time.time* speed.x) * angolo;
		var rotX = transform.localRotation;
		rotX.x = deltaX;		
		transform.localRotation = rotX;
		
		var deltaY = Mathf.Sin(Time.time* speed.y) * angolo;
		var rotY = transform.localRotation;
		rotY.y = deltaY;		
		transform.localRotation = rotY;
		
		var deltaZ = Mathf.Sin(Time.time* speed.z) * angolo;
		var rotZ = transform.localRotation;
		rotZ.z = deltaZ;		
		transform.localRotation = rotZ;
	}
}
