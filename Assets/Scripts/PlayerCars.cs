/// <summary>
/// Four car choices, in the same order as the names in Scenes.Cars.
/// </summary>
[System.Serializable]
public enum PlayerCars {

	FERRARIENZO,
	MURCILAGO,
	MINICOOPER,
	ROADRUNNER
}
