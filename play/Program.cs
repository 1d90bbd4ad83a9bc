// The runner: plays the engine's part for the game's scripts. It registers the scenes, then reads
// one command a line from standard input (see README) until `quit` or the end of the input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Reset();
		Scenes.RegisterAll();
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			Runner.Do(line);
		}
		PlayerPrefs.Save();
	}
}
