using System;
using UnityEngine;


[Serializable]
public class CameraFollowMia : MonoBehaviour
{
	public Transform target;
	
	public virtual void Start ()
	{
	}
	
	public virtual void LateUpdate ()
	{
		// The x coordinate is copied into all three local axes.
		this.transform.localPosition = new Vector3(this.target.position.x,this.target.position.x,this.transform.position.x);
	}
}
