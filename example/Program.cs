using System;
using UnityEngine;

/// <summary>
/// The start: loads scene 0, then reads one command a line from standard input until it ends.
/// </summary>
public static class Program {
	public static void Main()
	{
		Scene.Start();
		string _line;
		while ((_line = Console.ReadLine()) != null) {
			try {
				Commands.Run(_line);
			}
			catch (Exception e) {
				Console.WriteLine("error: " + e);
			}
		}
		EngineDriver.Quit();
	}
}
