/*
 * Makes a scene object act as a menu button. On Android it raycasts the first touch, remembers the
 * collider name when the touch begins, and acts on release only if the ray hits that same name
 * again. On other platforms the mouse callbacks do the same job, using sopra. Its actions are
 * quitting, moving the main camera with iTween, and loading livello after one second, with
 * disattivato blocking further presses meanwhile. When pulsanteGrafico is set, it swaps between
 * the two materials to show the press.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[Serializable]
public class PulsanteNONGui : MonoBehaviour
{
	public bool android;
	public bool quit;
	public bool pulsanteGrafico;
	/// <summary>
	/// When pulsanteGrafico is set, Start replaces this with the renderer's own material, so later
	/// equality checks compare against that same instance.
	/// </summary>
	public Material material;
	public Material materialHover;
	public bool sopra;
	public int pulsante;
	public string livello;
	public bool disattivato;
	public bool cameraMovente;
	public Vector3 cameraMoventeGap;
	public float cameraMoventeTempo;
	/// <summary>
	/// Collider name recorded when a touch begins on this button, and cleared when a touch ends.
	/// </summary>
	string nome;

	public virtual void Start ()
	{
		if(Application.platform == RuntimePlatform.Android)
			android = true;
		
		if(pulsanteGrafico)
			material = gameObject.renderer.material;
	}

	public virtual void Update ()
	{
		if(android && Input.touchCount > 0)
		{
			var ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			var hit = new RaycastHit();
			
			if(Physics.Raycast(ray, out hit))
			{
				// A press counts only if the hit collider's name equals this object's name, so
				// other objects with the same name also match.
				if(Input.GetTouch(0).phase == TouchPhase.Began && hit.collider.name == gameObject.name)
				{
					nome = hit.collider.name;
					
					if(pulsanteGrafico && gameObject.renderer.material == material)
						gameObject.renderer.material = materialHover;
				}
				
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					if(disattivato) return;
					
					if(hit.collider.name == nome)
					{
						if(quit)
						{
							Application.Quit();
						}						
						if(!String.IsNullOrEmpty(livello))
							StartCoroutine(CambiaLivello());
						
						if(cameraMovente)
							iTween.MoveTo (Camera.main.gameObject, cameraMoventeGap, cameraMoventeTempo);
						
						if(pulsanteGrafico && gameObject.renderer.material != material)
							gameObject.renderer.material = material;
					}
					else
					{
						if(pulsanteGrafico && gameObject.renderer.material != material)
							gameObject.renderer.material = material;				
					}				
					nome = null;
				}			
			}
			else
			{
				// When a touch ends over nothing, the press is cancelled and the normal look is
				// restored.
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					if(pulsanteGrafico && gameObject.renderer.material != material)
						gameObject.renderer.material = material;
					nome = null;
				}
			}
		}	
	}

	public virtual IEnumerator  CambiaLivello ()
	{
		// Set before the wait so that touches during the one-second delay do nothing.
		disattivato = true;
		yield return new WaitForSeconds(1);
		Application.LoadLevel(livello);
	}

	public virtual void OnMouseDown ()
	{
		if(disattivato) return;
		
		if(!android)
		{
			if(pulsanteGrafico && gameObject.renderer.material == material)
				gameObject.renderer.material = materialHover;
		}
	}

	public virtual IEnumerator OnMouseUp ()
	{
		if(disattivato) yield break;
		
		if(!android)
		{
			if(pulsanteGrafico && gameObject.renderer.material != material)
				gameObject.renderer.material = material;
			
			// sopra is kept by OnMouseOver and OnMouseExit, so a release counts only while the
			// cursor is still over the button.
			if(sopra)
			{
				if(quit)
				{
					Application.Quit();
				}
				
				if(cameraMovente)
					iTween.MoveTo (Camera.main.gameObject, cameraMoventeGap, cameraMoventeTempo);
				
				if(!String.IsNullOrEmpty(livello))
				{
					// OnMouseUp is a coroutine, which lets the same one-second delay as
					// CambiaLivello happen here.
					disattivato = true;
					yield return new WaitForSeconds(1);
					Application.LoadLevel(livello);						
				}					
			}		
		}
	}

	public virtual void OnMouseOver ()
	{
		if(!android)
			sopra = true;
	}

	public virtual void OnMouseExit ()
	{
		if(!android)
			sopra = false;
	}
}
