// Example host: builds each level's objects, as the Unity scenes would, and plays frames from standard input.
using System;
using UnityEngine;

public static class Play {
	/// <summary>
	/// Every name other than "TitleScene" gets the same room, and only the player's script and the
	/// face's silent flag depend on the name. For example, "CantGetUpScene" matches the "CantGetUp"
	/// prefix and gets OutOfBedder_NO, while "NightScene" falls through to PlayerController.
	/// </summary>
	public static void Build(string level) {
		if (level == "TitleScene") {
			new GameObject("Title").AddComponent<StartScript>();
			var music = new GameObject("Audio Source");
			music.AddComponent<AudioSource>();
			music.AddComponent<DoNotDestroy>();
			music.AddComponent<SetVolOnLevelLoad>();
			var timer = new GameObject("Timer");
			timer.AddComponent<AudioSource>();
			timer.AddComponent<TimeTilNextScene>();
			return;
		}
		new GameObject("Directional Light").AddComponent<Light>();
		new GameObject("Exit").AddComponent<ExitToTitleScript>();
		new GameObject("Door").AddComponent<Trigger>().targetScene = "TitleScene";
		// The camera starts 1.6 units up, looking forward and 45 degrees down, since (0, -1, 1)
		// drops as much as it goes forward.
		var camera = new GameObject("Main Camera").AddComponent<CameraStraight>().transform;
		camera.position = new Vector3(0, 1.6f, 0);
		camera.forward = new Vector3(0, -1, 1);
		var player = new GameObject("Player");
		var animator = player.AddComponent<Animator>();
		player.AddComponent<NavMeshAgent>();
		if (level == "OutOfBedScene") player.AddComponent<OutOfBedder>().animator = animator;
		else if (level.StartsWith("CantGetUp")) player.AddComponent<OutOfBedder_NO>().animator = animator;
		else player.AddComponent<PlayerController>().animator = animator;
		var face = new GameObject("Face").AddComponent<ScreamScript>();
		face.snd = face.gameObject.AddComponent<AudioSource>();
		face.screamMouth = new GameObject("Scream Mouth");
		face.silentMouth = new GameObject("Silent Mouth");
		face.silent = level == "NoScreamScene";
	}

	public static void Main() {
		PlayerLoop.build = Build;
		PlayerLoop.LoadLevel("TitleScene");
		string line;
		// Each input line is a number of seconds, "door", or key names separated by spaces; an
		// empty line plays one frame with no keys held.
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			if (float.TryParse(line, out var seconds)) {
				// Seconds become whole frames at the fixed step of 0.1: "2" gives 20 frames, and
				// "0.04" rounds to none.
				for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) PlayerLoop.Frame();
			} else if (line == "door") {
				// A load asked for through Application.LoadLevel is applied only at the end of a
				// frame, so one frame follows. On the title there is no Door and nothing is sent.
				GameObject.Find("Door")?.SendMessage("OnTriggerEnter", null);
				PlayerLoop.Frame();
			} else {
				PlayerLoop.Frame(Array.ConvertAll(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), Enum.Parse<KeyCode>));
			}
			var status = $"{Application.loadedLevelName} music={GameObject.Find("Audio Source").GetComponent<AudioSource>().volume} cursor={Cursor.visible} ambient={RenderSettings.ambientMode}";
			var face = GameObject.Find("Face")?.GetComponent<ScreamScript>();
			if (face != null) {
				var open = face.screamMouth.activeSelf ? "open" : "shut";
				status += $" scream={face.snd.volume} mouth={open} velocity={GameObject.Find("Player").GetComponent<NavMeshAgent>().velocity} camera={GameObject.Find("Main Camera").GetComponent<Transform>().forward}";
			}
			Console.WriteLine(status);
		}
	}
}
