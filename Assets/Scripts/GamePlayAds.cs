/*
 * Checks a PlayerPrefs flag every frame and shows the matching AdsManager ad when it is 1, 2 or 3,
 * then resets it to 0 so each request shows once.
 */
using UnityEngine;

public class GamePlayAds : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (PlayerPrefs.GetInt("Showads") == 1)
        {
            AdsManager.Instance.ShowUnityadd();
            PlayerPrefs.SetInt("Showads", 0);
            Debug.Log("unity ka add");
        }

        // Earlier branches set the flag to 0, so later checks fail and at most one ad shows per
        // frame.
        if (PlayerPrefs.GetInt("Showads") == 2)
        {
            AdsManager.Instance.ShowInterstitial();
            PlayerPrefs.SetInt("Showads", 0);
            Debug.Log("intestine ka add");
        }

        if (PlayerPrefs.GetInt("Showads") == 3)
        {
            AdsManager.Instance.ShowHeyzapp();
            PlayerPrefs.SetInt("Showads", 0);
            Debug.Log("Heyzap ka add");
        }
	}
}
