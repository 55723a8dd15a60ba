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
		// Follows the target's x and y and keeps the camera's own z.
		this.transform.localPosition = new Vector3(this.target.position.x,this.target.position.y,this.transform.localPosition.z);
	}
}
