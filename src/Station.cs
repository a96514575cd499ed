/*
 * Ends a level when an object tagged "back" enters this trigger. The object is destroyed and
 * EndingScreen is marked as a win. Levels up to 9 go to the ending screen and advance LevelNumber,
 * while level 10 returns to PlayScreen. The player's rigidbody is then unfrozen and both cameras
 * switch from Toview back to RCCCarCamera.
 */
using UnityEngine;

public class Station : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider other){

		if (other.gameObject.tag == "back") {
			Destroy(other.gameObject);
			EndingScreen.win = true;
			EndingScreen.fail = false;
			if(PlayerPrefs.GetInt("LevelNumber") <= 9){
				PlayerPrefs.SetInt("winorretry" , 1);
				Application.LoadLevel ("EndingScreen");

				// This still runs because the scene switch happens at the end of the frame. For
				// example, LevelNumber 3 becomes 4.
				PlayerPrefs.SetInt("LevelNumber" , PlayerPrefs.GetInt("LevelNumber")+1);

			}else if(PlayerPrefs.GetInt("LevelNumber") == 10){
				Application.LoadLevel ("PlayScreen");
				PlayerPrefs.SetInt("LevelNumber" , PlayerPrefs.GetInt("LevelNumber") );

			}

			// Each lookup needs its tagged object to exist in the scene.
			GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<RCCCarCamera> ().enabled = true;
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Toview> ().enabled = false;

			GameObject.FindGameObjectWithTag ("leftcam").GetComponent<RCCCarCamera> ().enabled = true;
			GameObject.FindGameObjectWithTag ("leftcam").GetComponent<Toview> ().enabled = false;


		}

	}

}
