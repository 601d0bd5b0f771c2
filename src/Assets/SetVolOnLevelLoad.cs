using UnityEngine;

public class SetVolOnLevelLoad : MonoBehaviour {
	
	public static bool instantiated = false;	
	// Use this for initialization
	void Start () {
	}
	
	void OnLevelWasLoaded(int level) {
		// Every scene except the title gets a fixed volume of 0.335.
		if (Application.loadedLevelName != "TitleScene") GetComponent<AudioSource>().volume = 0.335f;
	}
	// Update is called once per frame
	void Update () {
	}
}
