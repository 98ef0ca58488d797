// The start: registers the game's scenes, loads the one asked for (MainMenu by default) and reads
// one command a line from standard input; see README.md for the commands.
using System;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Register ();
		Host.LoadScene (args.Length > 0 ? args [0] : "MainMenu");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Commands.Run (line);
	}
}
