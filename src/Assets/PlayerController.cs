/*
 * Moves a character by way of its animator states, driven by the Horizontal input axis. Input past
 * a 0.1 dead zone fires a step trigger. Each frame, the current base-layer state then decides the
 * motion: step states push the NavMeshAgent forward at speed, and turn states rotate the character
 * about world up by turnspeed degrees per second.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public Animator animator;
	public float speed = 1f;
	public float turnspeed = 1f;
	private NavMeshAgent agent;
	// Use this for initialization
	void Start () { 
		agent = GetComponent<NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () {

		float horizAxis = Input.GetAxis ("Horizontal");

		if (horizAxis < -0.1f) {
		    animator.SetTrigger("StepR");
			animator.ResetTrigger("StepL");
		}
		
		if (horizAxis > 0.1f) {
			animator.SetTrigger("StepL");
			animator.ResetTrigger("StepR");
		}
			
		// While stepping, triggers set earlier this frame are cleared again, so held input cannot
		// queue another step.
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo (0);
		if (stateInfo.IsName ("StepR")) {
			agent.velocity = transform.forward * speed;
			animator.ResetTrigger("StepR");
			animator.ResetTrigger("StepL");
		}  else if (stateInfo.IsName ("StepL")) {
			agent.velocity = transform.forward * speed;
			animator.ResetTrigger("StepR");
			animator.ResetTrigger("StepL");
		} else {
			agent.velocity = Vector3.zero;
		}
		  		
		// Turn states also take the else branch above, so the agent stands still while it rotates.
		if (stateInfo.IsName ("TurnR")) {
			transform.rotation = Quaternion.AngleAxis(turnspeed * Time.deltaTime, Vector3.up) * transform.rotation;
			animator.ResetTrigger("StepR");
			animator.ResetTrigger("StepL");


		}
		
		if (stateInfo.IsName ("TurnL")) {
			transform.rotation = Quaternion.AngleAxis(-turnspeed * Time.deltaTime, Vector3.up) * transform.rotation;
			animator.ResetTrigger("StepR");
			animator.ResetTrigger("StepL");

		}
		
		
	}
}
