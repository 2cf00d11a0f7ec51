/*
 * Keeps this object six units ahead of the target on x at each physics step, leaving its own y and
 * z unchanged.
 */
using UnityEngine;

public class PlayerFollow : MonoBehaviour {

	public Transform target;

	void Start () {
	}
	
	void Update () {

	}

	void FixedUpdate () {
		Vector3 targetsPos = target.position;
		transform.position = new Vector3 (targetsPos.x+6, transform.position.y, transform.position.z);
	}
}
