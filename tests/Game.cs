using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's game scene on a fresh engine and saved data, and reads its screen.</summary>
public static class Game
{
	public static readonly List<string> log = new List<string>();

	public static void start(string savedData = "")
	{
		PlayerPrefs.path = Path.GetTempFileName();
		File.WriteAllText(PlayerPrefs.path, savedData);
		log.Clear();
		Host.log = log.Add;
		GameScene.build();
	}

	/// <summary>The game scene's main menu, then its play button pressed and the run under way.</summary>
	public static void play(string savedData = "")
	{
		start(savedData);
		run("frames 300", "click MainMenuGUI onPlay", "frames 150");
	}

	/// <summary>A fresh, empty engine for a scene a test builds itself; the log is kept in log.</summary>
	public static void fresh()
	{
		Host.reset();
		log.Clear();
		Host.log = log.Add;
	}

	public static void run(params string[] commands)
	{
		foreach (string command in commands) Commands.run(command);
	}

	public static UILabel label(string name)
	{
		return Host.all<UILabel>().Find(l => l.name == name);
	}

	public static bool visible(string name)
	{
		UILabel l = label(name);
		return l != null && l.alpha > 0;
	}

	public static string saved(string key)
	{
		foreach (string line in File.ReadAllLines(PlayerPrefs.path))
			if (line.StartsWith(key + "=")) return line.Substring(key.Length + 1);
		return null;
	}

	public static CharController runner { get { return GameController.Instance.charController; } }
	public static PlayerController player { get { return GameController.Instance.playerController; } }
}
