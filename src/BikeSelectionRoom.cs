/*
 * Runs a car colour picker. Start copies the inspector colour and decal arrays into Globals,
 * applies the pair at Globals.chosenColor to the object named CarBody and unpauses. Next and
 * Previous step that shared index with wraparound and reapply the pair, while Update spins this
 * object about Y at rotationSpeed degrees per second.
 */
using UnityEngine;

public class BikeSelectionRoom : MonoBehaviour {

	public Material[] carColor;
	public Material[] carDecal;
	protected Material _carColor, _carDecal;
	protected Transform pickBike;
	protected Material[] mats;
	public int rotationSpeed = 10;

	void Start () {
		_carColor = carColor[0];
		_carDecal = carDecal[0];
		mats = new Material[2];
		Globals.playerColors = new Material[carColor.Length];
		Globals.playerDecals = new Material[carDecal.Length];
		// The loop runs over carColor's length, so carDecal needs at least as many entries, and
		// index i pairs a colour with its decal.
		for (int i = 0; i < carColor.Length; i++) {
			Globals.playerColors[i] = carColor[i];
			Globals.playerDecals[i] = carDecal[i];
		}
		mats[0] = Globals.playerColors[Globals.chosenColor];
		mats[1] = Globals.playerDecals[Globals.chosenColor];

		GameObject.Find("CarBody").renderer.materials = mats;

		Globals.unpause(true);

	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0, rotationSpeed * Time.deltaTime, 0);
	}

	public void Next() {
		Globals.chosenColor ++;
		if (Globals.chosenColor >= Globals.playerColors.Length) {
			// Wraps past the last entry: with 4 colours, index 3 steps to 0.
			Globals.chosenColor = 0;
		}
		mats[0] = Globals.playerColors[Globals.chosenColor];
		mats[1] = Globals.playerDecals[Globals.chosenColor];
		GameObject.Find("CarBody").renderer.materials = mats;
	}

	public void Previous() {
		Globals.chosenColor --;
		if (Globals.chosenColor < 0) {
			// Wraps below zero: with 4 colours, index 0 steps back to 3.
			Globals.chosenColor = Globals.playerColors.Length-1;
		}
		mats[0] = Globals.playerColors[Globals.chosenColor];
		mats[1] = Globals.playerDecals[Globals.chosenColor];
		GameObject.Find("CarBody").renderer.materials = mats;
	}
}
