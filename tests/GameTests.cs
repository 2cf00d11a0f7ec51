/*
 * Drives the game through the host's text commands and then checks positions, forces, flags, text
 * and saved scores. Each test rebuilds the level through Play, which clears the static flags first
 * because they outlive a level and would otherwise carry one test's state into the next. Time
 * moves in whole frames of a sixtieth of a second, so the expected values are seconds multiplied
 * by per-second rates. The high-score test writes the prefs file, and the start-screen test resets
 * a private static flag by reflection.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests {

	// A level past the start screen, the scripts' shared flags cleared, then the commands.
	static PlayerMovement Play (params string[] commands) {
		GameOver.gameOver = PlayerMovement.inAir = false;
		Program.Build();
		// Start on the rebuilt level can leave time paused; restoring the scale lets the commands'
		// frames advance.
		Time.timeScale = 1;
		foreach (string command in commands)
			Program.Run(command);
		return Program.Find("Player").GetComponent<PlayerMovement>();
	}

	static Vector3 At (string name) { return Program.Find(name).transform.position; }
	static Vector3 Force () { return Program.Find("Player").GetComponent<Rigidbody2D>().force; }
	static float AnimatorSpeed () { return Program.Find("Runner").GetComponent<Animator>().speed; }

	[Fact]
	public void PlayerRunsRightUnderGrowingGravity () {
		Play("wait 1");
		// "wait 1" is 60 frames, so t = 1 here: x 15 means 15 units a second, and gravity must
		// equal 2·2^(1/60).
		Assert.Equal(15, At("Player").x, 2);
		Assert.Equal(2 * MathF.Pow(2, Time.timeSinceLevelLoad / 60), Program.Find("Player").GetComponent<Rigidbody2D>().gravityScale, 4);
		Assert.Equal(2.5f, AnimatorSpeed(), 4);
	}

	[Fact]
	public void SpeedGrowsOnlyWhileUnderMaxVelocity () {
		PlayerMovement movement = Play();
		movement.maxVelocity = 16;
		Program.Run("wait 0.4");
		// Below the cap, speed gains 2.2 a second, so after 0.4 s it is 15 + 0.88 = 15.88.
		Assert.Equal(15 + 2.2f * 0.4f, movement.velocity.x, 3);
		Program.Run("wait 1");
		// The last step may pass the cap by at most one frame's gain, 2.2/60 ≈ 0.037.
		Assert.InRange(movement.velocity.x, 16, 16 + 2.2f / 60);
	}

	[Fact]
	public void ReleasedSpaceJumpsWithChargedForce () {
		Play("space 0.5");
		// "space 0.5" is 30 held frames plus one release frame, so t = 31/60, and gravity is taken
		// one frame back at t = 30/60.
		float gravity = 2 * MathF.Pow(2, (Time.timeSinceLevelLoad - Time.deltaTime) / 60);
		Assert.True(PlayerMovement.inAir);
		Assert.Equal(-5000, Force().x);
		// Upward force is 0.5 s of charge × gravity × 15000.
		Assert.Equal(0.5f * gravity * 15000, Force().y, 0);
	}

	[Fact]
	public void TouchJumpsButNotInTheAir () {
		Play("touch 0.5");
		Vector3 force = Force();
		Assert.True(PlayerMovement.inAir && force.y > 0);
		Program.Run("space 0.5");
		// The space press comes while still in the air, so the force keeps the first jump's value,
		// and animation speed reads 1 rather than the 2.5 seen while running.
		Assert.Equal(force, Force());
		Assert.Equal(1, AnimatorSpeed());
	}

	[Fact]
	public void TouchingTheBlockLands () {
		Play("space 0.1", "hit Player Block");
		Assert.False(PlayerMovement.inAir);
	}

	[Fact]
	public void SoundsWaitForTheFirstSecond () {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Play("space 0.5", "hit Player Block");
		// Both runs write to the same captured output. The first lasts only 31 frames, so no sound
		// has played yet.
		Assert.DoesNotContain("sound", output.ToString());
		Play("wait 1", "space 0.1", "hit Player Block");
		Assert.Contains("Player sound plays", output.ToString());
		Assert.Contains("Runner sound plays", output.ToString());
	}

	[Fact]
	public void RecyclerMovesBaseBlockAheadByAGapThatGrows () {
		Play("hit Block Recycler");
		// One recycle moves the block to x 38 at a height between -7 and -6.
		Assert.Equal(38, At("Block").x, 3);
		Assert.InRange(At("Block").y, -7, -6);
		// After another minute the gaps between recycles have grown, and the widest of five must
		// fall between 40 and 62.
		Program.Run("wait 60");
		float widest = 0;
		for (int i = 0; i < 5; i++) {
			float x = At("Block").x;
			Program.Run("hit Block Recycler");
			widest = Math.Max(widest, At("Block").x - x);
		}
		Assert.InRange(widest, 40, 62);
	}

	[Fact]
	public void ContactsFromOthersChangeNothing () {
		// No pair here has the player touching the block, edge or bottom, so the jump stays
		// airborne and no run ends.
		Play("space 0.1", "hit Background Block", "hit Block Edge", "hit Block Bottom", "hit Background Recycler");
		Assert.True(PlayerMovement.inAir);
		Assert.False(GameOver.gameOver);
		Assert.Equal(0, At("Background").x);
	}

	[Fact]
	public void LooperMovesBackgroundAhead () {
		Play("hit Background Looper");
		Assert.Equal(115, At("Background").x);
	}

	[Fact]
	public void CameraStaysAheadOfPlayer () {
		Play("wait 1");
		Assert.Equal(At("Player").x + 6, At("Camera").x);
	}

	[Fact]
	public void EdgeEndsRunAndLevelReloadsPausedAfterCooldown () {
		PlayerMovement movement = Play("wait 0.5", "hit Player Edge", "wait 0.1");
		float x = At("Player").x;
		// From 0.1 s to 2.4 s after the edge hit, the run stays over with the player frozen in
		// place.
		Program.Run("wait 2.3");
		Assert.True(GameOver.gameOver);
		Assert.Equal(Vector3.zero, movement.velocity);
		Assert.Equal(x, At("Player").x);
		// By 2.6 s the level has reloaded paused at x 0. The start picture stays hidden because it
		// was already seen once, and a touch resumes time.
		Program.Run("wait 0.2");
		Assert.False(GameOver.gameOver);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, At("Player").x);
		Assert.False(Program.Find("Start").GetComponent<SpriteRenderer>().enabled);
		Program.Run("touch 0.1");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void BottomFollowsPlayerAndEndsRun () {
		Play("wait 1", "hit Player Bottom", "wait 0.1");
		Assert.True(GameOver.gameOver);
		Assert.Equal(At("Player").x, At("Bottom").x);
	}

	[Fact]
	public void HighScoreIsSavedOnUnloadAndReadOnNextStart () {
		// Seeds a saved highscore below the score that will be reached, so the value read back
		// must come from this run.
		PlayerPrefs.SetInt("highscore", 1);
		Play("wait 3");
		// Three seconds of running give a score of 3, which beats the seeded 1.
		Assert.Equal("Score: 3\nHighscore: 3", Program.Find("Score").GetComponent<GUIText>().text);
		Program.Run("hit Player Edge");
		Program.Run("wait 3");
		Assert.Equal(3, PlayerPrefs.GetInt("highscore", 0));
		// Zeroing the static value shows that the next Start reads it back from the prefs file.
		Score.highscore = 0;
		Play();
		Assert.Equal(3, Score.highscore);
	}

	[Fact]
	public void FirstLoadWaitsOnStartPicture () {
		// Resets the private static flag so that this build acts as the first load.
		typeof(StartScreen).GetField("sawOnce", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Program.Build();
		SpriteRenderer picture = Program.Find("Start").GetComponent<SpriteRenderer>();
		Program.Run("wait 1");
		// A whole second passes with no movement because the picture holds timeScale at 0.
		Assert.True(picture.enabled && Time.timeScale == 0 && At("Player").x == 0);
		Program.Run("space 0.1");
		Assert.False(picture.enabled);
		Assert.Equal(1, Time.timeScale);
	}
}
