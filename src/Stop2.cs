/*
 * Once an earlier stop has been cleared, this trigger spawns four civilians beside the player and
 * walks them to a station object. OnTriggerEnter checks that gate, switches both tagged cameras to
 * Toview, hides and disarms this trigger and freezes the player's horizontal movement. It then
 * fills the four slots allocated in Start and starts their walk animation. After that, Update
 * eases each surviving civilian toward the station every frame.
 */
using UnityEngine;

public class Stop2 : MonoBehaviour {
	/// <summary>
	/// Set once in OnTriggerEnter after the civilians are spawned, and never cleared.
	/// </summary>
	private bool run1;
	private GameObject[] go1;
	public GameObject civilian;
	public GameObject civilian1;
	public GameObject station;
	// Use this for initialization
	void Start () {
		go1 = new GameObject[4];
	}
	
	// Update is called once per frame
	void Update () {
		// The walk animation is not set here; it was switched on once at spawn, and this loop only
		// re-aims and moves each clone.
		if (go1!=null&&run1==true) {
			if(go1 [0]){
				go1[0].transform.LookAt(station.transform.position);
				go1 [0].transform.position = new Vector3 (Mathf.Lerp (go1 [0].transform.position.x, station.transform.position.x, Time.deltaTime / 4), Mathf.Lerp (go1 [0].transform.position.y, station.transform.position.y, Time.deltaTime / 4), Mathf.Lerp (go1 [0].transform.position.z, station.transform.position.z, Time.deltaTime / 4));
			}
			if(go1 [1]){
				go1[1].transform.LookAt(station.transform.position);
				go1 [1].transform.position = new Vector3 (Mathf.Lerp (go1 [1].transform.position.x, station.transform.position.x, Time.deltaTime / 4), Mathf.Lerp (go1 [1].transform.position.y, station.transform.position.y, Time.deltaTime / 4), Mathf.Lerp (go1 [1].transform.position.z, station.transform.position.z, Time.deltaTime / 4));
			}
			if(go1 [2]){
				go1[2].transform.LookAt(station.transform.position);
				go1 [2].transform.position = new Vector3 (Mathf.Lerp (go1 [2].transform.position.x, station.transform.position.x, Time.deltaTime / 4), Mathf.Lerp (go1 [2].transform.position.y, station.transform.position.y, Time.deltaTime / 4), Mathf.Lerp (go1 [2].transform.position.z, station.transform.position.z, Time.deltaTime / 4));
			}
			if(go1 [3]){
				go1[3].transform.LookAt(station.transform.position);
				go1 [3].transform.position = new Vector3 (Mathf.Lerp (go1 [3].transform.position.x, station.transform.position.x, Time.deltaTime / 4), Mathf.Lerp (go1 [3].transform.position.y, station.transform.position.y, Time.deltaTime / 4), Mathf.Lerp (go1 [3].transform.position.z, station.transform.position.z, Time.deltaTime / 4));
			}
		}
	}
	void OnTriggerEnter (Collider other)
	{
		// Gate: proceeds only after the BoxCollider on child Cube S1 of the B1-tagged object has
		// been disabled, the same change Stop1 makes to its own collider when the player reaches
		// it. This check runs before the Player tag test, so it is evaluated for every entering
		// collider.
		if (GameObject.FindGameObjectWithTag ("B1").transform.FindChild ("Cube S1").GetComponent<BoxCollider>().enabled==false)
		{
				if (other.gameObject.tag == "Player") 
				{
							GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().enabled=false;
							GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Toview>().enabled=true;
							GameObject.FindGameObjectWithTag ("leftcam").GetComponent<RCCCarCamera>().enabled = false;
							GameObject.FindGameObjectWithTag ("leftcam").GetComponent<Toview>().enabled = true;
							this.gameObject.GetComponent<BoxCollider>().enabled=false;
							this.gameObject.GetComponent<MeshRenderer>().enabled=false;
							GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
							// Clones are placed at the entering player's position, spaced along z
							// at offsets -1, 0, +1 and +2, alternating civilian1 and civilian
							// prefabs.
							go1 [0] = Instantiate (civilian1, new Vector3 (other.transform.position.x,other.transform.position.y,other.transform.position.z-1),  Quaternion.identity);
							go1 [1] = Instantiate (civilian, new Vector3 (other.transform.position.x,other.transform.position.y,other.transform.position.z),  Quaternion.identity);
							go1 [2] = Instantiate (civilian1, new Vector3 (other.transform.position.x,other.transform.position.y,other.transform.position.z+1),  Quaternion.identity);
							go1 [3] = Instantiate (civilian, new Vector3 (other.transform.position.x,other.transform.position.y,other.transform.position.z+2),  Quaternion.identity);
							// Facing and the walk flag are set once here, right after spawning.
							if(go1 [0]){
								go1[0].transform.LookAt(station.transform.position);
								go1[0].GetComponent <Animator>().SetBool("walk",true);
							}
							if(go1 [1]){
								go1[1].transform.LookAt(station.transform.position);
								go1[1].GetComponent <Animator>().SetBool("walk",true);
							}
							if(go1 [2]){
								go1[2].transform.LookAt(station.transform.position);
								go1[2].GetComponent <Animator>().SetBool("walk",true);
							}
							if(go1 [3]){
								go1[3].transform.LookAt(station.transform.position);
								go1[3].GetComponent <Animator>().SetBool("walk",true);
							}
							// Starts the per-frame movement toward the station in Update.
							run1=true;
				}
		}
	}
}
