using System;
using UnityEngine;

/// <summary>
/// The start: loads the first scene, runs the player for some seconds of game time, quits, and prints what the
/// game and the stand-ins reported.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Add();
		Application.LoadLevel(Scenes.Splash);
		Player.Frame();
		Player.Run(5);
		Application.Quit();
		foreach (string line in Player.Log) Console.WriteLine(line);
	}
}
