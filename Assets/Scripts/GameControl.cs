/*
 * Keeps game-wide settings and counters, mostly as static fields, alongside one lazily created
 * instance that carries the per-run Speed, crash and volume flags. Callers reach the instance
 * through GetInstance, but most of its methods only change the shared statics. So score, coins,
 * speed limits and the chosen car are visible to every script without a reference. The constructor
 * runs once, on the first GetInstance call, and clears the static score at that point.
 */
using UnityEngine;
using System;

[Serializable]
public class GameControl {
    [NonSerialized]
	private static GameControl instance ;
    
	
    [NonSerialized]
	public static bool isBoosted ;
    
    [NonSerialized]
	public static bool NosCollected;
    [NonSerialized]
	public static string FIRST_START_KEY = "first_start";
    
	[NonSerialized]
	public static string PLAYER_EXISTS_KEY = "player_exists";
    
	[NonSerialized]
	public static string PLAYER_NAME_KEY = "player_name";
    
	[NonSerialized]
	public static string BEST_SCORE_KEY = "best_score";
    
	[NonSerialized]
	public static string COINS_KEY = "coins_collected";
    
	[NonSerialized]
	public static string GAME_BESTSCORED_PLAYER_KEY = "game_bestscored_player";
    
	[NonSerialized]
	public static string GAME_BESTSCORE_KEY = "game_bestscore";
    
	[NonSerialized]
	public  static string ActiveTrack = "Track2_1";
    
	[NonSerialized]
	public static int viewDistance = 600;
    
	[NonSerialized]
	public static int destroyAfterDistance = 100;
    
	[NonSerialized]
	public static float distanceToCover = 40;
    
	[NonSerialized]
	public static string PlayerCar = "FerrariEnzo";
    
	[NonSerialized]
	public static int NormalSpeed = 100;
    
	[NonSerialized]
	public static int TopSpeed = 350;
	
	public int Speed ;
	
	[NonSerialized]
	public static int score ;
	
	[NonSerialized]
	public static int coins ;
    
    [NonSerialized]
	public static float TruckPosRight = -43.2185f;
	
	[NonSerialized]
	public static float TruckPosLeft = -72.46499f;
    
    [NonSerialized]
	public static float TruckPosCenter = -58.78091f;
    
    [NonSerialized]
	public static float CarPosRight = -43.46674f;
    
    [NonSerialized]
	public static float CarPosLeft = -73.88641f;
    
    [NonSerialized]
	public static float CarPosCenter = -58.72127f;
    
	public bool isCrashed = false;
	
	public bool VolumeOn;
	
	[NonSerialized]
	public static float TruckPosY;
	
	[NonSerialized]
	public static float CarPosY;
	
	/// <summary>
	/// Private, so GetInstance is the only way to create it. Resetting the static score here only
	/// happens on that first creation; later resets go through ResetGameData.
	/// </summary>
	private GameControl () {
		Speed = 100;
		VolumeOn = true;
		score = 0;
	}
	
	/// <summary>
	/// Builds the instance on the first call and returns that same object on every later call.
	/// </summary>
	public static GameControl GetInstance() {
		if (null == instance) 
			instance = new GameControl();
		
		return instance;
	}
	
	public virtual void SetPlayer(string player) {
		PlayerCar = player;
	}
	
	/// <summary>
	/// Each call adds a fixed 10, whatever was picked up.
	/// </summary>
	public virtual void AddCoins() {
		 coins += 10;
	}
		
	public virtual void AddScore(int scoreToAdd) {
		score += scoreToAdd;
	}
	
	public virtual int GetScore() {
		return score;
	}
    
    /// <summary>
    /// Speed lives on the instance, while NormalSpeed and TopSpeed are static; PlayerCar_Script
    /// compares against the static pair. For example, (140, 160) makes 140 the cruising cap and 160
    /// the boost cap.
    /// </summary>
    public virtual void SetSpeedLimits(int normalSpeed, int topSpeed) {
		Speed = normalSpeed;
		NormalSpeed = normalSpeed;
		TopSpeed = topSpeed;
	}
	
    /// <summary>
    /// Speed, PlayerCar and the crash and volume flags are left as they are; only the counters and
    /// the active track return to their starting values.
    /// </summary>
    public virtual void ResetGameData() {
		score = 0;
        coins = 0;
        ActiveTrack = "Track2_1";
	}
	
   	/// <summary>
   	/// Integer division on the shorter screen side, e.g. 1080x1920 with Ratio 20 gives 54; a Ratio
   	/// of 0 throws DivideByZeroException.
   	/// </summary>
   	public static int GetFontSize(int Ratio) {
        return Mathf.Min(Screen.width, Screen.height)/Ratio;
    }
}
