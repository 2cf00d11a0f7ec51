/*
 * Controls the runner. Update turns how long Space or a touch is held into a jump strength.
 * FixedUpdate speeds the player up, applies the jump force if the player is grounded, moves it,
 * and sets the animation speed. Two static flags are shared with other scripts: GameOver.gameOver
 * halts input and motion and starts a reload countdown, while inAir, cleared by Landed, blocks
 * jumps in midair.
 */
using UnityEngine;
using Random = System.Random;

public class PlayerMovement : MonoBehaviour {

	public Vector3 velocity = Vector3.zero;
	public int maxVelocity = 10;
	public float JumpForce = 1;
	bool Jump;
	Quaternion ORot = Quaternion.Euler(0,0,0);
	public static bool inAir;

	float deathCoolDown;
	float counter = 1;

	// Use this for initialization
	void Start () {
		velocity = new Vector3 (15, 0, 0);
		deathCoolDown = 2.5f;
		counter = 0;
	}
		// Update is called once per frame
	void Update () {
		if (!GameOver.gameOver) {
				if(Input.GetKey(KeyCode.Space)){
		            counter += Time.deltaTime;
		        } else if (Input.GetKeyUp(KeyCode.Space)) {
					
					Jump = true;
					// Hold time becomes the jump multiplier. Because counter restarts at 1, after
					// the first jump a 0.5 s press gives 1.5.
					JumpForce = counter;
					counter = 1;
				}
				foreach (Touch touch in Input.touches) {
					if (touch.phase!=TouchPhase.Ended){
						
						counter += Time.deltaTime;
					}
					else if (touch.phase==TouchPhase.Ended) {
						Jump = true;
						JumpForce = counter;
						counter = 1;
					}
				}
		} else {
						deathCoolDown -= Time.deltaTime;
						// After 2.5 s of game over the scene reloads. Setting timeScale to 0
						// leaves the reloaded scene paused until StartScreen sees a tap or a Space
						// release.
						if (deathCoolDown <= 0) {
					Time.timeScale = 0;
					Application.LoadLevel (Application.loadedLevel);
					GameOver.gameOver = false;
				}
		}
		transform.rotation = Quaternion.Lerp (transform.rotation, ORot, Time.deltaTime);

	}

	void FixedUpdate(){
		if (!GameOver.gameOver) {
			if (Vector3.Magnitude (velocity) < maxVelocity)
				velocity += new Vector3 (2.2f, 0, 0) * Time.deltaTime;

			if (Jump) {
				Jump = false;
				if(!inAir){
					if(Time.timeSinceLevelLoad > 1)
						audio.Play();

					rigidbody2D.AddForce (JumpForce *rigidbody2D.gravityScale * 15000 * Vector3.up + 5000 * Vector3.left);
					inAir = true;
				}
			}
			transform.position += velocity *Time.deltaTime;
			Animator anim = GameObject.FindWithTag("Anim").GetComponent<Animator>();
			if (inAir) {
				anim.speed = 1;
			} else
				anim.speed = 1+Vector3.Magnitude (velocity) / 10;


			// Gravity doubles every 60 s since load: 2 at the start, 4 at one minute, 8 at two.
			rigidbody2D.gravityScale = 2 * Mathf.Pow(2, Time.timeSinceLevelLoad/60);

		}
	}
	void OnCollisionEnter2D(Collision2D collision){

	}
}
