/*
 * Builds one level in code and plays it frame by frame from typed commands. Main registers Build
 * as the engine's level builder, and each input line such as "30 right" becomes a call to Play.
 * Play runs that many Application.Frame calls with those keys held, and Main then prints the
 * Status line. Build stores the runner, camera, fist and Winter's TextMesh in public statics,
 * which Play, Status and the tests read. The level is built only by the first Frame after
 * LoadLevel, so those statics are empty until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host's part: the level a scene file would hold, and frames played with typed keys.
public static class Game {
	public static GameObject runner, cam, fist;
	public static TextMesh winter;
	static List<Text> texts;
	static int steps;

	/// <summary>
	/// A collider is added only when width is above zero, so a call such as Make ("Spawn", 0, .5f)
	/// gives a bare transform that serves as a position marker. Height defaults to zero, so callers
	/// that want a box pass both sizes.
	/// </summary>
	static GameObject Make (string name, float x, float y, float width = 0, float height = 0, bool trigger = false) {
		GameObject made = new (name);
		made.transform.position = new Vector3 (x, y, 0);
		if (width > 0) {
			BoxCollider2D box = made.AddComponent<BoxCollider2D> ();
			box.size = new Vector2 (width, height);
			box.isTrigger = trigger;
		}
		return made;
	}

	/// <summary>
	/// Registering the text here lets Status list the enabled ones in creation order: Title, Press,
	/// End, Again.
	/// </summary>
	static Text MakeText (string name, bool shown) {
		Text text = Make (name, 0, 0).AddComponent<Text> ();
		text.enabled = shown;
		texts.Add (text);
		return text;
	}

	static AudioClip Clip (string name) => new AudioClip { name = name };

	public static void Build (int level) {
		texts = new ();
		cam = Make ("Main Camera", 0, 2);
		// Make always places objects at z 0, so the camera's depth is set afterwards;
		// CameraFollows checks that it stays at -10.
		cam.transform.position.z = -10;
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		cam.AddComponent<AudioSource> ();
		// The spawn marker sits where the runner starts, and it is the checkpoint until the runner
		// reaches a real one.
		cam.AddComponent<Housekeeping> ().currentCheckpoint = Make ("Spawn", 0, .5f).transform;
		StartScreen start = cam.AddComponent<StartScreen> ();
		start.titleText = MakeText ("Title", true);
		start.startText = MakeText ("Press", false);
		CameraFollow follow = cam.AddComponent<CameraFollow> ();
		follow.fSpeed = .2f;
		// A disabled script stays dormant: the frame loop calls neither Start nor Update on it
		// until something enables it.
		follow.enabled = false;
		EndScreen end = cam.AddComponent<EndScreen> ();
		end.titleText = MakeText ("End", false);
		end.startText = MakeText ("Again", false);
		end.punch = Clip ("punch");
		end.enabled = false;

		// The 1 by 1 runner centred at y .5 rests exactly on the ground's top at y 0, so their
		// overlap is zero and physics does not push it.
		runner = Make ("Runner", 0, .5f, 1, 1);
		runner.tag = "Player";
		runner.AddComponent<Rigidbody2D> ();
		runner.AddComponent<AudioSource> ();
		Runner_Movement move = runner.AddComponent<Runner_Movement> ();
		move.mSpeed = 6;
		move.jForce = 7;
		move.rForce = 2;
		move.jumpTime = .2f;
		move.fallSpeed = 1;
		move.bodyParts = Make ("Body", 0, .5f).transform;
		move.myAnim = runner.AddComponent<Animator> ();
		move.jump = Clip ("jump");
		move.land = Clip ("land");
		move.stab = Clip ("stab");
		runner.AddComponent<FootSounds> ().step = Clip ("step");
		PunchWinter punch = runner.AddComponent<PunchWinter> ();
		punch.enabled = false;
		punch.pSpeed = 15;
		punch.bodyParts = move.bodyParts;
		punch.arm = Make ("Arm", 0, .5f).AddComponent<SpriteRenderer> ();
		punch.arm.enabled = false;

		// The ground is 80 wide and centred at 30, so it spans x -10 to 70 with its top at y 0.
		Make ("Ground", 30, -.5f, 80, 1);
		GameObject checkpoint = Make ("Checkpoint", 8, .5f, 1, 2, true);
		checkpoint.AddComponent<Checkpoint> ().myObj = checkpoint.transform;
		Make ("Spikes", 14, .25f, 1, .5f).tag = "DEATH";
		Make ("Speed pad", 20, .5f, 1, 1, true).AddComponent<IncreaseSpeed> ().mySpeed = 8;
		// The wall spans x 26 to 46 and y 0 to 6, and the finish trigger above it has its bottom
		// edge at y 6.
		Make ("Wall", 36, 3, 20, 6);
		Make ("Finish", 40, 8, 1, 4, true).AddComponent<TriggerRunner> ();
		GameObject winterMan = Make ("Winter", 46, 7, 1, 2, true);
		winterMan.tag = "Winter";
		winter = winterMan.AddComponent<TextMesh> ();
		winter.text = "Catch me!";
		winterMan.AddComponent<WinterText> ().words = new[] { "Come on!", "Too slow!", "Is that all?" };
		punch.wintersStupidFace = Make ("Face", 46, 7.5f).transform;

		// The fist starts on the runner, and with gravity 0 the physics step moves it only by its
		// own velocity while it can still set off triggers.
		fist = Make ("Fist", 0, .5f, 1, 1, true);
		fist.AddComponent<Rigidbody2D> ().gravityScale = 0;
		Punch hit = fist.AddComponent<Punch> ();
		hit.myPawnch = punch;
		hit.myObj = runner.transform;
	}

	public static void Play (int frames, params KeyCode[] keys) {
		for (int i = 0; i < frames; i++) {
			Application.Frame (keys);
			Runner_Movement move = runner.GetComponent<Runner_Movement> ();
			// A frame counts as a step only when the runner is grounded and moving faster than .2
			// sideways, and every 15th counted frame plays a footstep, so steady running at 60
			// frames a second gives four steps a second. The counter is static, and Build does not
			// reset it.
			if (move.enabled && move.grounded && Mathf.Abs (runner.GetComponent<Rigidbody2D> ().velocity.x) > .2f && ++steps % 15 == 0)
				runner.GetComponent<FootSounds> ().PlayFootStep ();
		}
	}

	public static string Status () {
		Runner_Movement move = runner.GetComponent<Runner_Movement> ();
		// Facing comes from the sign of the body's x scale, and a negative scale shows as "<".
		string states = (move.grounded ? " ground" : "") + (move.onWall ? " wall" : "") + (move.ridingOnWall ? " riding" : "") + (runner.GetComponent<PunchWinter> ().enabled ? " punching" : "");
		Vector3 at = runner.transform.position, seen = cam.transform.position;
		// When no text is enabled, the join is empty and the line reads "texts:  |" with two
		// spaces.
		return $"t {Time.time:0.00} | runner {at.x:0.0},{at.y:0.0} {(move.bodyParts.localScale.x < 0 ? "<" : ">")}{states} | cam {seen.x:0.0},{seen.y:0.0} | texts: {string.Join (" ", texts.Where (t => t.enabled).Select (t => t.gameObject.name))} | Winter: {winter.text}";
	}

	static void Main () {
		Application.builder = Build;
		// LoadLevel only queues the level, so the first Frame inside Play builds it.
		Application.LoadLevel (0);
		for (string line; (line = Console.ReadLine ()) != null;) {
			// A blank line splits to an empty array, so words [0] throws, and a first word that is
			// not a number makes int.Parse throw.
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			// Any word other than left or right becomes Space, so "30 right jump" holds right and
			// space for 30 frames.
			Play (int.Parse (words [0]), words.Skip (1).Select (k => k == "left" ? KeyCode.LeftArrow : k == "right" ? KeyCode.RightArrow : KeyCode.Space).ToArray ());
			Console.WriteLine (Status ());
		}
	}
}
