/*
 * Runs the shop's purchase pop-ups, which all share the layout backdrop. Opening the hat or body
 * menu checks the Controller's bulloni against a price of 500 or 1000, and falls back to the
 * not-enough-money menu if the balance is short. Buying marks the selected hat or character as
 * owned, refreshes the PUPAZZO object's look and deducts the price. Escape closes whichever
 * pop-ups are open.
 */
using UnityEngine;
using System;

[Serializable]
public class GestoreShop : MonoBehaviour {


	public Controller controller;

	public GameObject layout;
	public GameObject menuCompraCappelli;
	public GameObject menuCompraCorpi;
	public GameObject menuPochiSoldi;
	

	// Use this for initialization
	void Start ()
	{
		if(GameObject.FindGameObjectWithTag("Controller"))
			controller = (Controller)GameObject.FindGameObjectWithTag("Controller").GetComponent(typeof(Controller));
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (menuPochiSoldi.activeSelf)
				ChiudiMenuPochiSoldi();
			
			if (menuCompraCappelli.activeSelf)
				ChiudiMenuCappelli();
			
			if (menuCompraCorpi.activeSelf)
				ChiudiMenuCorpi();
		}

	}

	public void ApriMenuPochiSoldi()
	{
		layout.SetActive(true);
		menuPochiSoldi.SetActive(true);
	}

	public void ChiudiMenuPochiSoldi()
	{
		layout.SetActive(false);
		menuPochiSoldi.SetActive(false);
	}
	
	public void ApriMenuCappelli()
	{
		if(controller.bulloni>=500)
		{
			layout.SetActive(true);
			menuCompraCappelli.SetActive(true);
		}
		else
			ApriMenuPochiSoldi();
		
	}
	
	public void ChiudiMenuCappelli()
	{
		layout.SetActive(false);
		menuCompraCappelli.SetActive(false);
	}
	
	public void ApriMenuCorpi()
	{
		if(controller.bulloni>=1000)
		{
			layout.SetActive(true);
			menuCompraCorpi.SetActive(true);
		}
		else
			ApriMenuPochiSoldi();
	}

	public void ChiudiMenuCorpi()
	{
		layout.SetActive(false);
		menuCompraCorpi.SetActive(false);
	}
	
	public void CompraCappello()
	{
		// The purchase uses whichever hat index is currently selected and does not recheck the
		// balance, so it depends on ApriMenuCappelli having gated entry.
		controller.cappelliOwned[controller.cappello] = true;
		GameObject.Find("PUPAZZO").SendMessage("CambiaAspetto");
		controller.bulloni -= 500;
		layout.SetActive(false);
		menuCompraCappelli.SetActive(false);
	}
	
	public void CompraCorpo()
	{
		controller.personaggiOwned[controller.personaggio] = true;
		GameObject.Find("PUPAZZO").SendMessage("CambiaAspetto");
		controller.bulloni -= 1000;
		layout.SetActive(false);
		menuCompraCorpi.SetActive(false);
	}
}
