// The engine's part: registers the scenes, loads scene 1 and runs the typed commands, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Lines run until input ends, quit is typed or Application.Quit sets QuitRequested;
	/// PlayerPrefs are written to the file only after this loop.
	/// </summary>
	public static void Main()
	{
		Scenes.Register();
		UnityHost.Load(1);
		string line;
		// QuitRequested is tested before reading, so a quit from the last frame ends the loop
		// without waiting for another line.
		while (!UnityHost.QuitRequested && (line = Console.ReadLine()) != null && Command(line)) { }
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Invariant culture: "0.5" parses with a dot whatever the machine's locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>The player's car of the loaded race, or null outside a race.</summary>
	public static PlayerCar_Script Car()
	{
		GameObject car = GameObject.Find(GameControl.PlayerCar);
		return car ? car.GetComponent<PlayerCar_Script>() : null;
	}

	/// <summary>Runs one command; false for quit.</summary>
	public static bool Command(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return true;
		try
		{
			// Only click, key and touch break out to run one frame, as their input lasts one
			// frame. The other commands return without a frame, so a car command shows its effect
			// only after a wait.
			switch (word[0])
			{
				case "quit": return false;
				// wait 1 runs Math.Round(1 / 0.02) = 50 frames; wait 0.001 rounds to 0 and runs
				// none.
				case "wait": UnityHost.Run(Number(word[1])); return true;
				case "screen": UnityHost.ScreenLines.ForEach(Console.WriteLine); return true;
				case "tilt": UnityHost.Tilt(Number(word[1])); return true;
				case "click": UnityHost.Click(Number(word[1]), Number(word[2])); break;
				case "key": UnityHost.Key(Enum.Parse<KeyCode>(word[1], true)); break;
				case "touch": UnityHost.TouchAt(Number(word[1]), Number(word[2]), Enum.Parse<TouchPhase>(word[3], true)); break;
				case "rpm":
				case "speed":
				case "hit":
				case "finish":
					PlayerCar_Script car = Car();
					if (car == null) Console.WriteLine("no race is loaded");
					else if (word[0] == "rpm") foreach (WheelCollider wheel in new[] { car.FrontLeftWheel, car.FrontRightWheel, car.BackLeftWheel, car.BackRightWheel }) UnityHost.SetRpm(wheel, Number(word[1]));
					else if (word[0] == "speed") car.rigidbody.velocity = car.transform.forward * Number(word[1]);
					else if (word[0] == "hit") UnityHost.Collide(car.gameObject, GameObject.Find("Barrier"));
					else UnityHost.Trigger(GameObject.Find("FinishLine"), car.gameObject);
					return true;
				default: Console.WriteLine("unknown command: " + line); return true;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			// A missing argument, a bad number, or an unknown key or phase name lands here, and
			// the loop goes on.
			Console.WriteLine("bad command: " + line);
			return true;
		}
		UnityHost.Frame();
		return true;
	}
}
