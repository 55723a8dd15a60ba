using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game as the start does, on a fresh engine and a prefs file of its own.</summary>
public static class Gioco
{
	public static string NuovoFilePrefs() => Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	public static Controller Avvia(string prefs = null, Action prima = null)
	{
		Engine.Reimposta();
		PlayerPrefs.percorso = prefs ?? NuovoFilePrefs();
		UnityEngine.Random.seed = 7;
		Livelli.Registra();
		prima?.Invoke();
		Engine.Avvia();
		Engine.Frame();
		return Controller();
	}

	/// <summary>Boots, waits for MenuHome as a player does, then goes to the level.</summary>
	public static Controller Menu(string livello, string prefs = null, Action prima = null)
	{
		var c = Avvia(prefs, prima);
		Engine.Secondi(1.1f);
		if (livello != "MenuHome") Vai(livello);
		return c;
	}

	public static Controller Controller() => GameObject.FindGameObjectWithTag("Controller").GetComponent<Controller>();

	public static T Trova<T>(string nome) where T : Component => GameObject.Find(nome).GetComponent<T>();

	/// <summary>Loads a level as a button would and runs the frame that loads it and the one that starts it.</summary>
	public static void Vai(string livello)
	{
		Application.LoadLevel(livello);
		Engine.Frame();
		Engine.Frame();
	}

	public static void Premi(KeyCode tasto)
	{
		Input.ImpostaTasto(tasto, true);
		Engine.Frame();
		Input.ImpostaTasto(tasto, false);
		Engine.Frame();
	}
}
