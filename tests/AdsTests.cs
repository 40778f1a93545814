/*
 * Checks which ads the menus request, read from the list AdsManager records, and how the Showads
 * preference picks a single ad and is then cleared back to 0.
 */
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
	[Fact]
	public void The_main_menu_asks_for_the_top_banner_then_an_interstitial()
	{
		UnityHost.Load(1);
		UnityHost.Frame();
		Assert.Equal(new[] { "banner at top", "interstitial" }, AdsManager.Instance.Shown);
	}

	[Fact]
	public void The_showads_flag_picks_one_ad_once_and_goes_back_to_0()
	{
		UnityHost.Load(2);
		UnityHost.Frame();
		AdsManager.Instance.Shown.Clear();
		// Flags 1, 2 and 3 each add one ad, in that order; 4 matches none, so nothing is added and
		// 4 stays stored.
		foreach (int flag in new[] { 1, 2, 3, 4 })
		{
			PlayerPrefs.SetInt("Showads", flag);
			Play("wait 0.04");
		}
		Assert.Equal(new[] { "Unity ad", "interstitial", "Heyzap ad" }, AdsManager.Instance.Shown);
		Assert.Equal(4, PlayerPrefs.GetInt("Showads"));
		PlayerPrefs.SetInt("Showads", 3);
		Play("wait 0.02");
		Assert.Equal(0, PlayerPrefs.GetInt("Showads"));
	}
}
