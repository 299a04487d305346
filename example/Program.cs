using System;
using UnityEngine;

/// <summary>
/// The start: does the host's part that the engine and scenes would, then reads commands from
/// standard input, one a line.
/// </summary>
public static class Program {
	public static void Main() {
		Host.Boot();
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			Host.Do(line);
		}
	}
}
