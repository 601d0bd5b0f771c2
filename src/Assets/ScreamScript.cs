/*
 * Swaps between two mouth objects and sets the sound volume to 0.5 or 0 while keys are held; when
 * silent is set, the volume is left untouched.
 */
using UnityEngine;

public class ScreamScript : MonoBehaviour {
	
	public GameObject screamMouth;
	public GameObject silentMouth;
	
	bool screaming;
	public bool silent = false;
	public AudioSource snd;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// anyKeyDown is true only on the frame of a press, so screaming stays on until no key at
		// all is held.
		if (Input.anyKeyDown) {
			screaming = true;
		} else if (!Input.anyKey) {
			screaming = false;
			
		}
		
		if (screaming) {
			if (screamMouth != null) {
				screamMouth.SetActive(true);
				silentMouth.SetActive(false);
			}
			if (!silent) snd.volume = 0.5f;
		} else {
			if (screamMouth != null) {
				screamMouth.SetActive(false);
				silentMouth.SetActive(true);
			}
			if (!silent) snd.volume = 0f;
		}
		
	}
}
