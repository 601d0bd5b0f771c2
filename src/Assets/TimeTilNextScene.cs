/*
 * Runs a fixed playlist of scenes, holding each one for its listed number of seconds before
 * loading the next. A static flag keeps one instance alive across loads. OnLevelWasLoaded resets
 * the timer and reads the current entry, while Update advances the static sceneindex once time
 * runs out. Scenes that appear earlier in the playlist get random lighting.
 */
using UnityEngine;

public class TimeTilNextScene : MonoBehaviour {
		
	public string NextSceneName = null;
	static bool instantiated = false;
	/// <summary>
	/// Names repeat, so the position in this list, not the scene name, decides which duration
	/// applies.
	/// </summary>
	SceneDat[] sceneList = { 
		new SceneDat("NightScene", 20),
		new SceneDat("NoScreamScene", 3),
		new SceneDat("OutOfBedScene", 5),
		new SceneDat("OutOfBedScene", 4),
		new SceneDat("OutOfBedScene", 4),
		new SceneDat("CouldYouHearMe", 2),
		new SceneDat("OutOfBedScene", 2),
		new SceneDat("CantGetUpScene", 3),
		new SceneDat("NoScreamScene", 3),
		new SceneDat("OutOfBedScene", 4),
		new SceneDat("NightScene", 10),
		new SceneDat("CantGetUpScene", 2),	
		new SceneDat("ScreamScene", 4),
		new SceneDat("NightScene", 10),
		new SceneDat("CouldYouHearMe_Reply", 4),
		new SceneDat("CantGetUpAtAllScene", 5),
	};
	
	public float time = 10f;
	public static int sceneindex = 0;

	public AudioSource snd;
	
	public class SceneDat {
		public string name;
		public float duration;
		
		public SceneDat(string _name, float _duration) {
			name = _name;
			duration = _duration;
		}
		
	}
	
	private bool flash;
	private float _time;
	
	// Use this for initialization
	void Start () {
		if (instantiated) {
			DestroyImmediate(this.gameObject);
		} else {
			snd = GetComponent<AudioSource>();
			instantiated = true;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	void OnLevelWasLoaded(int level) {
		Debug.Log ("loaded level " + Application.loadedLevelName);
		
		_time = 0f;
		// A huge limit keeps Update from advancing while the title is shown, and the sequence
		// restarts at entry 0.
		if (Application.loadedLevelName == "TitleScene") {
			time = 1000000f;
			NextSceneName = sceneList[0].name;
			sceneindex = 0;
		} else {
			time = sceneList[sceneindex].duration;	
			NextSceneName = sceneList[sceneindex].name;
			snd.Play ();

		}

		flash = false;
		string _sceneName = Application.loadedLevelName;

		for (int i = 0; i < sceneList.Length; i++) {
			// For example, OutOfBedScene at index 3 matches index 2, so it flashes; its first
			// visit at index 2 does not.
			if(sceneList[i].name == _sceneName && sceneindex > i) {
				flash = true;
			}
		}
		
		if (flash) {
			RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
			Color c = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
			RenderSettings.ambientEquatorColor = c;
			c = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
			RenderSettings.ambientSkyColor = c;
			c = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
			RenderSettings.ambientGroundColor = c;
			GameObject lit = GameObject.Find("Directional Light");
			if (lit != null) {
				Light l = lit.GetComponent<Light>();
				l.color = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
			}
		}
		
	}
	
	
	// Update is called once per frame
	void Update () {

		_time += Time.deltaTime;
		// _time is zeroed only on load, so NightScene first lasts 20 seconds before index 1 loads.
		if (_time > time) {
			sceneindex++;
			// After the last of the 16 entries, the music is silenced and the title reloads, which
			// resets sceneindex.
			if (sceneindex >= sceneList.Length) {
				GameObject music = GameObject.Find("Audio Source");
				music.GetComponent<AudioSource>().volume = 0f;
				Application.LoadLevel("TitleScene");
			} else {
				NextSceneName = sceneList[sceneindex].name;
				Debug.Log ("loading " + NextSceneName);
				Application.LoadLevel (NextSceneName);
			}
		}
	}
}
