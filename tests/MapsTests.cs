/*
 * Checks the map-selection scene. On opening it requests an ad, follows the music preference,
 * draws six maps and stores progress 1. Locked maps ignore clicks, open maps load their race
 * scene, and back or Escape return to the main menu.
 */
using UnityEngine;
using Xunit;

public class MapsTests : GameTest
{
	[Fact]
	public void Opening_the_maps_asks_for_an_ad_draws_the_maps_and_stores_progress_1()
	{
		PlayerPrefs.SetString("MusicOn", "False");
		UnityHost.Load(2);
		UnityHost.Frame();
		Assert.Contains("heyzap ka ad", UnityHost.Printed);
		Assert.True(AudioListener.pause);
		foreach (string texture in new[] { "dirt_rally_menu", "mapsTittle", "back", "map1", "map2", "map3", "map4", "map5", "map6" })
			Assert.True(Drawn(texture), texture);
		Assert.Equal(1, PlayerPrefs.GetInt("HighestLevelAchieved"));
	}

	[Fact]
	public void A_locked_map_does_nothing_and_an_open_map_loads_its_race()
	{
		PlayerPrefs.SetInt("HighestLevelAchieved", 1);
		UnityHost.Load(2);
		Play("click 600 300", "wait 0.02");
		// With progress 1 the second map is locked, so the click plays no sound and the scene
		// stays at 2.
		Assert.True(Drawn("Box 524.8,259.2,230.4,122.4 lock"));
		Assert.Equal(2, Application.loadedLevel);
		Assert.DoesNotContain("click", UnityHost.OneShots);

		Play("click 300 300");
		Assert.True(Drawn("LOADING"));
		Assert.Contains("click", UnityHost.OneShots);
		// The first map's race is scene 3.
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void Progress_6_opens_every_map()
	{
		PlayerPrefs.SetInt("HighestLevelAchieved", 6);
		UnityHost.Load(2);
		Play("wait 0.02");
		Assert.False(Drawn("lock"));
		Play("click 900 480");
		// With every map open, the sixth map loads scene 8, so maps 1 to 6 are scenes 3 to 8.
		Assert.Equal(8, Application.loadedLevel);
	}

	[Fact]
	public void Back_and_escape_return_to_the_main_menu()
	{
		UnityHost.Load(2);
		Play("click 100 620");
		Assert.Equal(1, Application.loadedLevel);
		UnityHost.Load(2);
		Play("key Escape");
		Assert.Equal(1, Application.loadedLevel);
	}
}
