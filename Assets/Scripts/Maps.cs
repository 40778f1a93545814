/*
 * Shows the map picker. Start reads the screen size, music flag and saved progress once and loads
 * every texture, and OnGUI draws the background, title, back button and six map tiles each frame.
 * Map 1 is always open; map k opens only when saved progress is at least k, and otherwise its tile
 * is drawn under a lock image. Picking a map sets the loading flag, starts the spinner and loads
 * that map's scene. Back and Escape also start the spinner as they leave.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Maps : MonoBehaviour {
	
	/// <summary>
	/// Screen size read once in Start. Every rect is a fraction of these, so the layout keeps the
	/// size the screen had at start.
	/// </summary>
	int w,h;	
	
	public Texture2D mLevelBgStyle;
	
	public Texture2D mLevelsHeaderStyle;
	
	public GUIStyle mLevel1Style;
	
	public GUIStyle mLevel2Style;
	
	public GUIStyle mLevel3Style;
	
	public GUIStyle mLevel4Style;
	
	public GUIStyle mLevel5Style;
	
	public GUIStyle mLevel6Style;
	
	public GUIStyle mBackButtonStyle;

	public GUIStyle mLockStyle;

	public GUIStyle mLockLevelStyle;

	
	/// <summary>
	/// Tile and lock share the same fractions of w and h, so the lock image covers the whole tile.
	/// </summary>
	private float mLevelWidth=0.18f,mLevelHeight=0.17f, mLockWidth = 0.18f, mLockHeight = 0.17f;

	public AudioClip clicksound;

	private AudioSource audioSource;

	private Texture2D mLoading;

	/// <summary>
	/// Set by a map pick. From then until the scene changes, OnGUI draws the loading banner below
	/// the tiles.
	/// </summary>
	private bool isLoading = false;

	public int highest_level_achieved;



	void Start () {
		
		w=Screen.width;
		
		h=Screen.height;

		// Stores 3 under "Showads" on each visit to this screen. The main menu stores the same
		// value on Escape.
		PlayerPrefs.SetInt ("Showads", 3);
		Debug.Log ("heyzap ka ad");


		if (PlayerPrefs.GetString ("MusicOn") == "True") 
			AudioListener.pause = false;
		else 
			AudioListener.pause = true;

		
		mLevelBgStyle = Resources.Load<Texture2D>("dirt_rally_menu");
		
		mLevelsHeaderStyle = Resources.Load<Texture2D>("mapsTittle");

		mLockStyle.normal.background = Resources.Load<Texture2D> ("lock");

		mLoading = Resources.Load < Texture2D> ("LOADING");

		
		mBackButtonStyle.normal.background = Resources.Load<Texture2D>("back");
		mBackButtonStyle.hover.background = Resources.Load<Texture2D>("back_h");

		mLockLevelStyle.normal.background = Resources.Load<Texture2D> ("map2");
		
		mLevel1Style.normal.background = Resources.Load<Texture2D>("map1");

		mLevel2Style.normal.background = Resources.Load<Texture2D>("map2");

		mLevel3Style.normal.background = Resources.Load<Texture2D>("map3");

		mLevel4Style.normal.background = Resources.Load<Texture2D>("map4");

		mLevel5Style.normal.background = Resources.Load<Texture2D>("map5");

		mLevel6Style.normal.background = Resources.Load<Texture2D>("map6");

		highest_level_achieved = PlayerPrefs.GetInt ("HighestLevelAchieved");

		// A 0 (key never saved) stores 1, as the main menu does. The field stays 0, which locks
		// the same maps as 1 because every lock test starts at < 2.
		if (highest_level_achieved == 0) {
		
			 
			
			PlayerPrefs.SetInt ("HighestLevelAchieved", 1);
			
			
		} else {
			
			highest_level_achieved = PlayerPrefs.GetInt ("HighestLevelAchieved");
			
		}

		clicksound =  Resources.Load ("click") as AudioClip;


	}


	void Update () {
		
		// Escape returns to the main menu scene by name, while the Back button uses index 1.
		if(Input.GetKeyDown(KeyCode.Escape))
			
		{	audio.PlayOneShot(clicksound);
			StartCoroutine(showLoading());
			Application.LoadLevel("mainmenu");
		}
	}
	void OnGUI()
	{
		
		GUI.DrawTexture(new Rect(0,0,w,h),mLevelBgStyle);
		GUI.DrawTexture(new Rect(w*0.3f,h*0.13f,w*0.4f,h*0.15f),mLevelsHeaderStyle);

		if(GUI.Button(new Rect(w*0.05f,h*0.82f,w*0.12f,h*0.1f),"",mBackButtonStyle))
		{
			audio.PlayOneShot(clicksound);
			StartCoroutine(showLoading());
			Application.LoadLevel(1);
		}

		LevelsWithLocks ();

		if (isLoading == true) {

			GUI.DrawTexture (new Rect (w*0.35f, h*0.87f, w*0.3f, h*0.1f), mLoading);


		}
		
	}
	 
	void LevelsWithLocks()
	
	{
		

		// Map 1 has no lock test. Map k loads scene k + 2, so map 1 loads 3 and map 6 loads 8.
		if (GUI.Button (new Rect (w * 0.17f, h * 0.36f, w * mLevelWidth, h * mLevelHeight), "", mLevel1Style)) {
			
			audio.PlayOneShot (clicksound);
			isLoading = true;
			StartCoroutine (showLoading ());
			
			Application.LoadLevel (3);
			
			
		}

		// The locked branch draws the map box and then the lock box at the same rect on top. Boxes
		// take no clicks, so a locked map cannot be picked. Progress 3 opens maps 1 to 3 and locks
		// 4 to 6.
		if (highest_level_achieved < 2) {
			
			
			GUI.Box (new Rect (w * 0.41f, h * 0.36f, w * mLevelWidth, h * mLevelHeight), "", mLevel2Style);
			GUI.Box (new Rect (w * 0.41f, h * 0.36f, w * mLockWidth, h * mLockHeight), "", mLockStyle);
			
		} else {
			
			
			if (GUI.Button (new Rect (w * 0.41f, h * 0.36f, w * mLevelWidth, h * mLevelHeight), "", mLevel2Style) && highest_level_achieved >= 2) {
				
				audio.PlayOneShot (clicksound);
				
				isLoading = true;
				
				StartCoroutine (showLoading ());
				
				Application.LoadLevel (4);
				
				
			}
		}

		if (highest_level_achieved < 3) {
			
			GUI.Box (new Rect (w * 0.65f, h * 0.36f, w * mLevelWidth, h * mLevelHeight), "", mLevel3Style);

			GUI.Box (new Rect (w * 0.65f, h * 0.36f, w * mLockWidth, h * mLockHeight), "", mLockStyle);




		} else {
			
			
			if (GUI.Button (new Rect (w * 0.65f, h * 0.36f, w * mLevelWidth, h * mLevelHeight), "", mLevel3Style) && highest_level_achieved >= 3) {
				
				audio.PlayOneShot (clicksound);




				isLoading = true;
				StartCoroutine (showLoading ());
				
				Application.LoadLevel (5);
				
				
			}
		}
		

		
		if (highest_level_achieved < 4) {
			
			GUI.Box (new Rect (w * 0.17f, h * 0.6f, w * mLevelWidth, h * mLevelHeight), "", mLevel4Style);
			GUI.Box (new Rect (w * 0.17f, h * 0.6f, w * mLockWidth, h * mLockHeight), "", mLockStyle);
		

			
		} else {
			
			
			if (GUI.Button (new Rect (w * 0.17f, h * 0.6f, w * mLevelWidth, h * mLevelHeight), "", mLevel4Style) && highest_level_achieved >= 4) {
				
				audio.PlayOneShot (clicksound);
			
				
				
				
				
				isLoading = true;
				
				StartCoroutine (showLoading ());
				Application.LoadLevel (6);
				
				
			}
		}

		if (highest_level_achieved < 5) {
			
			GUI.Box (new Rect (w * 0.41f, h * 0.6f, w * mLevelWidth, h * mLevelHeight), "", mLevel5Style);
			GUI.Box (new Rect (w * 0.41f, h * 0.6f, w * mLockWidth, h * mLockHeight), "", mLockStyle);
			
			
		} else {
			
			
			if (GUI.Button (new Rect (w * 0.4f, h * 0.6f, w * mLevelWidth, h * mLevelHeight), "", mLevel5Style) && highest_level_achieved >= 5) {
				
				audio.PlayOneShot (clicksound);
				
				isLoading = true;
				
				StartCoroutine (showLoading ());
				Application.LoadLevel (7);
				
				
			}
		}

		
		if (highest_level_achieved < 6) {
			
			GUI.Box (new Rect (w * 0.65f, h * 0.6f, w * mLevelWidth, h * mLevelHeight), "", mLevel6Style);
			GUI.Box (new Rect (w * 0.65f, h * 0.6f, w * mLockWidth, h * mLockHeight), "", mLockStyle);
			
			
		} else {
			
			
			if (GUI.Button (new Rect (w * 0.65f, h * 0.6f, w * mLevelWidth, h * mLevelHeight), "", mLevel6Style) && highest_level_achieved >= 6) {
				
				audio.PlayOneShot (clicksound);
				
				
				isLoading = true;
				
				StartCoroutine (showLoading ());

				Application.LoadLevel (8);
				
				
			}
		}
		
	}
	
	
	
	
	/// <summary>
	/// Integer division of the shorter screen side by Ratio: 1280 by 720 with Ratio 20 gives 36. A
	/// Ratio of 0 throws DivideByZeroException.
	/// </summary>
	public int GetFontSize(int Ratio)
	
	{	
		
		return Mathf.Min(	Screen.width,	Screen.height	)/Ratio	;
		
	}
	
	/// <summary>
	/// Shows the large spinner for seven seconds, unless the scene's load ends this coroutine first.
	/// </summary>
	IEnumerator showLoading() {
		
		// The style is set before starting, so the large spinner shows.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		
		//Show the spinner.
		Handheld.StartActivityIndicator();
		
		//Wait.
		yield return new WaitForSeconds(7);
		//Stop spinning.
		Handheld.StopActivityIndicator();
	}

	/// <summary>
	/// A scene load destroys this object and its coroutine, so the spinner is stopped here in case
	/// the seven-second wait has not ended.
	/// </summary>
	void OnDestroy() {

		Handheld.StopActivityIndicator();
	}
	
	
}
