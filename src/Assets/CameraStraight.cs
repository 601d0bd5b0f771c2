using UnityEngine;

public class CameraStraight : MonoBehaviour {
	float starty;
	// Use this for initialization
	void Start () {
		starty = transform.position.y;

	}
	
	// Update is called once per frame
	void Update () {

	}

	void LateUpdate() {

		// LateUpdate runs after Update, so it undoes any pitch and vertical drift from this frame.
		var dir = transform.forward;
		dir.y = 0;
		transform.forward = dir;
			
		var pos = transform.position;
		pos.y = starty;
		transform.position = pos;
	}
}
