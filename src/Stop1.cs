/*
 * Spawns four civilians at a stop chosen by the saved level number and, once the player enters
 * this trigger, walks them toward the player. Start fills the four-slot array from the level's
 * fixed coordinates and caches the player object. OnTriggerEnter switches both tagged cameras to
 * Toview, hides and disarms this trigger, pins the player's horizontal movement and sets the run
 * flag. From then on, Update steers every remaining civilian toward the player each frame.
 */
using UnityEngine;

public class Stop1 : MonoBehaviour {
	/// <summary>
	/// Set only by OnTriggerEnter and never cleared, so once the player arrives the civilians keep
	/// moving every frame.
	/// </summary>
	private bool run;
	/// <summary>
	/// Four slots: indices 0 and 1 hold civilian clones, and 2 and 3 hold civilian1 clones. A slot
	/// stays null when the level number matches no branch below.
	/// </summary>
	private GameObject[] go;
	public GameObject civilian;
	public GameObject civilian1;
	private GameObject player;
	// Use this for initialization
	void Start () {
			go=new GameObject[4];
		// PlayerPrefs.GetInt returns 0 for a key never saved, so any level outside 1 to 10,
		// including an unset key, spawns nobody, and Update later skips every null slot. Each
		// level places its four civilians one unit apart on a diagonal; level 1, for example, runs
		// from (780, 100, 874) to (783, 100, 877).
		if (PlayerPrefs.GetInt("LevelNumber") == 1) {
						go [0] = Instantiate (civilian, new Vector3 (780f, 100f, 874f), Quaternion.identity);
						go [1] = Instantiate (civilian, new Vector3 (781f, 100f, 875f), Quaternion.identity);
						go [2] = Instantiate (civilian1, new Vector3 (782f, 100f, 876f), Quaternion.identity);
						go [3] = Instantiate (civilian1, new Vector3 (783f, 100f, 877f), Quaternion.identity);
								}
		if (PlayerPrefs.GetInt("LevelNumber") == 2) {
			go [0] = Instantiate (civilian, new Vector3 (721f, 100f, 701f), Quaternion.identity);
			go [1] = Instantiate (civilian, new Vector3 (722f, 100f, 702f), Quaternion.identity);
			go [2] = Instantiate (civilian1, new Vector3 (723f, 100f, 703f), Quaternion.identity);
			go [3] = Instantiate (civilian1, new Vector3 (724f, 100f, 704f), Quaternion.identity);
		}
		if (PlayerPrefs.GetInt("LevelNumber") == 3) {
			go [0] = Instantiate (civilian, new Vector3 (591f, 100f, 516f), Quaternion.identity);
			go [1] = Instantiate (civilian, new Vector3 (592f, 100f, 517f), Quaternion.identity);
			go [2] = Instantiate (civilian1, new Vector3 (593f, 100f, 518f), Quaternion.identity);
			go [3] = Instantiate (civilian1, new Vector3 (594f, 100f, 519f), Quaternion.identity);
		}
		if (PlayerPrefs.GetInt("LevelNumber") == 4) {
			go [0] = Instantiate (civilian, new Vector3 (346f, 100f, 471f), Quaternion.identity);
			go [1] = Instantiate (civilian, new Vector3 (347f, 100f, 472f), Quaternion.identity);
			go [2] = Instantiate (civilian1, new Vector3 (348f, 100f, 473f), Quaternion.identity);
			go [3] = Instantiate (civilian1, new Vector3 (349f, 100f, 474f), Quaternion.identity);
		}
		if (PlayerPrefs.GetInt("LevelNumber") == 5) {
			go [0] = Instantiate (civilian, new Vector3 (231f, 100f, 644f), Quaternion.identity);
			go [1] = Instantiate (civilian, new Vector3 (232f, 100f, 645f), Quaternion.identity);
			go [2] = Instantiate (civilian1, new Vector3 (233f, 100f, 646f), Quaternion.identity);
			go [3] = Instantiate (civilian1, new Vector3 (234f, 100f, 647f), Quaternion.identity);
		}
		if (PlayerPrefs.GetInt("LevelNumber") == 6) {
			go [0] = Instantiate (civilian, new Vector3 (132f, 100f, 874f), Quaternion.identity);
			go [1] = Instantiate (civilian, new Vector3 (133f, 100f, 875f), Quaternion.identity);
			go [2] = Instantiate (civilian1, new Vector3 (131f, 100f, 876f), Quaternion.identity);
			// Level 6 breaks the diagonal pattern: x goes 132, 133, 131, 132 while z still climbs
			// by one.
			go [3] = Instantiate (civilian1, new Vector3 (132f, 100f, 877f), Quaternion.identity);
		}
		if (PlayerPrefs.GetInt("LevelNumber") == 7) {
			go [0] = Instantiate (civilian, new Vector3 (390f, 100f, 1061f), Quaternion.identity);
			go [1] = Instantiate (civilian, new Vector3 (391f, 100f, 1062f), Quaternion.identity);
			go [2] = Instantiate (civilian1, new Vector3 (392f, 100f, 1063f), Quaternion.identity);
			go [3] = Instantiate (civilian1, new Vector3 (393f, 100f, 1064f), Quaternion.identity);
		}
		if (PlayerPrefs.GetInt("LevelNumber") == 8) {
			go [0] = Instantiate (civilian, new Vector3 (538f, 100f, 1242f), Quaternion.identity);
			go [1] = Instantiate (civilian, new Vector3 (539f, 100f, 1243f), Quaternion.identity);
			go [2] = Instantiate (civilian1, new Vector3 (540f, 100f, 1244f), Quaternion.identity);
			go [3] = Instantiate (civilian1, new Vector3 (541f, 100f, 1245f), Quaternion.identity);
		}
		if (PlayerPrefs.GetInt("LevelNumber") == 9) {
			go [0] = Instantiate (civilian, new Vector3 (762f, 100f, 1227f), Quaternion.identity);
			go [1] = Instantiate (civilian, new Vector3 (763f, 100f, 1228f), Quaternion.identity);
			go [2] = Instantiate (civilian1, new Vector3 (764f, 100f, 1229f), Quaternion.identity);
			go [3] = Instantiate (civilian1, new Vector3 (765f, 100f, 1230f), Quaternion.identity);
		}
		if (PlayerPrefs.GetInt("LevelNumber") == 10) {
			go [0] = Instantiate (civilian, new Vector3 (778f, 100f, 1063f), Quaternion.identity);
			go [1] = Instantiate (civilian, new Vector3 (779f, 100f, 1064f), Quaternion.identity);
			go [2] = Instantiate (civilian1, new Vector3 (780f, 100f, 1065f), Quaternion.identity);
			go [3] = Instantiate (civilian1, new Vector3 (781f, 100f, 1066f), Quaternion.identity);
		}
			// Cached once here; Update reads this reference every frame after run is set.
			player = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {

		// Nothing moves until the trigger has fired.
		if (go!=null&&run==true) {
			// A Unity object tests false when it has been destroyed as well as when it is null, so
			// a removed civilian is skipped without error.
			if(go [0]){
				go [0].GetComponent <Animator>().SetBool("walk",true);
				go[0].transform.LookAt(player.transform.position);
				// Lerp with t = deltaTime / 4 closes a fixed share of the remaining gap each
				// frame, so the civilian slows as it nears the player and never lands exactly on
				// it. At 60 frames per second t is about 0.0042, so a 10-unit gap shrinks by
				// roughly 0.04 units that frame. The y axis is interpolated too, which pulls the
				// civilian toward the player's height.
				go [0].transform.position = new Vector3 (Mathf.Lerp (go [0].transform.position.x, player.transform.position.x, Time.deltaTime / 4), Mathf.Lerp (go [0].transform.position.y, player.transform.position.y, Time.deltaTime / 4), Mathf.Lerp (go [0].transform.position.z, player.transform.position.z, Time.deltaTime / 4));
			}
			if(go [1]){
				go [1].GetComponent <Animator>().SetBool("walk",true);
				go[1].transform.LookAt(player.transform.position);
				go [1].transform.position = new Vector3 (Mathf.Lerp (go [1].transform.position.x, player.transform.position.x, Time.deltaTime / 4), Mathf.Lerp (go [1].transform.position.y, player.transform.position.y, Time.deltaTime / 4), Mathf.Lerp (go [1].transform.position.z, player.transform.position.z, Time.deltaTime / 4));
			}
			if(go [2]){
				go [2].GetComponent <Animator>().SetBool("walk",true);
				go[2].transform.LookAt(player.transform.position);
				go [2].transform.position = new Vector3 (Mathf.Lerp (go [2].transform.position.x, player.transform.position.x, Time.deltaTime / 4), Mathf.Lerp (go [2].transform.position.y, player.transform.position.y, Time.deltaTime/ 4), Mathf.Lerp (go [2].transform.position.z, player.transform.position.z, Time.deltaTime / 4));
			}
			if(go [3]){
				go [3].GetComponent <Animator>().SetBool("walk",true);
				go[3].transform.LookAt(player.transform.position);
				go [3].transform.position = new Vector3 (Mathf.Lerp (go [3].transform.position.x, player.transform.position.x, Time.deltaTime / 4), Mathf.Lerp (go [3].transform.position.y, player.transform.position.y, Time.deltaTime/ 4), Mathf.Lerp (go [3].transform.position.z, player.transform.position.z, Time.deltaTime / 4));
			}
	}
	}
	
	void OnTriggerEnter (Collider other)
	{
		// Only the object tagged Player starts the sequence; any other collider is ignored.
		if (other.gameObject.tag == "Player") 
		{
			// The main and left cameras both stop the RCCCarCamera behaviour and enable Toview.
			// Each camera is looked up again by tag on every call.
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().enabled=false;
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Toview>().enabled=true;
			GameObject.FindGameObjectWithTag ("leftcam").GetComponent<RCCCarCamera>().enabled = false;
			GameObject.FindGameObjectWithTag ("leftcam").GetComponent<Toview>().enabled = true;
			// Disabling this collider makes the trigger fire at most once, and hiding the renderer
			// removes the stop marker from view.
			this.gameObject.GetComponent<BoxCollider>().enabled=false;
			this.gameObject.GetComponent<MeshRenderer>().enabled=false;
			// Freezes X and Z position and all rotation on the entering Rigidbody, leaving only
			// vertical movement, so the player stays at the stop while the civilians approach.
			other.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
			print("Stop1");
				
					// Arms the per-frame walk toward the player in Update.
					run=true;
		}
	}
}
