/*
 * Controls the menu scene by switching which canvas is enabled. The loading canvas shows for 8
 * seconds, then the start canvas, which leads to level selection. The sound setting lives in the
 * SoundOnOff preference: 0 means on, so clicks play and the soundon icon shows, and 1 means off.
 * Escape hides every other canvas and shows the quit prompt, whose buttons either quit the
 * application or return to the start canvas.
 */
using UnityEngine;




using UnityEngine.UI;


public class PlayScreen : MonoBehaviour
{
	public Canvas StartCanvas;
	public Canvas LevelCanvas;
	public Canvas QuitCanvas;
	public Canvas LoadingCanvas;
	public Canvas BusCanvas;
	/// <summary>
	/// This is set in Start, but every sound check reads PlayerPrefs instead.
	/// </summary>
	static int SoundOnOff;
	public AudioSource button;

	public GameObject soundon;
	public GameObject soundoff;



	void Start ()
	{

		SoundOnOff = 0;

		// GetInt returns 0 for a missing key, so on first run this stores 0, meaning sound on.
		PlayerPrefs.SetInt ("SoundOnOff", PlayerPrefs.GetInt ("SoundOnOff"));
		// Any stored value other than 0 or 1 leaves both icons in their scene state.
		if (PlayerPrefs.GetInt ("SoundOnOff") == 0) {
			soundon.SetActive (true);
			soundoff.SetActive (false);

		} else if (PlayerPrefs.GetInt ("SoundOnOff") == 1) {
			soundon.SetActive (false);
			soundoff.SetActive (true);

		}


		LoadingCanvas.enabled = true;
		StartCanvas.enabled = false;
		LevelCanvas.enabled = false;
		QuitCanvas.enabled = false;
		BusCanvas.enabled = false;
		// Invoke uses scaled time, so this fires only because PauseSetting resets timeScale to 1
		// before loading this scene.
		Invoke ("func1", 8f);


	}

	void Update ()
	{
		if (Input.GetKey ("escape")) {
			LoadingCanvas.enabled = false;
			StartCanvas.enabled = false;
			LevelCanvas.enabled = false;
			BusCanvas.enabled = false;
			QuitCanvas.enabled = true;

		
		}

			

		
	}

	void func1 ()
	{
		LoadingCanvas.enabled = false;
		StartCanvas.enabled = true;

	}


	public void YesBtn ()
	{
        if (PlayerPrefs.GetInt ("SoundOnOff") == 0 ) {
		   button.Play ();
		}
		Application.Quit ();

	}

	public void NoBtn ()
	{

        if (PlayerPrefs.GetInt ("SoundOnOff") == 0 ) {
		   button.Play ();
		}
		QuitCanvas.enabled = false;

		StartCanvas.enabled = true;

	}



	public void play ()
	{
        if (PlayerPrefs.GetInt ("SoundOnOff") == 0 ) {
		   button.Play ();
		}
		StartCanvas.enabled = false;
		LevelCanvas.enabled = true;



	}

	public void backBtn ()
	{
        if (PlayerPrefs.GetInt ("SoundOnOff") == 0 ) {
		button.Play ();
  }
		StartCanvas.enabled = true;
		LevelCanvas.enabled = false;
	}

	public void MoreGames ()
	{
        if (PlayerPrefs.GetInt ("SoundOnOff") == 0 ) {
		   button.Play ();
		}
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");


	}

	/// <summary>
	/// This toggles the setting. From 0 the click plays first, then the icons swap and 1 is stored.
	/// From 1 the icons swap back silently and 0 is stored.
	/// </summary>
	public void soud(){
        if (PlayerPrefs.GetInt ("SoundOnOff") == 0 ) {
		   button.Play ();
		soundon.SetActive (false);
		soundoff.SetActive (true);

		PlayerPrefs.SetInt ("SoundOnOff", 1);

		} else if (PlayerPrefs.GetInt ("SoundOnOff") == 1) {
			soundon.SetActive (true);
			soundoff.SetActive (false);

			PlayerPrefs.SetInt ("SoundOnOff", 0);

		}
		

	}
}
