/*
 * Tests drive the game through the stub player loop. The constructor captures console output,
 * makes the cursor visible again, hands Play.Build to the loop and plays one title frame, so each
 * test begins from a title whose Start has already run. Load asks for a level and plays one frame
 * with the given keys held. Find reaches a component by its object's name. Engine state such as
 * TimeTilNextScene.sceneindex, Application.quit and kept objects is static, so a value one test
 * leaves behind is still there in the next.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

// The engine is static: each test goes on from the title, as the game does.
public class GameTests {
	StringWriter output = new StringWriter();

	public GameTests() {
		Console.SetOut(output);
		Cursor.visible = true;
		PlayerLoop.build = Play.Build;
		Load("TitleScene");
	}

	static void Load(string level, params KeyCode[] keys) {
		PlayerLoop.LoadLevel(level);
		PlayerLoop.Frame(keys);
	}

	static T Find<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	[Fact]
	public void TitleHidesCursorStartsOnSpaceOrClickAndQuitsOnEscape() {
		// The constructor set the cursor visible, so a false here was set during that first title
		// frame.
		Assert.False(Cursor.visible);
		foreach (var key in new[] { KeyCode.Space, KeyCode.Mouse0 }) {
			// The previous frame held either no key or the other key, so this key counts as newly
			// pressed; the level it requests is loaded at the end of the same frame.
			Load("TitleScene", key);
			Assert.Equal("NightScene", Application.loadedLevelName);
		}
		Load("TitleScene", KeyCode.Escape);
		Assert.True(Application.quit);
	}

	[Fact]
	public void EscapeGoesBackToTitle() {
		Load("NightScene", KeyCode.Escape);
		Assert.Equal("TitleScene", Application.loadedLevelName);
	}

	[Fact]
	public void ScenesFollowTheListThenTitleWithMusicMuted() {
		// The expected length in seconds of each sceneindex value, checked in whole frames: 20
		// seconds passes with 200 to 202 frames of 0.1.
		var seconds = new[] { 20, 3, 5, 4, 4, 2, 2, 3, 3, 4, 10, 2, 4, 10, 4, 5 };
		PlayerLoop.Frame(KeyCode.Space);
		Assert.True(Find<AudioSource>("Timer").isPlaying);
		for (int i = 0; i < seconds.Length; i++) {
			int frames = 0;
			for (; TimeTilNextScene.sceneindex == i; frames++) PlayerLoop.Frame();
			Assert.InRange(frames * Time.deltaTime, seconds[i], seconds[i] + 0.25f);
		}
		// The backreference requires a "loaded level" line that names the same level as the
		// "loading" line just before it.
		Assert.Equal(15, Regex.Matches(output.ToString(), @"loading (\w+)\nloaded level \1\n").Count);
		Assert.Equal(0f, Find<AudioSource>("Audio Source").volume);
		Assert.Equal(0, TimeTilNextScene.sceneindex);
		PlayerLoop.Frame();
		// After one more frame exactly one object carries TimeTilNextScene, so going back to the
		// title did not leave two timers.
		Assert.Single(PlayerLoop.objects, o => o.GetComponent<TimeTilNextScene>() != null);
	}

	[Fact]
	public void ALevelMetAgainFlashes() {
		PlayerLoop.Frame(KeyCode.Space);
		while (TimeTilNextScene.sceneindex < 2) PlayerLoop.Frame();
		Assert.Equal(AmbientMode.Skybox, RenderSettings.ambientMode);
		while (TimeTilNextScene.sceneindex < 3) PlayerLoop.Frame();
		// PlayerLoop.LoadLevel resets the ambient mode to Skybox on every load, so Trilight at
		// index 3 was set by that level's own scripts.
		Assert.Equal(AmbientMode.Trilight, RenderSettings.ambientMode);
		Assert.Equal(1f, Find<Light>("Directional Light").color.a);
	}

	[Fact]
	public void MusicIsKeptAndItsCopyDestroyed() {
		var music = GameObject.Find("Audio Source");
		PlayerLoop.Frame(KeyCode.Space);
		Load("TitleScene");
		// Reloading the title builds a second "Audio Source", and only the first one may remain.
		Assert.Same(music, PlayerLoop.objects.Single(o => o.name == "Audio Source"));
	}

	[Fact]
	public void MusicVolumeIsSetOutsideTitle() {
		var music = Find<AudioSource>("Audio Source");
		music.volume = 1;
		Load("TitleScene");
		Assert.Equal(1f, music.volume);
		Load("CouldYouHearMe");
		Assert.Equal(0.335f, music.volume);
	}

	[Fact]
	public void KeysMakeTheFaceScream() {
		Load("NightScene", KeyCode.Space);
		var face = Find<ScreamScript>("Face");
		Assert.True(face.screamMouth.activeSelf && face.snd.volume == 0.5f);
		PlayerLoop.Frame();
		Assert.True(face.silentMouth.activeSelf && face.snd.volume == 0);
		// With no scream mouth, a key still raises the volume, but the silent mouth stays shown.
		face.screamMouth = null;
		PlayerLoop.Frame(KeyCode.Space);
		Assert.True(face.silentMouth.activeSelf && face.snd.volume == 0.5f);
		Load("NoScreamScene", KeyCode.LeftArrow);
		Assert.True(Find<ScreamScript>("Face").screamMouth.activeSelf && Find<AudioSource>("Face").volume == 1);
	}

	[Fact]
	public void ArrowsStepOutOfBed() {
		foreach (var level in new[] { "OutOfBedScene", "CantGetUpScene" }) {
			Load(level, KeyCode.LeftArrow);
			var animator = Find<Animator>("Player");
			Assert.Equal("StepR", animator.state);
			PlayerLoop.Frame(KeyCode.RightArrow);
			Assert.Equal("StepL", animator.state);
			// Debug.Log and print write one line each, so the output must end with an L line
			// followed by an R line.
			Assert.EndsWith("L\nR\n", output.ToString());
		}
	}

	[Fact]
	public void PlayerStepsForwardAndTurns() {
		Load("NightScene", KeyCode.RightArrow);
		var animator = Find<Animator>("Player");
		var agent = Find<NavMeshAgent>("Player");
		// A trigger set in Update becomes the animator state only at the end of that frame, after
		// LateUpdate. Scripts that read the state act one frame later, so z reads 0, then 1, then
		// 0 again.
		Assert.Equal(0f, agent.velocity.z);
		PlayerLoop.Frame();
		Assert.Equal(1f, agent.velocity.z);
		PlayerLoop.Frame();
		Assert.Equal(0f, agent.velocity.z);
		foreach (var turn in new[] { "TurnR", "TurnL", "TurnL" }) {
			// Setting the state directly skips triggers. Step puts it back to Idle at the end of
			// the frame unless a trigger is pending.
			animator.state = turn;
			PlayerLoop.Frame();
			Assert.Equal(turn == "TurnR", agent.transform.forward.x > 0);
		}
	}

	[Fact]
	public void CameraLosesItsTiltAndKeepsItsHeight() {
		Load("NightScene");
		var camera = Find<Transform>("Main Camera");
		camera.position = new Vector3(1, 5, 0);
		PlayerLoop.Frame();
		// ToString rounds to one decimal, which hides small float error. The tilt is removed, x is
		// kept and the height returns to 1.6.
		Assert.Equal("(0.0, 0.0, 1.0) (1.0, 1.6, 0.0)", camera.forward + " " + camera.position);
	}

	[Fact]
	public void WalkingIntoTheDoorLoadsItsTarget() {
		// No frame runs here, so the Door is sent the message before any Start. The frame after it
		// applies the load the Door asked for.
		PlayerLoop.LoadLevel("NightScene");
		GameObject.Find("Door").SendMessage("OnTriggerEnter", null);
		Assert.Contains("collided going to TitleScene", output.ToString());
		PlayerLoop.Frame();
		Assert.Equal("TitleScene", Application.loadedLevelName);
	}
}
