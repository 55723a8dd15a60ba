/*
 * Syncs two settings toggles with the tagged Controller: the camera toggle is shown inverted from
 * cameraGiocatore and written back inverted, while the music toggle maps directly to noMusica.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class GestoreSetting : MonoBehaviour {

	public Controller controller;

	public UnityEngine.UI.Toggle toggleMusica;
	public UnityEngine.UI.Toggle toggleCamera;

	void Start ()
	{
		controller = (Controller)GameObject.FindGameObjectWithTag("Controller").GetComponent(typeof(Controller));
		toggleCamera.isOn = !controller.cameraGiocatore; 
		toggleMusica.isOn = controller.noMusica; 
	}

	public void CambiaMusica()
	{
		controller.cameraGiocatore = !toggleCamera.isOn;
	}

	public void CambiaMusica2()
	{
		controller.noMusica = toggleMusica.isOn;
	}


}
