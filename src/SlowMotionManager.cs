/*
 * Spends bullet time: useSlowmotion starts a spell lasting the smaller of slowMotionDuration and
 * the balance. Update charges each frame's scaled deltaTime to both until the spell ends.
 */
using UnityEngine;

public class SlowMotionManager : MonoBehaviour {

	public float slowMotionTimer;
	public float slowMotionDuration = 5;	// One spell, in seconds
	public float slowMotionTimeScale = 0.3f;

	void Update () {
		if (Globals.slomo) {
			// Never charges more than the timer holds, so the timer ends at exactly 0. With 0.004
			// s left and a deltaTime of 0.006, only 0.004 is charged.
			float used = Time.deltaTime < slowMotionTimer ? Time.deltaTime : slowMotionTimer;
			slowMotionTimer -= used;
			PlayerPrefsManager.BulletTimeLeftInSeconds -= used;
			if (slowMotionTimer <= 0) {
				Globals.slomo = false;
				Time.timeScale = 1;
			}
		}
	}

	public void useSlowmotion() {
		float left = PlayerPrefsManager.BulletTimeLeftInSeconds;
		if (!Globals.slomo && left > 0) {
			Globals.slomo = true;
			Time.timeScale = slowMotionTimeScale;
			slowMotionTimer = left < slowMotionDuration ? left : slowMotionDuration;
		}
	}
}
