/*
 * Start clears the race flags. startCountDown ends the intro view and arms countDown, and Update
 * sets raceIsOn once countDown falls to 0 or below.
 */
using UnityEngine;

public class PauseRestart : MonoBehaviour {

	public float countDownTime = 3;
	float countDown;

	void Start () {
		Globals.raceIsOn = false;
		Globals.playerFinished = false;
	}

	void Update () {
		if (countDown > 0) {
			countDown -= Time.deltaTime;
			if (countDown <= 0) {
				Globals.raceIsOn = true;
			}
		}
	}

	public void startCountDown() {
		Globals.introCameraView = false;
		countDown = countDownTime;
	}
}
