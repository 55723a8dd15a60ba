/*
 * When any collider enters this trigger, spawns the splash object at the intruder's x and z on the
 * trigger's top surface and destroys it after 0.8 seconds.
 */
using System;
using UnityEngine;


[Serializable]
public class Acqua : MonoBehaviour
{
	public GameObject splash;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void OnTriggerEnter ( Collider other  )
	{
		var spruzzo = (GameObject) Instantiate( splash, new Vector3(other.transform.position.x,this.collider.bounds.max.y,other.transform.position.z), Quaternion.identity );
		Destroy(spruzzo,0.8f);
	}
}
