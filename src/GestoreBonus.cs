/*
 * Shows the current bonus quest on start. It reads questBonus from the tagged Controller and sets
 * the objective text, in Italian when lingua is "Italian" and in English otherwise, along with the
 * experience reward. Codes 0 to 17 each map to one objective; any other value leaves both texts as
 * they were.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class GestoreBonus : MonoBehaviour {

	public Controller controller;

	public Text scritta;
	public Text scrittaExp;

	void Start ()
	{
		// Needs an object tagged Controller carrying a Controller component, otherwise the next
		// line fails.
		controller = (Controller)GameObject.FindGameObjectWithTag("Controller").GetComponent(typeof(Controller));
		int questBonus = controller.questBonus;

		
		
		// Codes 0 to 4 and 7 forbid an action or item: shooting +30, dodging +20, kicking +10,
		// special weapons +10, jumping +20, hat +15; each branch's trailing comment repeats its
		// reward.
		if(questBonus==0)//30
		{
			// Only the exact string "Italian" selects Italian; any other lingua value, including
			// null, falls through to English.
			if(controller.lingua=="Italian")
				scritta.text = "Vinci senza sparare";
			else
				scritta.text = "Win without shooting";
			scrittaExp.text = "+30";
		}
		else if(questBonus==1)//20
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci senza schivare";
			else
				scritta.text = "Win without dodging";
			scrittaExp.text = "+20";
		}
		else if(questBonus==2)//10
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci senza calciare";
			else
				scritta.text = "Win without kicking";
			scrittaExp.text = "+10";
		}
		else if(questBonus==3)//10
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci senza armi speciali";
			else
				scritta.text = "Win without special weapons";
			scrittaExp.text = "+10";
		}
		else if(questBonus==4)//20
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci senza saltare";
			else
				scritta.text = "Win without jumping";
			scrittaExp.text = "+20";
		}
		else if(questBonus==5)//20
		{
			// Codes 5, 6, 8 and 9 are time limits, and shorter limits pay more: 30 s gives +30, 60
			// s +20, 90 s +15, 120 s +10.
			if(controller.lingua=="Italian")
				scritta.text = "Vinci entro 60 secondi";
			else
				scritta.text = "Win within 60 seconds";
			scrittaExp.text = "+20";
		}
		else if(questBonus==6)//10
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci entro 120 secondi";
			else
				scritta.text = "Win within 120 seconds";
			scrittaExp.text = "+10";
		}
		else if(questBonus==7)//15
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci senza cappello";
			else
				scritta.text = "Win without hat";
			scrittaExp.text = "+15";
		}
		else if(questBonus==8)//30
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci entro 30 secondi";
			else
				scritta.text = "Win within 30 seconds";
			scrittaExp.text = "+30";
		}
		else if(questBonus==9)//15
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci entro 90 secondi";
			else
				scritta.text = "Win within 90 seconds";
			scrittaExp.text = "+15";
		}
		else if(questBonus==10)//10
		{
			// Codes 10 to 17 each require one named character and all give +10; the English name
			// differs from the Italian except for Baffalo and ChibiBot.
			if(controller.lingua=="Italian")
				scritta.text = "Vinci usando Tipotondo";
			else
				scritta.text = "Win using Roundude";
			scrittaExp.text = "+10";
		}
		else if(questBonus==11)//10
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci usando Beccaccio";
			else
				scritta.text = "Win using BigBeak";
			scrittaExp.text = "+10";
		}
		else if(questBonus==12)//10
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci usando Baffalo";
			else
				scritta.text = "Win using Baffalo";
			scrittaExp.text = "+10";
		}
		else if(questBonus==13)//10
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci usando Fantom";
			else
				scritta.text = "Win using Phantom";
			scrittaExp.text = "+10";
		}
		else if(questBonus==14)//10
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci usando ChibiBot";
			else
				scritta.text = "Win using ChibiBot";
			scrittaExp.text = "+10";
		}
		else if(questBonus==15)//10
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci usando OcchioRotto";
			else
				scritta.text = "Win using PatchEye";
			scrittaExp.text = "+10";
		}
		else if(questBonus==16)//10
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci usando Lardoso";
			else
				scritta.text = "Win using Fatty";
			scrittaExp.text = "+10";
		}
		else if(questBonus==17)//10
		{
			if(controller.lingua=="Italian")
				scritta.text = "Vinci usando Vecchio Saggio";
			else
				scritta.text = "Win using Wiseman";
			scrittaExp.text = "+10";
		}

	}

}
