/*
 * Runs races in scenes 3 to 8 and checks GameGUI and PlayerCar_Script together. It covers the
 * countdown, the race clock and its ticking, the gauges and boost icon, and the pause, game-over
 * and level-complete screens with their ads. It also covers unlocking the next map and the stored
 * best times. Count counts exact printed log lines, used to see how often a scene was loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	static int Count(string line) { return UnityHost.Printed.Count(l => l == line); }

	[Fact]
	public void The_countdown_shows_3_2_1_go_then_the_race_starts_in_the_fifth_second()
	{
		UnityHost.Load(3);
		// The labels are checked at 0.5, 1.5, 2.5 and 3.5 seconds with the race still off; it
		// turns on by 4.5 seconds.
		string[] countdown = { "33", "22", "11", "Go" };
		for (int second = 0; second < 4; second++)
		{
			Play(second == 0 ? "wait 0.5" : "wait 1");
			Assert.True(Drawn("Label 576,216,128,129.6 " + countdown[second]), countdown[second]);
			Assert.False(PlayerCar_Script.Race);
		}
		Play("wait 1");
		Assert.True(PlayerCar_Script.Race);
	}

	[Fact]
	public void The_clock_runs_while_racing_ticks_in_the_last_five_seconds_and_ends_the_race_at_the_limit()
	{
		UnityHost.Load(3);
		Play("wait 14.2");
		// At 14.2 seconds the pause label carries BT: 00:50 and the clock reads 00:10.
		Assert.True(Drawn("Label 1062.4,144,180,59.8 Pause \"BT: 00:50\""));
		Assert.True(Drawn("\"00:10\""));
		// Running past the limit plays TickTock five times, then stops time with game over and the
		// clock at 00:00.
		Play("wait 51");
		Assert.Equal(5, UnityHost.OneShots.Count(clip => clip == "TickTock"));
		Assert.True(GameGUI.gameOver);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Drawn("\"00:00\""));
		Assert.True(Drawn("Game_Over"));
	}

	[Fact]
	public void Maps_after_the_third_take_the_last_time_limit_in_a_new_run()
	{
		// Scene 6 is the fourth map; with TotalTime at 0, loading it sets the limit to 200, and
		// the race is still running at 6 seconds.
		GameGUI.TotalTime = 0;
		UnityHost.Load(6);
		Play("wait 6");
		Assert.False(GameGUI.gameOver);
		Assert.Equal(200, GameGUI.TotalTime);
	}

	[Fact]
	public void The_needles_turn_with_speed_and_heat_and_the_boost_icon_lights()
	{
		UnityHost.Load(3);
		Play("wait 5", "speed 100", "touch 1050 150 Stationary", "wait 1");
		// At speed 100 the speed needle is drawn at -12 degrees, and the heat needle at
		// temperature * 2.6 - 140, written with at most one decimal.
		Assert.True(Drawn("SpeedNeddle rotated -12"));
		Assert.True(GameGUI.CarTempurature > 0);
		Assert.True(Drawn("TempuratureNeddle rotated " + (GameGUI.CarTempurature * 2.6f - 140).ToString("0.#")));
		// boost_h shows while the boost touch is held, and boost_n after it ends.
		Assert.True(Drawn("boost_h"));
		Play("touch 1050 150 Ended");
		Assert.True(Drawn("boost_n"));
	}

	[Fact]
	public void Pause_stops_the_race_until_resume_and_offers_restart_and_menu()
	{
		UnityHost.Load(3);
		// The pause button stops time and the race, and the next frame requests a Unity ad.
		Play("wait 5", "click 1190 70");
		Assert.True(Drawn("Paused"));
		Assert.Equal((0f, false), (Time.timeScale, PlayerCar_Script.Race));
		Play("wait 0.02");
		Assert.Contains("Unity ad", AdsManager.Instance.Shown);
		// Resume restores a time scale of 1 and racing.
		Play("click 390 430");
		Assert.Equal((1f, true), (Time.timeScale, PlayerCar_Script.Race));

		// Pausing again with Escape requests a Heyzap ad.
		Play("key Escape", "wait 0.02");
		Assert.True(Drawn("Paused"));
		Assert.Contains("Heyzap ad", AdsManager.Instance.Shown);
		// Restart reloads scene 3, seen as a second load line; the menu button then leads to scene
		// 1.
		Play("click 640 430");
		Assert.Equal(2, Count("Scene 3 \"Level1\" loaded"));
		Play("key Escape", "click 900 430");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void The_game_over_screen_asks_for_one_interstitial_and_offers_restart_and_menu()
	{
		UnityHost.Load(3);
		// After 66 seconds the race has timed out, and the game-over screen, though drawn over
		// many frames, requests only one interstitial.
		Play("wait 66");
		Assert.Equal(1, AdsManager.Instance.Shown.Count(ad => ad == "interstitial"));
		// Restart reloads the level and clears gameOver.
		Play("click 500 430");
		Assert.Equal(2, Count("Scene 3 \"Level1\" loaded"));
		Assert.False(GameGUI.gameOver);
		Play("wait 66", "click 800 430");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Crossing_the_finish_line_completes_the_level_and_next_unlocks_the_next_map()
	{
		PlayerPrefs.SetInt("HighestLevelAchieved", 1);
		UnityHost.Load(3);
		// Finishing at 7 seconds stores a best time for map 1 of 0 minutes and 2.9 to 3 seconds.
		Play("wait 7", "finish", "wait 0.1");
		Assert.True(GameGUI.gameWin);
		Assert.True(Drawn("Level-Complete"));
		Assert.Equal(new[] { "Unity ad" }, AdsManager.Instance.Shown);
		Assert.Equal(0, PlayerPrefs.GetFloat("Minute1"));
		Assert.InRange(PlayerPrefs.GetFloat("Second1"), 2.9f, 3);
		// Next raises progress from 1 to 2 and loads scene 4, the second map.
		Play("click 390 430");
		Assert.Equal(2, PlayerPrefs.GetInt("HighestLevelAchieved"));
		Assert.Equal(4, Application.loadedLevel);

		// On the second map, restart reloads scene 4 and the menu button leads to scene 1 without
		// raising progress again.
		Play("wait 7", "finish", "click 640 430");
		Assert.Equal(2, Count("Scene 4 \"Level2\" loaded"));
		Play("wait 7", "finish", "click 900 430");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("HighestLevelAchieved"));
	}

	[Fact]
	public void Next_unlocks_only_the_map_after_the_one_won_and_after_the_last_goes_to_the_main_menu()
	{
		PlayerPrefs.SetInt("HighestLevelAchieved", 4);
		UnityHost.Load(3);
		// Next sets progress to one past the map won, so map 2 gives 3, and it does not lower
		// progress: winning map 1 with 4 stored leaves 4.
		Play("wait 7", "finish", "click 390 430");
		Assert.Equal(4, PlayerPrefs.GetInt("HighestLevelAchieved"));
		PlayerPrefs.SetInt("HighestLevelAchieved", 0);
		Play("wait 7", "finish", "click 390 430");
		Assert.Equal(3, PlayerPrefs.GetInt("HighestLevelAchieved"));

		PlayerPrefs.SetInt("HighestLevelAchieved", 6);
		// Winning the last map, scene 8, sends Next to the main menu and leaves progress at 6.
		UnityHost.Load(8);
		Play("wait 7", "finish", "click 390 430");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(6, PlayerPrefs.GetInt("HighestLevelAchieved"));
	}

	[Fact]
	public void The_finish_line_counts_only_during_the_race_and_keeps_the_faster_best_time()
	{
		UnityHost.Load(3);
		// A finish at 2 seconds, still in the countdown, is ignored.
		Play("wait 2", "finish");
		Assert.False(GameGUI.gameWin);
		// A stored best of 1 second is faster than the new time, so it is kept.
		PlayerPrefs.SetFloat("Second1", 1);
		Play("wait 5", "finish");
		Assert.True(GameGUI.gameWin);
		Assert.Equal(1, PlayerPrefs.GetFloat("Second1"));

		GameGUI.gameWin = false;
		// Scene 6 stores its time under Second4.
		UnityHost.Load(6);
		Play("wait 5", "finish");
		Assert.True(PlayerPrefs.GetFloat("Second4") > 0);
		GameGUI.gameWin = false;
		UnityHost.Load(7);
		Play("wait 5", "finish");
		Assert.Equal(0, PlayerPrefs.GetFloat("Second5"));
	}
}
