// Stand-in for the Unity player: starts the game and plays it by the commands typed on standard
// input, one a line (see README.md).
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = null;
		for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--prefs") prefs = args[i + 1];
		Player player = new Player(Console.WriteLine, prefs);
		UnityEngine.Random.seed = Environment.TickCount;
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			try { player.Command(line); }
			catch (FormatException e) { Console.WriteLine("? " + e.Message); }
		}
		PlayerPrefs.Save();
		if (Engine.quit) Console.WriteLine("quit");
		return 0;
	}
}
