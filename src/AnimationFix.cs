/*
 * Replays the attached legacy animation every animationTime seconds while animationRunning is
 * true, counting down in FixedUpdate and restarting the countdown each time it plays.
 */
using UnityEngine;

public class AnimationFix : MonoBehaviour {

	public float animationTime;
	private float animationFixCounter;
	public bool animationRunning = true;

	// Use this for initialization
	void Start () {
		animationFixCounter = animationTime;
	}
	
	void FixedUpdate () {

		if (animationRunning) {
			if (animationFixCounter > 0) {
				animationFixCounter -=  Time.deltaTime;
			}

			// If animationTime is zero or negative, this replays on every fixed step.
			if (animationFixCounter <= 0) {
				resetCounter();
			}
		}
	}

	public void enableFix() {
		animationRunning = true;
	}

	private void disableFix() {
		animationRunning = false;
	}

	private void resetCounter() {
		animationFixCounter = animationTime;
		animation.Play ();
	}



}
