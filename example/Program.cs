// The start: boots the game through the engine stand-in and walks a player's path, printing what would
// be on screen as it goes.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static string Scritta(string nome) => GameObject.Find(nome)?.GetComponent<Text>()?.text;

	static void Stampa(params string[] nomi)
	{
		foreach (var n in nomi) Console.WriteLine($"   {n}: {Scritta(n)}");
	}

	static void Vai(string livello)
	{
		Application.LoadLevel(livello);
		Engine.Secondi(0.1f);
	}

	public static void Main()
	{
		Engine.Reimposta();
		Livelli.Registra();
		Engine.livelloCaricato = nome => Console.WriteLine($"== level {nome}");
		Engine.Avvia();
		Engine.Secondi(1.5f);
		var controller = GameObject.FindGameObjectWithTag("Controller").GetComponent<Controller>();

		Vai("MenuPlay");
		Stampa("ScrittaBulloni", "RankNum", "EXPnecessaria", "Titolo");

		Vai("MenuFreePlay");
		var freePlay = GameObject.Find("FreePlay").GetComponent<FreePlayController>();
		Stampa("CPUskill", "ScrittaVite");
		freePlay.cpuToggle.isOn = true;
		freePlay.CambiaGiocatore();
		freePlay.CambiaSkillCPU(1);
		freePlay.CambiaMondo(1);
		freePlay.AddVite(1);
		Engine.Secondi(0.5f);
		Console.WriteLine($"   CPU: {controller.freePlayCPU}, world: {controller.mondoFreePlay}");
		Stampa("CPUskill", "ScrittaVite");

		Console.WriteLine($"now in {Application.loadedLevelName}; errors: {Engine.errori.Count}");
	}
}
