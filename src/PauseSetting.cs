/*
 * Runs the in-game pause, quit-confirm, restart and return-to-menu flow. Escape freezes time and
 * shows the quit canvas, while pause shows an interstitial ad, freezes time and swaps the driving
 * HUD canvas for the pause canvas. Every button handler plays the click sound only when the
 * SoundOnOff preference is 0, and restores time before it reloads a scene or hides a canvas.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PauseSetting : MonoBehaviour {
	public Canvas RCCCanvas;
	public Canvas pauseCanvas;
	public Canvas QuitCanvas;
	public AudioSource button;


	// Use this for initialization
	void Start () {
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

		// Guarding with isInitialized avoids initializing Unity Ads a second time when this scene
		// is loaded again.
		if (!Advertisement.isInitialized)
		{
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		}

	}
	void Update () {
		if (Input.GetKey ("escape")) {
			Time.timeScale = 0f;
	
			QuitCanvas.enabled = true;
		
		}
			
		
	}




	public void pause(){
		// Unity Ads is tried first, and the Heyzap interstitial is shown only when no Unity ad is
		// ready.
		if (Advertisement.isReady()) Advertisement.Show(); 
		else
		{
			HZInterstitialAd.show ("default");
		}
        if (PlayerPrefs.GetInt ("SoundOnOff") == 0 ) {
		   button.Play ();
		}

		Time.timeScale = 0f;
		RCCCanvas.enabled = false;
		pauseCanvas.enabled = true;


	}
	public void Restart(){
        if (PlayerPrefs.GetInt ("SoundOnOff") == 0 ) {
		   button.Play ();
		}

		// Time.timeScale is global and survives scene loads, so without this reset a level
		// restarted from pause would stay frozen.
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}
	public void Resume(){
        if (PlayerPrefs.GetInt ("SoundOnOff") == 0 ) {
		   button.Play ();
		}

		Time.timeScale = 1;
		RCCCanvas.enabled=true;
		pauseCanvas.enabled = false;
	}
	public void MainMenu(){
        if (PlayerPrefs.GetInt ("SoundOnOff") == 0 ) {
		   button.Play ();
		}

		Time.timeScale = 1;

		// MainMenu and YesBtn both raise this flag before loading PlayScreen.
		PlayerPrefs.SetInt ("DestroyBackground", 1);
		Application.LoadLevel ("PlayScreen");
	}
	public void YesBtn(){
        if (PlayerPrefs.GetInt ("SoundOnOff") == 0 ) {
		   button.Play ();
		}

		Time.timeScale = 1f;
		PlayerPrefs.SetInt ("DestroyBackground", 1);

		Application.LoadLevel ("PlayScreen");
	}
	public void NoBtn(){
        if (PlayerPrefs.GetInt ("SoundOnOff") == 0 ) {
		   button.Play ();
		}
		Time.timeScale = 1f;
		// Only the quit canvas is hidden, because the escape path never disabled the HUD.
		QuitCanvas.enabled = false;

	}
}
