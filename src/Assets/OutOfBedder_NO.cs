/*
 * Turns arrow key presses into animator step triggers: Left fires StepR and Right fires StepL,
 * each clearing the opposite trigger.
 */
using UnityEngine;

public class OutOfBedder_NO : MonoBehaviour {

	public Animator animator;

	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown(KeyCode.LeftArrow)) {
			print("L");
			animator.SetTrigger("StepR");
			animator.ResetTrigger("StepL");
		}
		if (Input.GetKeyDown(KeyCode.RightArrow)) {
			print("R");
			animator.SetTrigger("StepL");
			animator.ResetTrigger("StepR");
		}

	}
}
