/*
 * Drives a hovering, steerable player body. Update reads the input axes for player 1 or 2 and
 * turns them into a heading and a thrust strength of 0 to 1. It then turns the direction object
 * and the visible mesh toward that heading. FixedUpdate pushes the rigidbody along the mesh's
 * forward and slows or caps its horizontal velocity. Boost runs once the recharge timer has
 * filled: it adds an impulse and, for one second, doubles velMax and stops turning. A downward
 * raycast tilts bigMesh to the ground normal or levels it in the air, and Hover bobs the mesh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[Serializable]
public class Player : MonoBehaviour
{
	public int numPlayer;
	public float boost;
	public bool boostPremuto;
	public bool canBoost;
	/// <summary>
	/// Seconds that timerBoost must reach before canBoost becomes true again.
	/// </summary>
	public float ricaricaBoost;
	public float velocita;
	public float velMax;
	public float orizzontale;
	public float verticale;
	/// <summary>
	/// Multiplier applied to the x or z velocity on each physics step while that axis's input is
	/// near zero; 0.9 removes 10% per step.
	/// </summary>
	public float frizione;
	public Vector3 velAttuale;
	public Vector3 direzione;
	public float gravita;
	public float potenza;
	public GameObject direzioneObj;
	public GameObject mesh;
	public GameObject bigMesh;
	/// <summary>
	/// The current turning rate. Start copies the inspector value into dampingTerra, and Update
	/// then switches this field between 0 during a boost, dampingAria in the air and dampingTerra
	/// on the ground.
	/// </summary>
	public float dampingDirezione;
	public float dampingTerra;
	public float dampingAria;
	public float tempoInAria;
	/// <summary>
	/// Half the collider's height; the ground rays reach 0.1 or 0.3 beyond it.
	/// </summary>
	private float distToGround;
	private float timerBoost;
	private bool boostAttivo;

	public virtual void Start ()
	{
		distToGround = collider.bounds.extents.y;
		dampingTerra = dampingDirezione;
	}

	public virtual void FixedUpdate ()
	{
		// The force scales with potenza, so with no stick input there is no thrust.
		rigidbody.AddForce(mesh.transform.forward * velocita * potenza);
		
		if(Mathf.Abs(orizzontale) < 0.1f)
		{
			var forzax = rigidbody.velocity.x * frizione;
			var newvelx = rigidbody.velocity;
			newvelx.x = forzax;
			rigidbody.velocity = newvelx;
		}
		
		if(Mathf.Abs(verticale) < 0.1f)
		{
			var forzaz = rigidbody.velocity.z * frizione;
			var newvelz = rigidbody.velocity;
			newvelz.z = forzaz;
			rigidbody.velocity = newvelz;
		}
		
		// velAttuale is sampled in Update, so these caps act on the velocity from the last
		// rendered frame.
		if(Mathf.Abs(velAttuale.x) > velMax)
		{
			var forzax = rigidbody.velocity.x * 0.9f;
			var newvelx = rigidbody.velocity;
			newvelx.x = forzax;
			rigidbody.velocity = newvelx;
		}
		
		if(Mathf.Abs(velAttuale.z) > velMax)
		{
			var forzaz = rigidbody.velocity.z * 0.9f;
			var newvelz = rigidbody.velocity;
			newvelz.z = forzaz;
			rigidbody.velocity = newvelz;
		}
	}

	public virtual void Update ()
	{
		if(numPlayer == 1)
		{
			orizzontale = Input.GetAxis("Horizontal");
			verticale = Input.GetAxis("Vertical");
			boostPremuto = Input.GetButtonDown("Fire1");
		}
		
		// Player 2 never sets boostPremuto here, so only player 1 can start a boost from input.
		if(numPlayer == 2)
		{
			orizzontale = Input.GetAxis("HorizontalPlayer2");
			verticale = Input.GetAxis("VerticalPlayer2");
		}
		
		// Once the timer is full, canBoost stays true until Boost resets both values.
		if(timerBoost < ricaricaBoost)
			timerBoost += Time.deltaTime;
		else
			canBoost = true;
		
		if(boostPremuto && canBoost)
			StartCoroutine(Boost());
		
		direzione = new Vector3(orizzontale, 0, verticale);
		// The stick magnitude is clamped so diagonals are not faster: an input of (1,1) gives
		// 1.414, which is cut to 1.
		potenza = Mathf.Sqrt(orizzontale * orizzontale + verticale * verticale);
		if(potenza > 1)
			potenza = 1;
		
		velAttuale.x = rigidbody.velocity.x;
		velAttuale.y = rigidbody.velocity.y;
		velAttuale.z = rigidbody.velocity.z;
		
		if(boostAttivo)
			dampingDirezione = 0;
		else if(!IsGrounded())
			dampingDirezione = dampingAria;
		else
			dampingDirezione = dampingTerra;
		
		var hit = new RaycastHit();
		
		// When combined horizontal speed exceeds velMax, both x and z are halved in one step; with
		// velMax 10, a velocity of (8,0,8) has speed 11.3 and becomes (4,0,4).
		if(Mathf.Sqrt(velAttuale.x * velAttuale.x + velAttuale.z * velAttuale.z) > velMax)
		{
			var forzaz = rigidbody.velocity.z * 0.5f;
			var newvelz = rigidbody.velocity;
			newvelz.z = forzaz;
			rigidbody.velocity = newvelz;
			
			var forzax = rigidbody.velocity.x * 0.5f;
			var newvelx = rigidbody.velocity;
			newvelx.x = forzax;
			rigidbody.velocity = newvelx;
		}
		
		// The direction is skipped when it is zero, because LookRotation needs a non-zero
		// direction; the direction object turns at 1.5 times the damping and the mesh yaw follows
		// it at 0.5 times.
		if(direzione != Vector3.zero)
			direzioneObj.transform.rotation = Quaternion.Slerp(direzioneObj.transform.rotation, Quaternion.LookRotation(direzione), Time.deltaTime*dampingDirezione * 1.5f);
		
		var angoloY = Mathf.LerpAngle(mesh.transform.localEulerAngles.y, direzioneObj.transform.localEulerAngles.y, Time.deltaTime * dampingDirezione* 0.5f);	
		var angoliMesh = mesh.transform.localEulerAngles;
		angoliMesh.y = angoloY;
		mesh.transform.localEulerAngles = angoliMesh;
		
		// This ray reaches 0.3 beyond distToGround, while IsGrounded reaches 0.1. Between those
		// heights, bigMesh tilts to the surface but steering uses dampingAria. Surfaces tagged
		// Fisico are not followed.
		if(Physics.Raycast(transform.position, -Vector3.up, out hit, distToGround + 0.3f))
		{
			if(hit.transform.tag != "Fisico")
			{
				Quaternion normRot = Quaternion.FromToRotation(Vector3.up, hit.normal);
				bigMesh.transform.rotation = Quaternion.Slerp(bigMesh.transform.rotation, normRot, Time.deltaTime * 5);
			}
		}
		else if(!IsGrounded())
		{
			// Dividing deltaTime by timeScale counts air time in real seconds even when time is
			// slowed.
			tempoInAria += Time.deltaTime / Time.timeScale;
			
			if(bigMesh.transform.eulerAngles.x != 0)
			{
				var angoloX = Mathf.LerpAngle(bigMesh.transform.eulerAngles.x, 0, Time.deltaTime * 2);
				var angoli = bigMesh.transform.eulerAngles;
				angoli.x = angoloX;
				bigMesh.transform.eulerAngles = angoli;
			}
			
			if(bigMesh.transform.eulerAngles.z != 0)
			{
				var angoloZ = Mathf.LerpAngle(bigMesh.transform.eulerAngles.z, 0, Time.deltaTime * 2);
				var angoli = bigMesh.transform.eulerAngles;
				angoli.z = angoloZ;
				bigMesh.transform.eulerAngles = angoli;
			}
		}
		
		Hover();
	}

	public virtual IEnumerator  Boost ()
	{
		timerBoost = 0;
		canBoost = false;
		rigidbody.AddForce(direzioneObj.transform.forward * boost);
		// The doubling is undone after the one-second wait. During that second Update keeps
		// steering at 0, because boostAttivo is true.
		velMax *= 2;
		dampingDirezione = 0;
		boostAttivo = true;
		yield return new WaitForSeconds(1);
		boostAttivo = false;
		dampingDirezione = dampingTerra;
		velMax /= 2;
	}

	public virtual bool IsGrounded ()
	{
		return Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.1f);
	}

	public virtual void Hover ()
	{
		float hoverAmp = 0.2f;
		float hoverVel = 0.5f;
		
		// The mesh moves by the change in 0.2*sin(pi*t) since the last frame, so over time it bobs
		// up and down along this object's up with a period of two seconds.
		mesh.transform.position += (hoverAmp*(Mathf.Sin(Mathf.PI*2*hoverVel*Time.time)-Mathf.Sin(Mathf.PI*2*hoverVel*(Time.time-Time.deltaTime))))*this.transform.up;
	}
}
