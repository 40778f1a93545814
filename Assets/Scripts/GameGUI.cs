/*
 * Runs the in-race screen overlay for a timed race. Start picks a time limit from the scene index,
 * seeds stored best times, and loads the textures, sounds and button styles from Resources. Update
 * advances the race clock while PlayerCar_Script.Race is set and gameWin is not. OnGUI shows a
 * 3-2-1-Go countdown over the first four seconds of the level, then switches the race on, shows
 * the elapsed and best times, turns the speed and temperature needles, and handles the pause,
 * game-over and level-complete panels. Pausing and timing out set Time.timeScale to 0, and every
 * button that leaves a panel sets it back to 1.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GameGUI : MonoBehaviour
{
	/// <summary>
	/// These textures and clips are filled in Start by Resources.Load with an as-cast, so a missing
	/// resource leaves the field null.
	/// </summary>
	private Texture2D SpeedMeterNeedle;
	private Texture2D TempuratureMeterNeedle;
	private Texture2D SpeedOMeter;
	private Texture2D TempuratureMeter;
	private AudioClip StartTune;
	private Texture2D three;
	private Texture2D two;
	private Texture2D one;
	private Texture2D go;
	private Texture2D BoostNormal;
	private Texture2D BoostHover;
	[NonSerialized]
	public static Texture2D BoostTexture;
	/// <summary>
	/// Start overwrites this from the screen size, so a value set in the inspector does not last.
	/// </summary>
	public Vector2 BoostPosVoctor;
	[NonSerialized]
	public static Rect BoostPos;
	[NonSerialized]
	public static GUITexture brakePadel;
	[NonSerialized]
	public static GameObject BoostParticles;
	[NonSerialized]
	public static GameObject BrakeParticles;
	private AudioClip clicksound;
	/// <summary>
	/// Set by Escape or the pause button. While set, the shown time freezes and the tick and
	/// timeout checks are skipped. The resume, restart and menu buttons clear it, and so does each
	/// call that draws the game-over or win panel.
	/// </summary>
	private bool isPause;
	[NonSerialized]
	public static bool gameOver;
	[NonSerialized]
	public static bool gameWin;
	private int gameOverCounter;
	/// <summary>
	/// These hold whole numbers as floats, truncated from timmer in OnGUI.
	/// </summary>
	private float displayMinutes;
	private float displaySeconds;
	private float guiTime;
	private float startTime;
	/// <summary>
	/// Seconds since the last tick sound. It grows in Update and is reset to 0 each time the tick
	/// plays.
	/// </summary>
	private double time;
	private float lastUpdateTime;
	private AudioClip TimeAlart;
	[NonSerialized]
	public static int LevelIndex;
	public GUIStyle PauseStyle;
	public GUIStyle PauseBGStyle;
	public GUIStyle GameOverBGStyle;
	public GUIStyle ResumeStyle;
	public GUIStyle RestartStyle;
	public GUIStyle MenuStyle;
	public GUIStyle LevelComplete;
	public GUIStyle NextLevel;
	public GUIStyle TimeStyle;
	private AudioClip EngineStart;
	private AudioClip cardemagesound;
	[NonSerialized]
	public static float CarTempurature;
	[NonSerialized]
	public static bool tempIcon;
	[NonSerialized]
	public static int demageCount;
	private Texture2D TempTexture;
	private AudioClip aacerelationSound;
	private bool soundEngine;
	[NonSerialized]
	public static float timmer;
	[NonSerialized]
	public static float TotalTime;
	[NonSerialized]
	public static float BeatTime;
	/// <summary>
	/// Guards the Showads write so the game-over or win panel writes it only once per instance.
	/// </summary>
	private bool adsCalling;

	/// <summary>
	/// Awake runs before Start, so sound is set up before anything plays. Only the stored string
	/// "True" turns sound on; a missing key or any other value pauses the AudioListener.
	/// </summary>
	public virtual void Awake()
	{
		if (PlayerPrefs.GetString("SoundEffect") == "True") AudioListener.pause = false; else AudioListener.pause = true;
		cardemagesound = Resources.Load("Crash") as AudioClip;
		CarTempurature = 0;
		startTime = Time.time;
	}

	public virtual void Start()
	{
		adsCalling = true;
		LevelIndex = Application.loadedLevel;
		// Scene indices 3 and 4 each get a time limit in seconds, and 5 onward take the last one.
		// For scenes 3 to 5 a stored best time of 0:00 counts as unset and is seeded with a default.
		if (LevelIndex == 3)
		{
			TotalTime = 60;
			if (PlayerPrefs.GetFloat("Minute1") == 0 && PlayerPrefs.GetFloat("Second1") == 0)
			{
				PlayerPrefs.SetFloat("Second1", 50f);
				PlayerPrefs.SetFloat("Minute1", 0);
			}
		}
		else if (LevelIndex == 4)
		{
			TotalTime = 80;
			if (PlayerPrefs.GetFloat("Minute2") == 0 && PlayerPrefs.GetFloat("Second2") == 0)
			{
				PlayerPrefs.SetFloat("Second2", 0);
				PlayerPrefs.SetFloat("Minute2", 1f);
			}
		}
		else if (LevelIndex >= 5)
		{
			TotalTime = 200;
			if (LevelIndex == 5 && PlayerPrefs.GetFloat("Minute3") == 0 && PlayerPrefs.GetFloat("Second3") == 0)
			{
				PlayerPrefs.SetFloat("Second3", 40f);
				PlayerPrefs.SetFloat("Minute3", 0);
			}
		}
		// Static fields keep their values across scene loads, so timmer, tempIcon and demageCount
		// must be reset here for each new race.
		startTime = Time.time;
		timmer = 0;
		tempIcon = false;
		demageCount = 0;
		aacerelationSound = Resources.Load("EngineIdle") as AudioClip;
		clicksound = Resources.Load("click") as AudioClip;
		TempTexture = Resources.Load("temp") as Texture2D;
		SpeedMeterNeedle = Resources.Load("SpeedNeddle") as Texture2D;
		TempuratureMeterNeedle = Resources.Load("TempuratureNeddle") as Texture2D;
		SpeedOMeter = Resources.Load("SpeedMeter") as Texture2D;
		TempuratureMeter = Resources.Load("TempuratureMeter") as Texture2D;
		StartTune = Resources.Load("321") as AudioClip;
		three = Resources.Load("33") as Texture2D;
		two = Resources.Load("22") as Texture2D;
		one = Resources.Load("11") as Texture2D;
		go = Resources.Load("Go") as Texture2D;
		BoostNormal = Resources.Load("boost_n") as Texture2D;
		BoostHover = Resources.Load("boost_h") as Texture2D;
		BoostTexture = BoostNormal;
		// Sizes are taken from Screen.height so the button stays square on any aspect ratio. The
		// boost button is drawn at BoostPosVoctor, 72% down the screen.
		BoostPos = new Rect(Screen.width * 0.787f, Screen.height * 0.12f, Screen.height * 0.18f, Screen.height * 0.18f);
		BoostPosVoctor = new Vector2(Screen.width * 0.787f, Screen.height * 0.72f);
		// GameObject.Find returns null when no object is named "Brake", and accessing guiTexture
		// on it then throws.
		brakePadel = GameObject.Find("Brake").guiTexture;
		brakePadel.pixelInset = new Rect(0, 0, Screen.width * 0.3f, Screen.height * 0.3f);
		TimeAlart = Resources.Load("TickTock") as AudioClip;
		// These assignments replace the inspector backgrounds of these style states at runtime.
		PauseStyle.normal.background = Resources.Load("pause-n") as Texture2D;
		PauseStyle.hover.background = Resources.Load("Pause-h") as Texture2D;
		PauseBGStyle.normal.background = Resources.Load("Paused") as Texture2D;
		GameOverBGStyle.normal.background = Resources.Load("Game_Over") as Texture2D;
		ResumeStyle.normal.background = Resources.Load("Resume_N") as Texture2D;
		ResumeStyle.hover.background = Resources.Load("Resume_H") as Texture2D;
		RestartStyle.normal.background = Resources.Load("Restart_N") as Texture2D;
		RestartStyle.hover.background = Resources.Load("Restart_H") as Texture2D;
		MenuStyle.normal.background = Resources.Load("Home_N") as Texture2D;
		MenuStyle.hover.background = Resources.Load("Home_H") as Texture2D;
		LevelComplete.normal.background = Resources.Load("Level-Complete") as Texture2D;
		NextLevel.normal.background = Resources.Load("Next_N") as Texture2D;
		NextLevel.hover.background = Resources.Load("Next_H") as Texture2D;
		TimeStyle.normal.background = Resources.Load("Pause") as Texture2D;
	}

	/// <summary>
	/// Time.deltaTime is scaled, so timmer and time both stop while Time.timeScale is 0 during
	/// pause or game over.
	/// </summary>
	public virtual void Update()
	{
		if (PlayerCar_Script.Race && !gameWin) timmer += Time.deltaTime;
		// Escape pauses like the pause button but writes Showads 3 and plays no click.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			AudioListener.pause = true;
			PlayerCar_Script.Race = false;
			isPause = true;
			PlayerPrefs.SetInt("Showads", 3);
			Debug.Log("exit ka ad");
			Time.timeScale = 0;
		}
		lastUpdateTime = Time.time;
		time += Time.deltaTime;
	}

	/// <summary>
	/// Unity can call OnGUI more than once per frame, for layout and repaint events, so the state
	/// changes made here can repeat within one frame.
	/// </summary>
	public virtual void OnGUI()
	{
		if (tempIcon) GUI.DrawTexture(new Rect(Screen.width * 0.46f, Screen.height * 0.85f, Screen.width * 0.08f, Screen.height * 0.1f), TempTexture);
		// The countdown windows are open at both ends, so at exactly 1, 2 or 3 seconds no digit is
		// drawn for that call.
		if (Time.timeSinceLevelLoad > 0 && Time.timeSinceLevelLoad < 1) GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.height * 0.18f), three);
		if (Time.timeSinceLevelLoad > 1 && Time.timeSinceLevelLoad < 2) GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.height * 0.18f), two);
		if (Time.timeSinceLevelLoad > 2 && Time.timeSinceLevelLoad < 3) GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.height * 0.18f), one);
		if (Time.timeSinceLevelLoad > 3 && Time.timeSinceLevelLoad < 4) GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.height * 0.18f), go);
		// From 4 to 5 seconds the race flag is set again every frame. The engine clip starts once,
		// as soundEngine is then cleared.
		if (Time.timeSinceLevelLoad > 4 && Time.timeSinceLevelLoad < 5)
		{
			PlayerCar_Script.Race = true;
			if (soundEngine)
			{
				audio.clip = aacerelationSound;
				audio.Play();
				soundEngine = false;
			}
		}
		if (PlayerCar_Script.Race && gameOverCounter == 0) guiTime = Time.time - startTime - 3; else guiTime = Time.time - lastUpdateTime;
		if (timmer >= 0 && !isPause && !gameOver)
		{
			// Example: timmer 75.4 gives 1 minute and 15 whole seconds, so 59.6 shows 59, not 60.
			displaySeconds = UnityBuiltins.parseInt(timmer % 60);
			// parseInt truncates, so the minute count stays 0 until timmer reaches a full 60.
			displayMinutes = UnityBuiltins.parseInt(timmer / 60);
		}
		// In the last 5 seconds the tick sound plays each time that time, counted up in Update,
		// passes 1.
		if (timmer >= TotalTime - 5 && timmer <= TotalTime && time > 1f && !isPause)
		{
			audio.PlayOneShot(TimeAlart);
			time = 0;
		}
		else if (timmer >= TotalTime && !isPause)
		{
			gameOver = true;
			PlayerCar_Script.Race = false;
			Debug.Log("aik or ad");
			PlayerPrefs.SetInt("Showads", 1);
			gameOverCounter++;
			displaySeconds = 0;
			displayMinutes = 0;
			Time.timeScale = 0;
		}
		// Each scene index reads its own pair of best-time keys. Minutes go straight into the 00
		// format, while seconds are truncated first.
		if (LevelIndex == 3) GUI.Label(new Rect(Screen.width * 0.83f, Screen.height * 0.2f, Screen.height * 0.25f, Screen.height * 0.083f), string.Format("BT: {0:00}:{1:00}", PlayerPrefs.GetFloat("Minute1"), UnityBuiltins.parseInt(PlayerPrefs.GetFloat("Second1"))), TimeStyle);
		else if (LevelIndex == 4) GUI.Label(new Rect(Screen.width * 0.83f, Screen.height * 0.2f, Screen.height * 0.25f, Screen.height * 0.083f), string.Format("BT: {0:00}:{1:00}", PlayerPrefs.GetFloat("Minute2"), UnityBuiltins.parseInt(PlayerPrefs.GetFloat("Second2"))), TimeStyle);
		else if (LevelIndex == 5) GUI.Label(new Rect(Screen.width * 0.83f, Screen.height * 0.2f, Screen.height * 0.25f, Screen.height * 0.083f), string.Format("BT: {0:00}:{1:00}", PlayerPrefs.GetFloat("Minute3"), UnityBuiltins.parseInt(PlayerPrefs.GetFloat("Second3"))), TimeStyle);
		else if (LevelIndex == 6) GUI.Label(new Rect(Screen.width * 0.83f, Screen.height * 0.2f, Screen.height * 0.25f, Screen.height * 0.083f), string.Format("BT: {0:00}:{1:00}", PlayerPrefs.GetFloat("Minute4"), UnityBuiltins.parseInt(PlayerPrefs.GetFloat("Second4"))), TimeStyle);
		GUI.Label(new Rect(Screen.width * 0.83f, Screen.height * 0.3f, Screen.height * 0.25f, Screen.height * 0.083f), string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds), TimeStyle);
		// The gauge is square, 42% of the screen height on each side, with its left edge at 71.9%
		// of the screen width.
		Rect SpeedoMeterPos = new Rect(0.719f * Screen.width, 0.6f * Screen.height, 0.42f * Screen.height, 0.42f * Screen.height);
		GUI.BeginGroup(SpeedoMeterPos);
		float MeterSize = SpeedoMeterPos.width;
		float SpeedoMeterSize = SpeedoMeterPos.height;
		Rect SpeedoMeterFrame = new Rect(0, 0, SpeedoMeterSize, SpeedoMeterSize);
		GUI.DrawTexture(SpeedoMeterFrame, SpeedOMeter);
		// The needle is 6% of the dial wide and centred horizontally. Its top sits 7% down (0.5 -
		// 0.43) and it is 45% tall, so it runs 2% past the centre pivot.
		Rect SpeedometerNeedle = new Rect(0.5f * MeterSize - 0.06f * SpeedoMeterSize * 0.5f, 0.5f * SpeedoMeterSize - 0.43f * SpeedoMeterSize, 0.06f * SpeedoMeterSize, 0.45f * SpeedoMeterSize);
		Vector2 NeedlePoint = new Vector2(0.5f * SpeedoMeterSize, 0.5f * SpeedoMeterSize);
		// The angle is currentSpeed * 1.28 - 140. Speed 0 gives -140 degrees, about 109.4 points
		// straight up, and about 218.8 gives +140.
		GUIUtility.RotateAroundPivot(PlayerCar_Script.currentSpeed * 1.28f - 140, NeedlePoint);
		Matrix4x4 NeedleRotation = GUI.matrix;
		GUI.DrawTexture(SpeedometerNeedle, SpeedMeterNeedle);
		GUI.matrix = NeedleRotation;
		GUI.EndGroup();
		// Resetting GUI.matrix to identity after EndGroup removes the needle rotation, so the
		// temperature gauge and buttons are drawn upright.
		GUI.matrix = Matrix4x4.identity;
		Rect TempuratureMeterPos = new Rect(Screen.width * 0.754f, 0.662f * Screen.height, 0.3f * Screen.height, 0.3f * Screen.height);
		GUI.BeginGroup(TempuratureMeterPos);
		float TempMeterSize = TempuratureMeterPos.width;
		float TemperaturemeterSize = TempuratureMeterPos.height;
		Rect TempuratureMeterFrame = new Rect(0, 0, TemperaturemeterSize, TemperaturemeterSize);
		GUI.DrawTexture(TempuratureMeterFrame, TempuratureMeter);
		Rect TemperatureNeedle = new Rect(0.5f * TempMeterSize - 0.06f * TemperaturemeterSize * 0.5f, 0.5f * TemperaturemeterSize - 0.38f * TemperaturemeterSize, 0.06f * TemperaturemeterSize, 0.4f * TemperaturemeterSize);
		Vector2 TemperatureNeedlePoint = new Vector2(0.5f * TemperaturemeterSize, 0.5f * TemperaturemeterSize);
		// The angle is CarTempurature * 2.6 - 140. A temperature of 0 gives -140 degrees, about
		// 53.8 points straight up, and about 107.7 gives +140.
		GUIUtility.RotateAroundPivot(CarTempurature * 2.6f - 140, TemperatureNeedlePoint);
		Matrix4x4 TemperatureRotation = GUI.matrix;
		GUI.DrawTexture(TemperatureNeedle, TempuratureMeterNeedle);
		GUI.matrix = TemperatureRotation;
		GUI.EndGroup();
		GUI.matrix = Matrix4x4.identity;
		// Only the no-boost branch touches BoostParticles, turning it off on every call while
		// Boost is false.
		if (PlayerCar_Script.Boost) BoostTexture = BoostHover; else
		{
			BoostTexture = BoostNormal;
			BoostParticles.SetActive(false);
		}
		GUI.DrawTexture(new Rect(BoostPosVoctor.x, BoostPosVoctor.y, Screen.height * 0.18f, Screen.height * 0.18f), BoostTexture);
		// Both sides come from Screen.width, so the pause button is square.
		if (GUI.Button(new Rect(Screen.width * 0.88f, Screen.height * 0.01f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, PauseStyle))
		{
			Debug.Log("Banner");
			audio.PlayOneShot(clicksound);
			AudioListener.pause = true;
			Time.timeScale = 0;
			isPause = true;
			Debug.Log("pause ka ad");
			PlayerPrefs.SetInt("Showads", 1);
			PlayerCar_Script.Race = false;
		}
		if (isPause)
		{
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height * 0.8f), string.Empty, PauseBGStyle);
			if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, ResumeStyle))
			{
				AudioListener.pause = false;
				audio.PlayOneShot(clicksound);
				isPause = false;
				Time.timeScale = 1;
				// During the countdown the race stays off until it starts after 4 seconds.
				PlayerCar_Script.Race = Time.timeSinceLevelLoad > 4;
			}
			if (GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, RestartStyle))
			{
				AudioListener.pause = false;
				audio.PlayOneShot(clicksound);
				isPause = false;
				Time.timeScale = 1;
				gameOverCounter++;
				Application.LoadLevel(Application.loadedLevel);
			}
			if (GUI.Button(new Rect(Screen.width * 0.65f, Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, MenuStyle))
			{
				AudioListener.pause = false;
				audio.PlayOneShot(clicksound);
				isPause = false;
				Time.timeScale = 1;
				Application.LoadLevel("MainMenu");
			}
		}
		// Clearing isPause on every call keeps the pause panel from being drawn together with the
		// game-over panel.
		if (gameOver)
		{
			isPause = false;
			if (adsCalling)
			{
				PlayerPrefs.SetInt("Showads", 2);
				Debug.Log("Game Over Ads");
				adsCalling = false;
			}
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height * 0.8f), string.Empty, GameOverBGStyle);
			if (GUI.Button(new Rect(Screen.width * 0.3f, Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, RestartStyle))
			{
				audio.PlayOneShot(clicksound);
				gameOver = false;
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}
			if (GUI.Button(new Rect(Screen.width * 0.57f, Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, MenuStyle))
			{
				audio.PlayOneShot(clicksound);
				gameOver = false;
				Time.timeScale = 1;
				Application.LoadLevel("MainMenu");
				Debug.Log("over");
			}
		}
		// Because gameWin stops the clock in Update, the time shown on this panel is the finishing
		// time.
		if (gameWin)
		{
			isPause = false;
			if (adsCalling)
			{
				PlayerPrefs.SetInt("Showads", 1);
				Debug.Log("Win");
				adsCalling = false;
			}
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height * 0.8f), string.Empty, LevelComplete);
			if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, NextLevel))
			{
				audio.PlayOneShot(clicksound);
				// Unlocks the map after the one won (scene n is map n - 2), up to a maximum of 6.
				// Progress already past it stays as it is.
				if (PlayerPrefs.GetInt("HighestLevelAchieved") < LevelIndex - 1) PlayerPrefs.SetInt("HighestLevelAchieved", Mathf.Min(LevelIndex - 1, 6));
				gameWin = false;
				// From scene index 6 on, Next goes back to the main menu.
				if (LevelIndex < 6) Application.LoadLevel(LevelIndex + 1); else Application.LoadLevel("MainMenu");
				Time.timeScale = 1;
			}
			if (GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, RestartStyle))
			{
				audio.PlayOneShot(clicksound);
				gameWin = false;
				Application.LoadLevel(Application.loadedLevel);
				Time.timeScale = 1;
			}
			if (GUI.Button(new Rect(Screen.width * 0.65f, Screen.height * 0.5f, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, MenuStyle))
			{
				audio.PlayOneShot(clicksound);
				gameWin = false;
				Time.timeScale = 1;
				Application.LoadLevel("MainMenu");
			}
		}
	}

	/// <summary>
	/// soundEngine starts true so the first OnGUI call inside the 4–5 second window plays the
	/// engine clip once for this instance.
	/// </summary>
	public GameGUI()
	{
		soundEngine = true;
	}
}
