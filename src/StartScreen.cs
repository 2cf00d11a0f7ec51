/*
 * Pauses the game behind a visible sprite on the first load only. It then resumes play and hides
 * the sprite on a finished touch or a Space release.
 */
using UnityEngine;

public class StartScreen : MonoBehaviour {
	/// <summary>
	/// This flag is static, so it survives scene reloads, and later loads skip showing the sprite.
	/// </summary>
	private static bool sawOnce = false;

	// Use this for initialization
	void Start () {
		if (!sawOnce) {
			GetComponent<SpriteRenderer> ().enabled = true;
						Time.timeScale = 0;
				}
		sawOnce = true;

	}

	// Update is called once per frame
	void Update () {
		foreach (Touch touch in Input.touches) {
			if (touch.phase==TouchPhase.Ended && Time.timeScale ==0 )
			{
				Time.timeScale= 1;
				GetComponent<SpriteRenderer>().enabled = false;
			}
		}
		if (Time.timeScale == 0 && Input.GetKeyUp (KeyCode.Space)) {
			Time.timeScale= 1;
			GetComponent<SpriteRenderer>().enabled = false;
		}
	}

}
