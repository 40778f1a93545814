/*
 * Checks the GameControl singleton: score and coins add up, and ResetGameData clears them and
 * restores the active track, while the chosen car and speed limits survive. It also checks that
 * the font-size helper gives the same result through GameControl and Maps.
 */
using UnityEngine;
using Xunit;

public class GameControlTests : GameTest
{
	[Fact]
	public void Instance_keeps_score_coins_car_and_limits_and_reset_clears_only_the_run()
	{
		// GetInstance must return the same object each time, so state set through one reference is
		// seen by all.
		GameControl game = GameControl.GetInstance();
		Assert.Same(game, GameControl.GetInstance());
		game.ResetGameData();
		game.AddScore(5);
		game.AddScore(7);
		// One AddCoins call adds 10.
		game.AddCoins();
		game.SetPlayer("RoadRunner");
		game.SetSpeedLimits(120, 140);
		GameControl.ActiveTrack = "Track9";
		Assert.Equal(12, game.GetScore());
		Assert.Equal(10, GameControl.coins);
		Assert.Equal(120, game.Speed);

		game.ResetGameData();
		Assert.Equal(0, game.GetScore());
		Assert.Equal(0, GameControl.coins);
		Assert.Equal("Track2_1", GameControl.ActiveTrack);
		Assert.Equal("RoadRunner", GameControl.PlayerCar);
		Assert.Equal((120, 140), (GameControl.NormalSpeed, GameControl.TopSpeed));
	}

	[Fact]
	public void Font_size_is_the_shorter_screen_side_over_the_ratio()
	{
		UnityHost.Load(2);
		// With ratio 20 the size is 36, which follows from a shorter screen side of 720 on the
		// test host.
		Assert.Equal(36, GameControl.GetFontSize(20));
		Assert.Equal(36, Find<Maps>("Maps").GetFontSize(20));
	}
}
