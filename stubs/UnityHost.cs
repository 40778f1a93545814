// Stand-in for the Unity engine's player loop. UnityHost holds the stand-in-only calls that the
// Player and the tests need: register and load scenes, run frames, give input, read the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class UnityHost
	{
		public const float FrameTime = 0.02f;

		sealed class Routine
		{
			public IEnumerator body;
			public double resumeAt;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int? pendingLevel;
		internal static double time, levelTime;
		internal static Vector2? click;
		internal static List<string> drawing = new List<string>();
		static int frameCount;
		static bool building;

		/// <summary>The GUI lines of the last frame, one a drawing call.</summary>
		public static List<string> ScreenLines { get; private set; } = new List<string>();
		/// <summary>Everything the stand-ins printed: logs, scene loads, ads, shares, addresses.</summary>
		public static readonly List<string> Printed = new List<string>();
		/// <summary>The names of the clips given to AudioSource.PlayOneShot.</summary>
		public static readonly List<string> OneShots = new List<string>();
		public static bool QuitRequested { get; internal set; }
		public static bool IndicatorSpinning { get; internal set; }

		public static void RegisterScene(int index, string name, Action build) { scenes[index] = (name, build); }

		internal static int SceneIndex(string name)
		{
			foreach (var scene in scenes)
				if (string.Equals(scene.Value.name, name, StringComparison.OrdinalIgnoreCase)) return scene.Key;
			return -1;
		}

		/// <summary>Loads a scene at once: the old objects get OnDestroy and go with their coroutines, the builder runs, Awake is sent.</summary>
		public static void Load(int index)
		{
			if (!scenes.TryGetValue(index, out var scene)) { Print("Error: scene " + index + " is not registered"); return; }
			foreach (GameObject o in objects.ToArray())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
					if (b.awoken) Send(b, "OnDestroy");
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
				foreach (Component c in o.components) c.destroyed = true;
			}
			objects.Clear();
			routines.Clear();
			building = true;
			scene.build();
			building = false;
			Application.loadedLevel = index;
			levelTime = 0;
			Print("Scene " + index + " \"" + scene.name + "\" loaded");
			WakeActive();
		}

		internal static void WakeActive()
		{
			if (building) return;
			foreach (GameObject o in objects.ToArray())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
					if (!b.awoken && o.activeInHierarchy)
					{
						b.awoken = true;
						Send(b, "Awake");
					}
		}

		static MonoBehaviour[] Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && b.gameObject.activeInHierarchy) Send(b, message);
		}

		/// <summary>One frame: Start, FixedUpdate, Update, coroutines, LateUpdate, OnGUI, then a requested scene load.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			levelTime += Time.deltaTime;
			foreach (MonoBehaviour b in Live())
				if (!b.started && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Send(b, "Start");
				}
			if (Time.timeScale > 0) Each("FixedUpdate");
			Each("Update");
			foreach (Routine r in routines.ToArray())
				if (r.frame < frameCount && time >= r.resumeAt) Step(r);
			Each("LateUpdate");
			drawing = new List<string>();
			GUI.matrix = Matrix4x4.identity;
			GUI.offset = new Vector2();
			Each("OnGUI");
			ScreenLines = drawing;
			ClearInput();
			if (pendingLevel.HasValue)
			{
				int level = pendingLevel.Value;
				pendingLevel = null;
				Load(level);
			}
		}

		/// <summary>Clicks, keys and touches last one frame; the tilt stays.</summary>
		static void ClearInput()
		{
			click = null;
			Input.keys.Clear();
			Input.touches = new Touch[0];
		}

		public static void Run(float seconds)
		{
			for (long frames = (long)Math.Round(seconds / FrameTime); frames > 0; frames--) Frame();
		}

		/// <summary>Input for the next frame. GUI points are from the top-left, touches from the bottom-left.</summary>
		public static void Click(float x, float y) { click = new Vector2(x, y); }
		public static void Key(KeyCode key) { Input.keys.Add(key); }
		public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0, 0); }
		public static void TouchAt(float x, float y, TouchPhase phase)
		{
			Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
		}

		/// <summary>What a physics engine would compute for a wheel.</summary>
		public static void SetRpm(WheelCollider wheel, float rpm) { wheel.rpm = rpm; }
		public static void SetGroundHit(WheelCollider wheel, WheelHit hit) { wheel.groundHit = hit; }

		public static object MaterialValue(Material material, string property)
		{
			return material.values.TryGetValue(property, out object value) ? value : null;
		}

		/// <summary>Sends OnTriggerEnter to both objects, each with the other's collider.</summary>
		public static void Trigger(GameObject a, GameObject b)
		{
			SendAll(a, "OnTriggerEnter", b.GetComponent<Collider>());
			SendAll(b, "OnTriggerEnter", a.GetComponent<Collider>());
		}

		/// <summary>Sends OnCollisionEnter to both objects, each with the other as what it hit.</summary>
		public static void Collide(GameObject a, GameObject b)
		{
			SendAll(a, "OnCollisionEnter", new Collision { gameObject = b });
			SendAll(b, "OnCollisionEnter", new Collision { gameObject = a });
		}

		static void SendAll(GameObject o, string message, object argument)
		{
			if (!o.activeInHierarchy) return;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray()) Send(b, message, argument);
		}

		static void Send(MonoBehaviour target, string message, params object[] arguments)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == arguments.Length);
				methods[(type, message)] = method;
			}
			if (method == null) return;
			try { method.Invoke(target, arguments); }
			catch (TargetInvocationException e) { Print("Error in " + type.Name + "." + message + ": " + e.InnerException); }
		}

		internal static void StartRoutine(IEnumerator body)
		{
			Routine r = new Routine { body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Print("Error in coroutine: " + e); more = false; }
			if (!more) { routines.Remove(r); return; }
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = wait != null ? time + wait.seconds : 0;
			r.frame = frameCount;
		}

		internal static void Print(string line)
		{
			Printed.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Clears the engine's state between tests; registered scenes stay, PlayerPrefs start empty.</summary>
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			pendingLevel = null;
			time = levelTime = 0;
			Time.timeScale = 1;
			ClearInput();
			Input.acceleration = Vector3.zero;
			PlayerPrefs.values = new Dictionary<string, object>();
			AudioListener.pause = false;
			Printed.Clear();
			OneShots.Clear();
			AdsManager.Instance.Shown.Clear();
			QuitRequested = IndicatorSpinning = false;
		}
	}
}
