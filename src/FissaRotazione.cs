/*
 * Each LateUpdate keeps the world yaw fixed at the starting local yaw, while copying pitch and
 * roll from the parent, which must exist.
 */
using UnityEngine;
using System;

[Serializable]
public class FissaRotazione : MonoBehaviour {

	public float fixedRotation;
	

	void Awake () {
		fixedRotation = transform.localEulerAngles.y;
	}

	void LateUpdate () {
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, fixedRotation, transform.eulerAngles.z);
		transform.eulerAngles = new Vector3(transform.parent.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.parent.eulerAngles.z);
	}
}
