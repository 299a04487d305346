/*
 * Boots the host and feeds it typed command lines, sending console output to a writer that tests
 * search for printed lines. The console and the game objects are shared by the whole process, so
 * tests run one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through example's host and types commands, as a user does.</summary>
static class Game {
	/// <summary>
	/// Output is redirected before booting, so lines printed during boot are kept too.
	/// </summary>
	public static StringWriter Play(params string[] lines) {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Host.Boot();
		Do(lines);
		return output;
	}

	public static void Do(params string[] lines) {
		foreach(string line in lines) Host.Do(line);
	}

	public static GameObject Get(string name) {
		return GameObject.all.Find(g => g.name == name);
	}

	public static T Get<T>(string name) where T : Component {
		return Get(name).GetComponent<T>();
	}
}
