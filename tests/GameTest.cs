using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh on MainMenu, with nothing saved, and drives the start's command runner.
public abstract class GameTest
{
	protected GameTest()
	{
		Scene.score = Scene.round = 0;
		PlayerPrefs.SetInt("HighScore", 0);
		Program.Boot();
	}

	// Runs the commands and returns what they printed.
	protected static string Play(string commands)
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		foreach (string line in commands.Split('\n')) Program.Run(line);
		return output.ToString().Replace("\r", "");
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static string Text(string label) { return Find(label).guiText.text; }
}
