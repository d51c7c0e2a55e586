using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game from the splash screen and plays it from typed commands, one a line on
/// standard input, until the input ends or the game quits. The settings file is unity.prefs in
/// the current folder, or the path given as the first argument.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		GameHost.Boot(args.Length > 0 ? args[0] : Path.GetFullPath("unity.prefs"));
		for (string line; !Application.QuitRequested && (line = Console.ReadLine()) != null;)
			Console.Write(GameHost.Execute(line));
	}
}
