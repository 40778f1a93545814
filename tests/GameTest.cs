using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine, empty PlayerPrefs and the Player's scenes.</summary>
public abstract class GameTest
{
	static GameTest() { Scenes.Register(); }

	protected GameTest()
	{
		UnityHost.Reset();
		GameGUI.gameOver = GameGUI.gameWin = false;
		GameControl.PlayerCar = "FerrariEnzo";
	}

	/// <summary>Runs Player commands, one a line.</summary>
	protected static void Play(params string[] commands)
	{
		foreach (string command in commands) Program.Command(command);
	}

	protected static bool Drawn(string part) { return UnityHost.ScreenLines.Any(line => line.Contains(part)); }
	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
