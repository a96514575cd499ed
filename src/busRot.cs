/*
 * Spins this object about negative X by 50 degrees per frame unless its grandparent's PAthFollow
 * sets pauseTyre.
 */
using UnityEngine;

public class busRot : MonoBehaviour {
	private float speed = 50f;
	void LateUpdate () {

		if (!gameObject.transform.parent.gameObject.transform.parent.gameObject.GetComponent<PAthFollow>().pauseTyre) {
			transform.Rotate (speed*-Vector3.right);

		}
	}
}
