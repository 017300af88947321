/*
 * Runs xUnit tests that build the level, hold keys for counted frames, and then check positions,
 * component states, the Status line and printed sounds. Each test redirects Console output into a
 * StringWriter so that the "sound: " lines can be searched. It rebuilds the level in its
 * constructor because all game and engine state lives in statics. At 60 frames per second, frame
 * counts map to time and distance: 30 frames of running at speed 6 cover 3 units.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests {
	readonly StringWriter output = new ();
	const KeyCode right = KeyCode.RightArrow, space = KeyCode.Space;

	public GameTests () {
		Console.SetOut (output);
		Application.builder = Game.Build;
		Application.LoadLevel (0);
		// One frame is needed because LoadLevel only queues the level and the Frame call builds
		// it.
		Game.Play (1);
	}

	Vector3 Runner => Game.runner.transform.position;
	T Get<T> (GameObject owner) => owner.GetComponent<T> ();
	void Place (float x, float y) => Game.runner.transform.position = new Vector3 (x, y, 0);
	void Shows (string status) => Assert.Contains (status, Game.Status ());
	/// <summary>
	/// Output accumulates over the whole test, so JumpsAndLands clears it before checking for the
	/// landing sound.
	/// </summary>
	void Heard (string clip) => Assert.Contains ("sound: " + clip, output.ToString ());

	[Fact]
	public void StartScreenWaitsThenSpaceStarts () {
		Game.Play (110, space);
		Shows ("texts: Title |");
		// Space is released for these frames because GetKeyDown needs the key to be up in the
		// previous frame.
		Game.Play (20);
		Shows ("texts: Title Press |");
		Game.Play (1, space);
		Shows ("texts:  |");
		Assert.True (Get<CameraFollow> (Game.cam).enabled);
	}

	[Fact]
	public void CameraFollows () {
		Get<CameraFollow> (Game.cam).enabled = true;
		Game.Play (60, right);
		Assert.InRange (Game.cam.transform.position.x, 3, Runner.x);
		Assert.Equal (-10, Game.cam.transform.position.z);
	}

	[Fact]
	public void RunsBothWays () {
		Game.Play (30, right);
		Shows ("runner 3.0,0.5 > ground |");
		Game.Play (60, KeyCode.LeftArrow);
		Shows ("runner -3.0,0.5 < ground |");
	}

	[Fact]
	public void JumpsAndLands () {
		Game.Play (20, space);
		Heard ("jump");
		Assert.True (Runner.y > 2);
		output.GetStringBuilder ().Clear ();
		Game.Play (120);
		Heard ("land");
		Shows ("runner 0.0,0.5 > ground |");
	}

	[Fact]
	public void SlidesDownWallAndRidesUpWithSpace () {
		// At x 25.5, the runner's right edge is at 26, the wall's left face.
		Place (25.5f, 3);
		Game.Play (30, right);
		Shows ("runner 25.5,2.4 > wall |");
		Game.Play (30, right, space);
		Shows ("runner 25.5,3.3 > wall riding |");
	}

	[Fact]
	public void SpeedPadSetsRidingSpeed () {
		Place (18, .5f);
		Game.Play (30, right);
		Assert.Equal (8, Get<Runner_Movement> (Game.runner).rForce);
	}

	[Fact]
	public void CheckpointSavesOnlyTheRunner () {
		Get<Punch> (Game.fist).enabled = false;
		// The fist has a Rigidbody2D, so it does touch the checkpoint trigger, and the assertion
		// expects the checkpoint to stay at Spawn.
		Game.fist.transform.position = new Vector3 (8, .5f, 0);
		Game.Play (1);
		Housekeeping keeper = Get<Housekeeping> (Game.cam);
		Assert.Equal ("Spawn", keeper.currentCheckpoint.gameObject.name);
		Place (6, .5f);
		Game.Play (30, right);
		Assert.Equal ("Checkpoint", keeper.currentCheckpoint.gameObject.name);
	}

	[Fact]
	public void SpikesSendBackToCheckpoint () {
		Place (6, .5f);
		// Starting from x 6, the runner's right edge reaches the spikes' left edge at 13.5 after
		// about 70 frames, which leaves a few frames of running near the checkpoint at 8.
		Game.Play (75, right);
		Heard ("stab");
		Assert.InRange (Runner.x, 8, 9);
	}

	[Fact]
	public void FootstepsWhileRunning () {
		Game.Play (30, right);
		Heard ("step");
	}

	void Finish () {
		// Standing on the wall's top at y 6, the runner's right edge is at 39, and about five
		// frames of running carry it into the finish trigger at 39.5.
		Place (38.5f, 6.5f);
		Game.Play (20, right);
	}

	[Fact]
	public void FinishSendsRunnerAtWinter () {
		Finish ();
		Shows ("punching |");
		Assert.False (Get<Runner_Movement> (Game.runner).enabled);
		Assert.Equal (0, Get<Rigidbody2D> (Game.runner).gravityScale);
		Game.Play (5);
		Assert.True (Runner.y > 6.6f);
	}

	[Fact]
	public void PunchBringsUpEndScreen () {
		Finish ();
		Assert.False (Get<EndScreen> (Game.cam).enabled);
		Game.Play (60);
		Assert.False (Get<PunchWinter> (Game.runner).enabled);
		Heard ("punch");
	}

	[Fact]
	public void EndScreenShowsTextsAndSpaceRestarts () {
		Get<EndScreen> (Game.cam).enabled = true;
		Game.Play (290);
		Shows ("texts: Title Press |");
		Game.Play (20);
		Shows ("Press End |");
		Game.Play (120);
		Shows ("Press End Again |");
		// Two frames are needed because the restart only queues the level, which is built at the
		// start of the next frame.
		Game.Play (2, space);
		Shows ("texts: Title |");
	}

	[Fact]
	public void WinterChangesWordsEveryFourSeconds () {
		// 220 frames is just under four seconds (240 frames), while the 250 frames reached after
		// the next call are just over it.
		Game.Play (220);
		Assert.Equal ("Catch me!", Game.winter.text);
		Game.Play (30);
		Assert.Contains (Game.winter.text, Get<WinterText> (Game.winter.gameObject).words);
	}
}
