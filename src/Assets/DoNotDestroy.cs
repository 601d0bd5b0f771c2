using UnityEngine;

public class DoNotDestroy : MonoBehaviour {

	public static bool instantiated = false;


	// Use this for initialization
	void Start () {

		// The static flag keeps one copy across scene loads; later copies destroy themselves.
		if (instantiated) {
			DestroyImmediate(this.gameObject);
		} else {
			instantiated = true;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
