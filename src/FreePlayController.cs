/*
 * Backs a free-play setup menu. At start it reads the tagged Controller, picks a CPU opponent by
 * default and sets two lives. Afterwards it writes the player's choices of opponent, CPU skill,
 * world and lives straight into that Controller. Toggling the opponent also animates the
 * difficulty selector open or closed.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

[Serializable]
public class FreePlayController : MonoBehaviour {

	public Controller controller;

	public bool cpu;
	public UnityEngine.UI.Toggle cpuToggle;
	public GameObject selettoreDifficolta;

	public MondoSelect mondoSelect;

	public Text scrittaVite;

	void Start ()
	{
		controller = (Controller)GameObject.FindGameObjectWithTag("Controller").GetComponent(typeof(Controller));
		cpu=true;
		controller.freePlayCPU=true;

		controller.viteFreePlay=2;

		scrittaVite.text="x"+controller.viteFreePlay;
	}

	public void CambiaGiocatore()
	{
		cpu = cpuToggle.isOn;
		controller.freePlayCPU = cpu; 

		StartCoroutine(ChiudiSelettore());

	}

	public IEnumerator ChiudiSelettore()
	{
		if(selettoreDifficolta.activeSelf)
		{
			cpuToggle.interactable = false;
			
			iTween.ScaleTo(selettoreDifficolta, new Vector3(1f,0f,1f), 0.25f);
			
			yield return new WaitForSeconds(0.1f);
			
			selettoreDifficolta.SetActive(false);
			
			cpuToggle.interactable = true;
		}
		else
		{
			cpuToggle.interactable = false;		
			
			iTween.ScaleTo(selettoreDifficolta, new Vector3(1f,1f,1f), 0.25f);
			
			yield return new WaitForSeconds(0.1f);
			
			selettoreDifficolta.SetActive(true);
			
			cpuToggle.interactable = true;
		}
	}


	public void CambiaSkillCPU(int num)
	{
		controller.CambiaSkillCPU(num);
	}



	/// <summary>
	/// Steps wrap around: forward from the last world (numMondi-1) goes to 0, and back from 0 goes
	/// to the last; with numMondi 4, world 3 plus 1 becomes 0.
	/// </summary>
	public void CambiaMondo(int mondoPiu)
	{
		if(mondoPiu>0)
			if(controller.mondoFreePlay>=controller.numMondi-1)
				controller.mondoFreePlay = 0;
			else
				controller.mondoFreePlay += mondoPiu;
				
		if(mondoPiu<0)
			if(controller.mondoFreePlay==0)
				controller.mondoFreePlay = controller.numMondi-1;
			else
				controller.mondoFreePlay += mondoPiu;
	}

	public void AddVite(int vite)
	{
		controller.viteFreePlay += vite;
		// Lives stay within 0 to 10, so adding 3 to 9 gives 10.
		controller.viteFreePlay = Mathf.Clamp(controller.viteFreePlay, 0, 10);
		scrittaVite.text="x"+controller.viteFreePlay;
	}

}
