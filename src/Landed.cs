/*
 * Marks the player grounded on contact. It plays the landing sound only when a jump ends, and
 * skips it during the first second after load.
 */
using UnityEngine;

public class Landed : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D col){
		if (col.collider.tag.Contains ("Player")) {
			if (PlayerMovement.inAir){
				GameObject anim = GameObject.FindGameObjectWithTag("Anim");
				if (Time.timeSinceLevelLoad > 1)
					anim.audio.Play();
			}
			PlayerMovement.inAir = false;
		}
	}
}
