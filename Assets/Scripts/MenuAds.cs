using UnityEngine;

/// <summary>
/// Runs once when the menu scene's object starts; requests ads.
/// </summary>
public class MenuAds : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log ("shurro ka add");
	AdsManager.Instance.ShowBannnerAtTop();
			
				// Requested after the banner, so both may show together.
				AdsManager.Instance.ShowInterstitial();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
