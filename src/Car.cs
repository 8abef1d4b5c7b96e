using UnityEngine;

public class Car : MonoBehaviour {

	public float motorInput;
	public float steeringInput;
	public float spdDisp;			// Speed as shown, in km/h
	public float topSpeed = 160;
	public float acceleration = 40;	// km/h gained each second at full throttle
	public float deceleration = 20;	// km/h lost each second off the throttle
	public float steeringSpeed = 60;	// Degrees each second at full lock

	void FixedUpdate () {
		spdDisp = Mathf.Clamp(spdDisp + (motorInput > 0 ? acceleration : -deceleration) * Time.deltaTime, 0, topSpeed);
		transform.Rotate(0, steeringInput * steeringSpeed * Time.deltaTime, 0);
		transform.position += transform.forward * (spdDisp / 3.6f * Time.deltaTime);
	}

	public void resetOnTrack() {
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		spdDisp = 0;
	}

	public void startEngine() {
		audio.Play();
	}
}
