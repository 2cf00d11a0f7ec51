/*
 * Moves any collider entering this trigger 115 units further along x, placing it ahead again.
 */
using UnityEngine;

public class bgLooper : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D collider){
		Vector3 pos = collider.transform.position;
		collider.transform.position = new Vector3(pos.x + 115, pos.y, pos.z);
	}

}
