/*
 * Drives the main menu with clicks and keys and checks drawn screen lines, stored preferences and
 * scene loads. It covers first-start defaults, music state, car selection with locked cars, the
 * play button, settings, the store and share actions, and the exit dialog. Menu() looks up the
 * MainMenu component anew on each call, so it always reads the scene currently loaded.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	MainMenu Menu() { return Find<MainMenu>("MainMenu"); }

	[Fact]
	public void The_player_starts_on_the_main_menu_with_its_buttons_drawn()
	{
		UnityHost.Load(1);
		UnityHost.Frame();
		foreach (string texture in new[] { "right_arrow", "more_off", "Share_off", "Setting_off", "Play_off" })
			Assert.True(Drawn("Button") && Drawn(texture), texture);
		Assert.False(Drawn("<missing>"));
	}

	[Fact]
	public void A_first_start_turns_music_and_sound_on_and_unlocks_the_first_car()
	{
		// The listener starts paused so the test proves that a first start with empty preferences
		// unpauses it.
		AudioListener.pause = true;
		UnityHost.Load(1);
		UnityHost.Frame();
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.Equal("True", PlayerPrefs.GetString("SoundEffect"));
		Assert.False(AudioListener.pause);
		// Progress 1 unlocks only the first car, the default FerrariEnzo, so no lock is drawn.
		Assert.Equal(1, PlayerPrefs.GetInt("HighestLevelAchieved"));
		Assert.True(Drawn("Play_off"));
		Assert.False(Drawn("locked"));
	}

	[Fact]
	public void Stored_music_off_pauses_the_listener_and_stays_off()
	{
		PlayerPrefs.SetString("MusicOn", "False");
		UnityHost.Load(1);
		UnityHost.Frame();
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void Arrows_choose_the_car_and_a_locked_car_has_no_play_button()
	{
		UnityHost.Load(1);
		// A click at this point steps to the next car; Arr follows the shown car, so index 0 hides
		// and index 1 shows.
		Play("wait 0.1", "click 1150 390", "wait 0.02");
		Assert.Equal("Murcilago", GameControl.PlayerCar);
		Assert.False(Menu().Arr[0].activeSelf);
		Assert.True(Menu().Arr[1].activeSelf);
		// With progress 1 the second car is locked, so the lock replaces the play button and the
		// left arrow appears.
		Assert.True(Drawn("locked"));
		Assert.False(Drawn("Play_off"));
		Assert.True(Drawn("left_arrow"));

		// Two more steps reach RoadRunner, the last car, where the right arrow is hidden; a click
		// on the left steps back to MiniCooper.
		Play("click 1150 390", "click 1150 390", "wait 0.02");
		Assert.Equal("RoadRunner", GameControl.PlayerCar);
		Assert.False(Drawn("right_arrow"));
		Play("click 100 390");
		Assert.Equal("MiniCooper", GameControl.PlayerCar);
		Assert.False(Menu().Arr[3].activeSelf);
	}

	[Fact]
	public void Play_clicks_spins_the_indicator_and_opens_the_maps()
	{
		UnityHost.Load(1);
		Play("wait 0.1", "click 1150 620");
		Assert.Contains("click", UnityHost.OneShots);
		Assert.Contains("Activity indicator spins", UnityHost.Printed);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void Settings_toggle_music_and_sound_set_the_steering_and_go_back()
	{
		PlayerPrefs.SetString("MusicOn", "False");
		UnityHost.Load(1);
		// Opens settings, then clicks the music toggle, turning the stored False into True and
		// starting the menu's audio.
		Play("wait 0.1", "click 1170 90", "click 870 310");
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.True(Menu().audio.isPlaying);
		Assert.False(AudioListener.pause);
		Play("click 870 310");
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.False(Menu().audio.isPlaying);
		Play("click 870 380");
		Assert.Equal("False", PlayerPrefs.GetString("SoundEffect"));
		// Clicks on the steering slider set the sensitivity: further right gives about 2.15,
		// further left about 1.55.
		Play("click 960 460");
		Assert.InRange(PlayerCar_Script.steerSensitivity, 2.1f, 2.2f);
		Play("click 800 460");
		Assert.InRange(PlayerCar_Script.steerSensitivity, 1.5f, 1.6f);
		// Closing settings hides the dialog and brings back the play button.
		Play("click 250 550", "wait 0.02");
		Assert.False(Drawn("settingsDialog"));
		Assert.True(Drawn("Play_off"));
	}

	[Fact]
	public void More_opens_the_store_and_share_hands_on_the_title_and_address()
	{
		UnityHost.Load(1);
		// More opens the developer's store page and Share passes the game title with its store
		// address; both appear in the host's printed log.
		Play("wait 0.1", "click 100 640", "click 350 640");
		Assert.Contains("Open URL: https://play.google.com/store/apps/dev?id=0000000000000000000", UnityHost.Printed);
		Assert.Contains("Share: Real Drift Car Rally: Off Road Dirt Racing https://play.google.com/store/apps/details?id=com.example.dirt.car.rally", UnityHost.Printed);
	}

	[Fact]
	public void Escape_opens_the_exit_dialog_where_no_goes_back_and_yes_quits()
	{
		UnityHost.Load(1);
		Play("wait 0.1", "key Escape");
		// Escape stores Showads 3 at once, which asks for an ad before the dialog is drawn on the
		// next frame.
		Assert.Equal(3, PlayerPrefs.GetInt("Showads"));
		Play("wait 0.02");
		Assert.True(Drawn("Exit"));
		// The no button closes the dialog without quitting; after a fresh Escape, the yes button
		// requests quit.
		Play("click 800 430", "wait 0.02");
		Assert.False(Drawn("Exit"));
		Assert.False(UnityHost.QuitRequested);
		Play("key Escape", "click 450 430");
		Assert.True(UnityHost.QuitRequested);
	}
}
