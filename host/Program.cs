using System;
using UnityEngine;

/// <summary>
/// Starts the game in scene 0 and plays the commands read from standard input, one a line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		int seed = Environment.TickCount;
		int at = Array.IndexOf(args, "--seed");
		if (at >= 0 && at + 1 < args.Length)
			seed = int.Parse(args[at + 1]);
		Start(seed);
		string line;
		while ((line = Console.ReadLine()) != null)
			Commands.Run(line);
	}

	/// <summary>
	/// A fresh start: nothing left from an earlier run but the saved preferences.
	/// </summary>
	public static void Start(int seed)
	{
		Engine.Reset();
		UnityEngine.Random.InitState(seed);
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadScene(0);
	}
}
