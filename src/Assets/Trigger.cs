using UnityEngine;

public class Trigger : MonoBehaviour {

	public string targetScene;
	void OnTriggerEnter(Collider c) {
		print("collided going to " + targetScene);
		// Any collider entering loads targetScene, which must be in the build settings.
		Application.LoadLevel (targetScene);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
