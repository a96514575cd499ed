/*
 * On start, launches Heyzap, initializes Unity Ads if it is not already initialized, then shows a
 * Unity Ads ad if one is ready and a Heyzap interstitial otherwise.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsFunc : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID",HeyzapAds.FLAG_NO_OPTIONS);
		if(Advertisement.isInitialized==false)
		  {
           		 Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
	      }
	    if(Advertisement.isReady())
		  {
            Advertisement.Show();
          }else{
			HZInterstitialAd.show("default");
		}
	}
}
