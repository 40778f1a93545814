// The engine's part: the scenes built in code, as the engine would build them from its scene files.
using UnityEngine;

public static class Scenes
{
	public static readonly string[] Cars = { "FerrariEnzo", "Murcilago", "MiniCooper", "RoadRunner" };

	public static void Register()
	{
		UnityHost.RegisterScene(1, "MainMenu", BuildMainMenu);
		UnityHost.RegisterScene(2, "Maps", BuildMaps);
		// Levels 1 to 6 become scene indexes 3 to 8, so Level1 is scene 3 and Level6 is scene 8.
		// FinishLine_Script keeps best times only for scenes 3 to 6.
		for (int level = 1; level <= 6; level++) UnityHost.RegisterScene(level + 2, "Level" + level, BuildLevel);
	}

	static void BuildMainMenu()
	{
		GameObject menu = new GameObject("MainMenu");
		menu.AddComponent<AudioSource>().Play();
		MainMenu script = menu.AddComponent<MainMenu>();
		script.Arr = new GameObject[Cars.Length];
		for (int i = 0; i < Cars.Length; i++)
		{
			script.Arr[i] = new GameObject(Cars[i]);
			script.Arr[i].AddComponent<RotateCar>();
			// Only the first car starts active. Inactive ones get no Awake, Start or updates, and
			// GameObject.Find skips them until something activates them.
			script.Arr[i].SetActive(i == 0);
		}
		menu.AddComponent<MenuAds>();
		menu.AddComponent<GamePlayAds>();
	}

	static void BuildMaps()
	{
		GameObject maps = new GameObject("Maps");
		maps.AddComponent<AudioSource>();
		maps.AddComponent<Maps>();
		maps.AddComponent<GamePlayAds>();
	}

	static void BuildLevel()
	{
		GameObject skidMark = new GameObject("SkidMark");
		// Every level builds all four cars. Program.Car picks the one whose name equals
		// GameControl.PlayerCar, and only if that one is active.
		foreach (string name in Cars) BuildCar(name, skidMark);
		new GameObject("NosBoost");
		new GameObject("light_glows");
		new GameObject("BurnParticle");
		new GameObject("Brake").AddComponent<GUITexture>();
		GameObject hud = new GameObject("HUD");
		hud.AddComponent<AudioSource>();
		hud.AddComponent<GameGUI>();
		hud.AddComponent<GamePlayAds>();
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 5, -20);
		camera.AddComponent<SmoothFollow>();
		// The finish command triggers this object by name, whatever the car's position;
		// FinishLine_Script then decides from the race state.
		GameObject finish = new GameObject("FinishLine");
		finish.transform.position = new Vector3(0, 0, 500);
		finish.AddComponent<Collider>();
		finish.AddComponent<FinishLine_Script>();
		// The hit command finds this object by name and passes it as the Collision.gameObject the
		// car receives.
		GameObject barrier = new GameObject("Barrier") { tag = "Collider" };
		barrier.AddComponent<Collider>();
	}

	static void BuildCar(string name, GameObject skidMark)
	{
		GameObject car = new GameObject(name);
		car.transform.position = new Vector3(0, 0.5f, 0);
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		car.AddComponent<Collider>();
		Renderer renderer = car.AddComponent<Renderer>();
		renderer.materials = new[] { new Material(), new Material() };
		PlayerCar_Script script = car.AddComponent<PlayerCar_Script>();
		script.mainRenderer = renderer;
		script.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
		string[] corners = { "FrontLeft", "FrontRight", "BackLeft", "BackRight" };
		WheelCollider[] wheels = new WheelCollider[corners.Length];
		for (int i = 0; i < corners.Length; i++)
		{
			GameObject wheel = new GameObject(corners[i] + "Wheel");
			// As a child, the wheel counts as active only while the car is, through
			// activeInHierarchy.
			wheel.transform.parent = car.transform;
			// Even i is left (x -0.8) and i below 2 is front (z 1.3). FrontLeft at i = 0 lands at
			// (0, 0.5, 0) + (-0.8, -0.1, 1.3) = (-0.8, 0.4, 1.3); BackRight at i = 3 lands at
			// (0.8, 0.4, -1.3).
			wheel.transform.position = car.transform.position + new Vector3(i % 2 == 0 ? -0.8f : 0.8f, -0.1f, i < 2 ? 1.3f : -1.3f);
			wheels[i] = wheel.AddComponent<WheelCollider>();
			wheels[i].radius = 0.35f;
			wheels[i].suspensionDistance = 0.2f;
			GameObject model = new GameObject(corners[i] + "Model");
			model.transform.parent = car.transform;
			// Each model points at the collider of the same corner, so the corner order here must
			// match the wheel fields set below.
			WheelAlignment_Script alignment = model.AddComponent<WheelAlignment_Script>();
			alignment.CorrespondingCollider = wheels[i];
			// All wheels of all four cars share this one SkidMark object.
			alignment.SlipPrefab = skidMark;
		}
		script.FrontLeftWheel = wheels[0];
		script.FrontRightWheel = wheels[1];
		script.BackLeftWheel = wheels[2];
		script.BackRightWheel = wheels[3];
	}
}
