/*
 * Initializes StartApp and preloads an ad; Show_Startapp displays it, then loads the next one.
 */
using UnityEngine;
using StartApp;

public class startapp : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartAppWrapper.init();
		StartAppWrapper.loadAd();
	}
	public void Show_Startapp()
	{
		StartAppWrapper.showAd();
		StartAppWrapper.loadAd ();
	}
}
