// The start: boots the game through the engine stand-in and walks a player's path, printing what would
// be on screen as it goes.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Engine.Reimposta();
		Livelli.Registra();
		Engine.livelloCaricato = nome => Console.WriteLine($"== level {nome}");
		Engine.Avvia();
		Engine.Secondi(1.5f);
		Console.WriteLine($"now in {Application.loadedLevelName}; errors: {Engine.errori.Count}");
	}
}
