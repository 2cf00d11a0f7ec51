// The host: does the engine's part, building the level, running frames and passing the typed input.
using System;
using System.Linq;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Gives the first live object with that name, or null when none matches.
	/// </summary>
	public static GameObject Find (string name) { return GameObject.live.Find(g => g.name == name); }

	/// <summary>
	/// Every object gets a Collider2D so that any of them can be the first name in a hit command.
	/// </summary>
	static GameObject Add (string name, string tag = "Untagged", float y = 0) {
		GameObject g = new GameObject(name, tag);
		g.transform.position = new Vector3(0, y, 0);
		g.AddComponent<Collider2D>();
		return g;
	}

	public static void Build () {
		// Clearing first means a rebuild after a level reload does not leave the old objects in
		// the scene beside the new ones.
		GameObject.live.Clear();
		GameObject player = Add("Player", "Player");
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<AudioSource>();
		player.AddComponent<PlayerMovement>();
		GameObject runner = Add("Runner", "Anim");
		runner.AddComponent<Animator>();
		runner.AddComponent<AudioSource>();
		GameObject block = Add("Block", "Base", -7);
		block.transform.localScale = new Vector3(4, 1, 1);
		block.AddComponent<Landed>();
		Add("Background");
		Add("Edge").AddComponent<EdgeOver>();
		Add("Bottom", "Untagged", -12).AddComponent<GameOver>().Target = player;
		Add("Camera").AddComponent<PlayerFollow>().target = player.transform;
		Add("Recycler").AddComponent<AddBlock>();
		Add("Looper").AddComponent<bgLooper>();
		GameObject score = Add("Score");
		score.AddComponent<GUIText>();
		score.AddComponent<Score>();
		GameObject start = Add("Start");
		start.AddComponent<SpriteRenderer>();
		start.AddComponent<StartScreen>();
		Time.timeSinceLevelLoad = 0;
		// Start goes out only after every object exists, so a script can find any other in its
		// Start.
		Send("Start");
	}

	static void Send (string method) {
		// Iterates a copy so that a handler which changes the live list cannot break the loop.
		foreach (GameObject g in GameObject.live.ToList())
			g.SendMessage(method);
	}

	static void Frame () {
		// A frame lasts a sixtieth of a second scaled by timeScale, so while paused it is 0 and
		// level time stands still.
		Time.deltaTime = Time.timeScale / 60;
		Time.timeSinceLevelLoad += Time.deltaTime;
		Send("Update");
		if (Time.timeScale > 0)
			Send("FixedUpdate");
		// The request is cleared before OnDestroy and Build, so a new one raised during them
		// survives to the next frame.
		if (Application.levelToLoad != null) {
			Application.levelToLoad = null;
			Send("OnDestroy");
			Build();
		}
	}

	/// <summary>
	/// "hit A B" hands A's collider to B's trigger and collision handlers without running a frame.
	/// Any other first word runs round(seconds × 60) frames, so "wait 0.5" gives 30. Space and
	/// touch hold their input through those frames and then take one extra frame to release it.
	/// </summary>
	public static void Run (string command) {
		string[] word = command.Split(' ');
		if (word[0] == "hit") {
			Collider2D collider = Find(word[1]).GetComponent<Collider2D>();
			Find(word[2]).SendMessage("OnTriggerEnter2D", collider);
			Find(word[2]).SendMessage("OnCollisionEnter2D", new Collision2D { collider = collider });
			return;
		}
		bool space = word[0] == "space", touch = word[0] == "touch";
		if (space)
			Input.held = KeyCode.Space;
		if (touch)
			Input.touches = new Touch[1];
		for (int i = 0; i < Math.Round(float.Parse(word[1]) * 60); i++)
			Frame();
		Input.held = null;
		if (space)
			Input.released = KeyCode.Space;
		if (touch)
			Input.touches[0].phase = TouchPhase.Ended;
		if (space || touch)
			Frame();
		Input.released = null;
		Input.touches = new Touch[0];
	}

	static string State () {
		GameObject player = Find("Player");
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();
		return $"t={Time.timeSinceLevelLoad:0.00} paused={Time.timeScale == 0} over={GameOver.gameOver} inAir={PlayerMovement.inAir}"
			+ $" speed={Vector3.Magnitude(player.GetComponent<PlayerMovement>().velocity):0.##} force={body.force}"
			+ $" gravity={body.gravityScale:0.##} anim={Find("Runner").GetComponent<Animator>().speed:0.##}"
			+ $" [{Find("Score").GetComponent<GUIText>().text.Replace('\n', ' ')}]" + string.Concat(GameObject.live.Select(g => " " + g.name + g.transform.position));
	}

	/// <summary>
	/// Prints the state after the build and after each input line, and at end of input sends
	/// OnDestroy as a reload does.
	/// </summary>
	static void Main () {
		Build();
		Console.WriteLine(State());
		for (string line; (line = Console.ReadLine()) != null; Console.WriteLine(State()))
			Run(line);
		Send("OnDestroy");
	}
}
