/*
 * Moves this object through the path transforms in order at speed units per second. On reaching
 * index 2 it enables RCCCarCamera and disables itself.
 */
using UnityEngine;

public class path_follower : MonoBehaviour
{
	
	public Transform[] path;	
	public int currentPath;
	public float speed = 0.2f;
	public float reachDist = 1.0f;
	bool is_move = true;

	// Use this for initialization
	void Start ()
	{
		is_move = true;
		currentPath = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (is_move) {
			// Distance is taken before this frame's step, so the index advances one frame later.
			// Path needs at least one entry, since index 0 is read before any length check.
			float dist = Vector3.Distance (path [currentPath].position, transform.position);
			transform.position = Vector3.MoveTowards (transform.position, path [currentPath].position, Time.deltaTime * speed);
		
			if (dist <= reachDist) {
				currentPath++;
			}
			if (currentPath >= path.Length) {
				is_move = false;
			}
			if (currentPath == 2) {
					gameObject.GetComponent<RCCCarCamera> ().enabled = true;
					gameObject.GetComponent<path_follower> ().enabled = false;
				}
		}
	}
}
