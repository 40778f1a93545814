// Stand-in for the ad networks' manager: it prints and remembers which ad would show. No ad is fetched.
using System.Collections.Generic;
using UnityEngine;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();
	public readonly List<string> Shown = new List<string>();

	void Show(string ad)
	{
		Shown.Add(ad);
		UnityHost.Print("Ad: " + ad);
	}

	public void ShowBannnerAtTop() { Show("banner at top"); }
	public void ShowInterstitial() { Show("interstitial"); }
	public void ShowUnityadd() { Show("Unity ad"); }
	public void ShowHeyzapp() { Show("Heyzap ad"); }
}
