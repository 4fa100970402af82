// The example: the host's part that Unity plays, not Unity. It starts the game at the title and
// reads one command a line from standard input (keys joined by '+' and a frame count, e.g.
// "Right+A 10"), runs that many frames and prints one status line. It stops at the end of input
// or when the game quits, and quits as Unity would (saving PlayerPrefs).
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		Console.WriteLine(Host.Status());
		string line;
		while (!Engine.IsQuit && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			try {
				Host.Run(line);
			}
			catch (ArgumentException e) {
				Console.WriteLine(e.Message);
				continue;
			}
			Console.WriteLine(Host.Status());
		}
		// The player closes the game.
		Application.Quit();
	}
}
