// Stand-in for the Unity engine's static services: only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)UnityHost.time; } }
		public static float timeSinceLevelLoad { get { return (float)UnityHost.levelTime; } }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel(int index) { UnityHost.pendingLevel = index; }

		public static void LoadLevel(string name)
		{
			int index = UnityHost.SceneIndex(name);
			if (index < 0) UnityHost.Print("Error: no scene named " + name);
			else UnityHost.pendingLevel = index;
		}

		public static void Quit()
		{
			UnityHost.QuitRequested = true;
			UnityHost.Print("Quit");
		}

		public static void OpenURL(string url) { UnityHost.Print("Open URL: " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, where Unity gives the size of the actual window or screen.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Debug
	{
		/// <summary>
		/// A null message throws here, where Unity logs the text Null.
		/// </summary>
		public static void Log(object message) { UnityHost.Print(message.ToString()); }
	}

	public enum KeyCode { Escape, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static Vector3 acceleration { get; internal set; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Same as GetKey here, since a key lasts one frame; in Unity GetKey stays true while the
		/// key is held.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static float GetAxis(string axisName)
		{
			// No smoothing and no other axes here, unlike Unity's input manager.
			if (axisName != "Horizontal") return 0;
			return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
		}
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder, a line a key: type, key, value.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values;
		static string File { get { return Path.Combine(Environment.CurrentDirectory, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (System.IO.File.Exists(File))
					foreach (string[] part in System.IO.File.ReadAllLines(File).Select(l => l.Split(' ', 3)).Where(p => p.Length == 3))
						values[part[1]] = part[0] == "Int" ? int.Parse(part[2], CultureInfo.InvariantCulture)
							: part[0] == "Float" ? float.Parse(part[2], CultureInfo.InvariantCulture) : (object)part[2];
				return values;
			}
		}

		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			System.IO.File.WriteAllLines(File, Values.Select(p => (p.Value is int ? "Int " : p.Value is float ? "Float " : "String ")
				+ p.Key + " " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	/// <summary>Loads from the Resources folder beside the program: .png gives a Texture2D, .wav an AudioClip.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(folder)) return null;
			foreach (string file in Directory.GetFiles(folder, path + ".*"))
			{
				string extension = Path.GetExtension(file);
				if (extension == ".png") return new Texture2D { name = path };
				if (extension == ".wav") return new AudioClip { name = path };
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Handheld
	{
		/// <summary>
		/// The style is ignored.
		/// </summary>
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { UnityHost.IndicatorSpinning = true; UnityHost.Print("Activity indicator spins"); }
		public static void StopActivityIndicator() { UnityHost.IndicatorSpinning = false; UnityHost.Print("Activity indicator stops"); }
	}
}
