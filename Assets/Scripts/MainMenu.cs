/*
 * Runs the start menu: Start sets default sound preferences, seeds saved progress and loads every
 * button texture, then OnGUI draws one of three panels chosen by the Status string. The main panel
 * steps through the cars in Arr, draws a lock over any car beyond the saved progress, and offers
 * Play, which loads scene 2, only for an unlocked car. The settings panel writes the music and
 * sound flags to PlayerPrefs and passes the slider value to the car's steering. The exit panel
 * quits. Update keeps the chosen car active.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
	public Texture2D SettingDialog;

	/// <summary>
	/// Selects the panel OnGUI draws: "mainmenu", "control" (settings) or "exit". "loading" matches
	/// no panel, so nothing is drawn.
	/// </summary>
	string Status;
	public GUIStyle playStyle, ShareStyle, MoreStyle, Setting, Yes, No, Back;

	public GUIStyle texMusicOn;

	public GUIStyle texMusicOff;

	Texture2D ExitDialog;

	/// <summary>
	/// Static, so the chosen steering value stays set after this scene is left.
	/// </summary>
	public static float SensitivitySlider;

	public GUISkin SliderSkin;

	public GUIStyle text;

	AudioClip clicksound;
	public GUIStyle LeftButton;

	public GUIStyle RightButton;

	/// <summary>
	/// Index into Arr of the car on show. The arrows move it and publish that car's name to
	/// GameControl.PlayerCar.
	/// </summary>
	int selectedCar;

	public GameObject[] Arr;


	public GUIStyle Go;

	 public int highest_level_achieved;

	 Texture2D Locked;

	// Use this for initialization
	void Start()
	{
		Status = "mainmenu";
		Debug.Log ("Bannerssss");


		// An unset key reads as an empty string, so on a first start, or for any value other than
		// "True" or "False", "True" is stored.
		if (PlayerPrefs.GetString ("MusicOn") != "False" && PlayerPrefs.GetString ("MusicOn") != "True") {

			PlayerPrefs.SetString ("MusicOn", "True");
			AudioListener.pause = false;


		}


		if (PlayerPrefs.GetString ("SoundEffect") != "False" && PlayerPrefs.GetString ("SoundEffect") != "True") {

			PlayerPrefs.SetString ("SoundEffect", "True");




		}

		// The listener pause follows the stored flag, so music turned off in settings stays off on
		// later starts.
		if (PlayerPrefs.GetString ("MusicOn") == "False") {

			AudioListener.pause = true;
		} else {

			AudioListener.pause = false;


		}
		// GetInt returns 0 for a key that was never saved. As on the maps screen, 0 stores 1, so
		// the first car is unlocked on a first start.
		highest_level_achieved = PlayerPrefs.GetInt ("HighestLevelAchieved");
		if (highest_level_achieved == 0)
			PlayerPrefs.SetInt ("HighestLevelAchieved", highest_level_achieved = 1);
		Locked = Resources.Load ("locked") as Texture2D;



		// Resources.Load(...) as Texture2D gives null when the asset is missing or is not a
		// texture, which leaves that style without a background.
		SettingDialog = Resources.Load ("settingsDialog") as Texture2D;

		clicksound = Resources.Load ("click") as AudioClip;



		playStyle.normal.background = Resources.Load ("Play_off") as Texture2D;
		playStyle.hover.background = Resources.Load ("Play_on") as Texture2D;

		ShareStyle.normal.background = Resources.Load ("Share_off") as Texture2D;
		ShareStyle.hover.background = Resources.Load ("Share_on") as Texture2D;

		MoreStyle.normal.background = Resources.Load ("more_off") as Texture2D;
		MoreStyle.hover.background = Resources.Load ("more_on") as Texture2D;

		Setting.normal.background = Resources.Load ("Setting_off") as Texture2D;
		Setting.hover.background = Resources.Load ("Setting_on") as Texture2D;


		ExitDialog = Resources.Load ("Exit") as Texture2D;

		Yes.normal.background = Resources.Load ("Yes") as Texture2D; 
		Yes.hover.background = Resources.Load ("yes_h") as Texture2D;

		No.normal.background = Resources.Load ("No") as Texture2D;
		No.hover.background = Resources.Load ("No_h") as Texture2D;


		texMusicOn.normal.background = Resources.Load ("Sound_on") as Texture2D;

		texMusicOff.normal.background = Resources.Load ("Sound_off") as Texture2D;

		Back.normal.background = Resources.Load ("back") as Texture2D;
		Back.hover.background = Resources.Load ("back_h") as Texture2D;
		// The menu opens on the first car and publishes its name at once, so GameControl.PlayerCar
		// matches the car on show before any arrow is pressed.
		selectedCar = 0;
		GameControl.PlayerCar = Arr [selectedCar].name;
		LeftButton.normal.background = Resources.Load ("left_arrow") as Texture2D;

		LeftButton.hover.background = Resources.Load ("left_arrow_on") as Texture2D;

		RightButton.normal.background = Resources.Load ("right_arrow") as Texture2D;

		RightButton.hover.background = Resources.Load ("right_arrow_on") as Texture2D;


		Go.normal.background = Resources.Load ("Next_N") as Texture2D;

		Go.hover.background = Resources.Load ("Next_N") as Texture2D;


	}

	void Update(){

		// Each arrow press deactivates every other entry of Arr, so after a switch only this car
		// stays active.
		Arr [selectedCar].SetActive(true);
	}

	void OnGUI(){

		LevelsWithLocks ();

		// The panel checks are separate ifs, so a state set earlier in this pass (Escape below
		// sets "exit") draws its panel in the same OnGUI call.
		if(Status=="mainmenu")
		{	

			// The car at index selectedCar is unlocked when selectedCar + 1 is no more than the
			// saved progress. For example, progress 2 unlocks indices 0 and 1.
			if (selectedCar + 1 <= highest_level_achieved) {



			} else {


				// A locked car gets the lock image drawn over it, and the Play button below is
				// withheld.
				GUI.DrawTexture (new Rect(Screen.width*0.4f, Screen.height*0.36f, Screen.width*0.2f, Screen.width*0.2f), Locked);


			}

			// The && short-circuits, so at index 0 GUI.Button is not called and no left arrow is
			// drawn. The right arrow hides the same way at Arr.Length - 1.
			if (selectedCar != 0 && GUI.Button (new Rect (Screen.width*0.05f, Screen.height*0.45f, Screen.width*0.1f, Screen.height*0.2f), "" , LeftButton)) {
			
				if (selectedCar > 0){
					selectedCar--;

				}


				// Hides every car except the new choice, and Update then keeps that one active.
				for(int i =0; i<Arr.Length; i++){

					if (i != selectedCar)
						Arr [i].SetActive (false);

				}

					

				GameControl.PlayerCar = Arr [selectedCar].name;

			}

			if (selectedCar != Arr.Length - 1 && GUI.Button (new Rect (Screen.width*0.85f, Screen.height*0.45f, Screen.width*0.1f, Screen.height*0.2f), "" , RightButton)) {

				if (selectedCar < 3)
					selectedCar ++;


				for(int i =0; i<Arr.Length; i++){

					if (i != selectedCar)
						Arr [i].SetActive (false);
				}



				GameControl.PlayerCar = Arr [selectedCar].name;

			}
		
			if(GUI.Button(new Rect(Screen.width*0.05f,Screen.height*0.83f,Screen.width*0.12f,Screen.height*0.12f),"",MoreStyle))
			{
				audio.PlayOneShot(clicksound);
				Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
			}
			if(GUI.Button(new Rect(Screen.width*0.22f,Screen.height*0.83f,Screen.width*0.12f,Screen.height*0.12f),"",ShareStyle))
			{
				audio.PlayOneShot(clicksound);
				SocialNetworks.ShareURL("Real Drift Car Rally: Off Road Dirt Racing", "https://play.google.com/store/apps/details?id=com.example.dirt.car.rally");
			}
		
			
			
			if(GUI.Button(new Rect(Screen.width*0.87f,Screen.height*0.05f,Screen.width*0.1f,Screen.width*0.1f),"",Setting))
			{
				audio.PlayOneShot(clicksound);
				Status="control";
				Debug.Log ("Bannerssss4");
				
			}
			

			// Same unlock test as above. With saved progress 1 and selectedCar 1, 2 <= 1 fails, so
			// no Play button is drawn.
			if(selectedCar + 1 <= highest_level_achieved){

			if(GUI.Button(new Rect(Screen.width*0.84f,Screen.height*0.76f,Screen.width*0.13f,Screen.width*0.13f),"",playStyle))
			{
				audio.PlayOneShot(clicksound);
				
				// The spinner shows while the maps load. The load ends this object and its
				// coroutine, so OnDestroy stops the spinner.
				StartCoroutine(showLoading());
				
				Application.LoadLevel(2);
			}
			}

			// Escape opens the exit dialog and stores 3 under "Showads", the value the maps screen
			// also stores in its Start.
			if (Input.GetKey (KeyCode.Escape)) {
				Status="exit";
				PlayerPrefs.SetInt("Showads", 3);
				Debug.Log ("exit ka ad");

			}
			
			
			
			
		}
		
		
		if(Status == "exit")
		{
			Debug.Log ("Bannerssss6");
			
			GUI.DrawTexture(new Rect(Screen.width*0.1f,Screen.height*0.1f,Screen.width*0.8f,Screen.height*0.8f),ExitDialog);
			
			// Yes sets Status to "loading", which no panel matches, so the dialog is not redrawn
			// while the application quits.
			if(GUI.Button(new Rect(Screen.width*0.3f,Screen.height*0.5f,Screen.height*0.2f,Screen.height*0.2f),"",Yes))
			{
				audio.PlayOneShot(clicksound);

				Status = "loading";

				Application.Quit ();
			}
			
			if(GUI.Button(new Rect(Screen.width*0.57f,Screen.height*0.5f,Screen.height*0.2f,Screen.height*0.2f),"",No))
			{
				audio.PlayOneShot(clicksound);
				
				Status = "mainmenu";
				
			}
			
			
		}
		
		
		if(Status =="control")
		{
			GUI.DrawTexture(new Rect(Screen.width*0.1f,Screen.height*0.1f,Screen.width*0.8f,Screen.height*0.8f),SettingDialog);		
			
			if(GUI.Button(new Rect(Screen.width*0.16f,Screen.height*0.73f,Screen.width*0.09f,Screen.height*0.09f),"",Back))
			{
				audio.PlayOneShot(clicksound);
				
				Status = "mainmenu";
				
			}

			GUI.Label(new Rect(Screen.width*0.25f,Screen.height*0.4f,Screen.width*1,Screen.height*1),"Music ", text);
			
			// The style shows the current state, texMusicOn while the flag is "True" and
			// texMusicOff otherwise. A press flips the flag and saves it at once.
			if(PlayerPrefs.GetString("MusicOn") == "True")
			{
				if(GUI.Button(new Rect(Screen.width*0.61f,Screen.height*0.4f,Screen.width*0.15f,Screen.height*0.08f),"",texMusicOn))
				{
					audio.PlayOneShot(clicksound);
					PlayerPrefs.SetString("MusicOn","False");
					PlayerPrefs.Save();

					// Turning music off stops this object's AudioSource and leaves the listener
					// pause as it is.
					audio.Stop();
				}
			}else 
			if(GUI.Button(new Rect(Screen.width*0.61f,Screen.height*0.4f,Screen.width*0.15f,Screen.height*0.08f),"",texMusicOff))
			{
				audio.PlayOneShot(clicksound);
				PlayerPrefs.SetString("MusicOn","True");
				PlayerPrefs.Save();

				// Turning music on also clears the listener pause, which Start sets when the
				// stored flag was "False", before the AudioSource restarts.
				AudioListener.pause = false;
				audio.Play();
				
			}

			GUI.Label(new Rect(Screen.width*0.25f,Screen.height*0.5f,Screen.width*1,Screen.height*1),"Sound Effects ", text);
			
			// The sound-effect flag is stored and shown the same way, and this screen reads it for
			// nothing else.
			if(PlayerPrefs.GetString("SoundEffect") == "True")
			{
				if(GUI.Button(new Rect(Screen.width*0.61f,Screen.height*0.5f,Screen.width*0.15f,Screen.height*0.08f),"",texMusicOn))
				{
					audio.PlayOneShot(clicksound);
					PlayerPrefs.SetString("SoundEffect","False");
					PlayerPrefs.Save();
				}
			}else 
			if(GUI.Button(new Rect(Screen.width*0.61f,Screen.height*0.5f,Screen.width*0.15f,Screen.height*0.08f),"",texMusicOff))
			{
				audio.PlayOneShot(clicksound);
				PlayerPrefs.SetString("SoundEffect","True");
				PlayerPrefs.Save();
			}



			GUI.Label(new Rect(Screen.width*0.25f,Screen.height*0.6f,Screen.width*1,Screen.height*1),"Steer Sensitivity", text);


			GUI.skin = SliderSkin;
			// The static value goes in and the moved value comes back within 1.5 to 2.2. Each
			// frame the panel is open, it is passed to PlayerCar_Script.steerSensitivity.
			SensitivitySlider = GUI.HorizontalSlider(new Rect(Screen.width*0.61f,Screen.height*0.6f,Screen.width*0.15f,Screen.height*0.1f),SensitivitySlider,1.5f,2.2f);

			PlayerCar_Script.steerSensitivity = SensitivitySlider;




		}
		
	}

	void LevelsWithLocks(){



	}

	/// <summary>
	/// Shows the large Android activity spinner and stops it after seven seconds, unless a scene
	/// load ends this coroutine first.
	/// </summary>
	IEnumerator showLoading() {
		
		// The style is set before the spinner starts, so it shows in the large form.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		
		//Show the spinner.
		Handheld.StartActivityIndicator();
		
		//Wait.
		yield return new WaitForSeconds(7);
		//Stop spinning.
		Handheld.StopActivityIndicator();
	}

	void OnDestroy() {

		Handheld.StopActivityIndicator();
	}




}
