// The start: boots the game through the engine stand-in and walks a player's path, printing what would
// be on screen as it goes.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Null when no object has that name or it has no Text, as each step is null-conditional.
	/// </summary>
	static string Scritta(string nome) => GameObject.Find(nome)?.GetComponent<Text>()?.text;

	static void Stampa(params string[] nomi)
	{
		// Newlines are stripped so each value stays on one line; a missing label prints empty
		// after the colon.
		foreach (var n in nomi) Console.WriteLine($"   {n}: {Scritta(n)?.Replace("\n", "")}");
	}

	static void Vai(string livello)
	{
		// This only requests the load, which Engine.Frame performs at the end of a frame; the five
		// 0.02 s frames that follow build the level and let its scripts run Start before anything
		// is read.
		Application.LoadLevel(livello);
		Engine.Secondi(0.1f);
	}

	// Player 1 walks toward the CPU holding fire, and steps back toward the centre near the edge.
	static void Partita()
	{
		var p1 = GameObject.Find("Giocatore1").GetComponent<Giocatore>();
		var p2 = GameObject.Find("Giocatore2").GetComponent<Giocatore>();
		var livello = p1.controllerLivello;
		string conta = null;
		// With passo at 0.02 the match lasts at most 9000 frames, stopping early once the win or
		// loss menu shows.
		for (float t = 0; t < 180 && !livello.menuVittoria.activeSelf && !livello.menuSconfitta.activeSelf; t += Engine.passo)
		{
			var attiva = Array.Find(livello.conta, c => c.activeSelf);
			if (attiva != null && attiva.name != conta) Console.WriteLine($"   {conta = attiva.name}");
			// Beyond 6 units from the origin the goal is back toward it: at (7, 0, 0) meta is (−7,
			// 0, 0), so A is held and, its length 7 being under 8, fire too.
			var meta = p1.transform.position.magnitude > 6 ? -p1.transform.position : p2.transform.position - p1.transform.position;
			Input.ImpostaTasto(KeyCode.D, meta.x > 0.5f);
			Input.ImpostaTasto(KeyCode.A, meta.x < -0.5f);
			Input.ImpostaTasto(KeyCode.W, meta.z > 0.5f);
			Input.ImpostaTasto(KeyCode.S, meta.z < -0.5f);
			Input.ImpostaTasto(KeyCode.Mouse0, meta.magnitude < 8);
			// Lives are read before the frame and compared after, so a line prints only when
			// either count changed.
			int vite1 = p1.vite, vite2 = p2.vite;
			Engine.Frame();
			if (p1.vite != vite1 || p2.vite != vite2) Console.WriteLine($"   lives: {p1.scrittaVite.text} - {p2.scrittaVite.text}");
		}
		// Keys stay down until released, so the menus that follow would otherwise see them held.
		foreach (var k in new[] { KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S, KeyCode.Mouse0 }) Input.ImpostaTasto(k, false);
	}

	public static void Main()
	{
		Engine.Reimposta();
		Livelli.Registra();
		// Set after Reimposta, which clears this callback.
		Engine.livelloCaricato = nome => Console.WriteLine($"== level {nome}");
		Engine.Avvia();
		Engine.Secondi(1.5f);
		var controller = GameObject.FindGameObjectWithTag("Controller").GetComponent<Controller>();
		// Free play opens after the tutorial and the training (BloccaPulsanti on MenuHome's button).
		Console.WriteLine("   (a returning player: tutorial and training done)");
		controller.round = 0;

		Vai("MenuPlay");
		Stampa("ScrittaBulloni", "RankNum", "EXPnecessaria", "Titolo");

		Vai("MenuFreePlay");
		var freePlay = GameObject.Find("FreePlay").GetComponent<FreePlayController>();
		Stampa("CPUskill", "ScrittaVite");
		freePlay.cpuToggle.isOn = true;
		freePlay.CambiaGiocatore();
		freePlay.CambiaSkillCPU(-4);
		freePlay.CambiaMondo(1);
		freePlay.AddVite(-1);
		Engine.Secondi(0.5f);
		Console.WriteLine($"   CPU: {controller.freePlayCPU}, world: {controller.mondoFreePlay}");
		Stampa("CPUskill", "ScrittaVite");

		Vai("Prova");
		Partita();
		Stampa("ScrittaVinto", "ScrittaExp", "ScrittaBulloniPremio");
		GameObject.Find("111_ControllerLivello").GetComponent<ControllerLivello>().PulsanteCambiaLivello("MenuPlay");
		Engine.Secondi(3);
		Stampa("ScrittaBulloni", "RankNum", "EXPnecessaria");
		Console.WriteLine($"now in {Application.loadedLevelName}; errors: {Engine.errori.Count}");
	}
}
