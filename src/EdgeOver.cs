/*
 * Raises the shared game-over flag when a collider whose tag contains Player enters.
 */
using UnityEngine;

public class EdgeOver : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D collider){
		if (collider.tag.Contains("Player")) {
			Debug.Log("Game Over");
			GameOver.gameOver = true;
		}
	}

}
