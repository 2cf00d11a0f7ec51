/*
 * Makes this object follow the target's x and z each frame while keeping its own height. It ends
 * the run when a collider tagged Player enters its trigger.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	public GameObject Target;
	public static bool gameOver;

	// Update is called once per frame
	void Update () {
		Vector3 pos = Target.transform.position;
		transform.position = new Vector3(pos.x, transform.position.y, pos.z);
		// Once the static flag is set, here or by another script, the player's velocity and speed
		// cap are zeroed every frame, so movement stops.
		if (gameOver) {
			GameObject player = GameObject.FindWithTag("Player");

			if (player == null) {
				Debug.Log ("Player not found");
				return;
			}
			PlayerMovement movement = player.GetComponent<PlayerMovement> ();
			movement.velocity = Vector3.zero;
			movement.maxVelocity = 0;
		}
	}
	void OnTriggerEnter2D(Collider2D collider){
		if (collider.tag.Contains("Player")) {
			gameOver = true;
		}
	}
}
