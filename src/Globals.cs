/*
 * Holds race state in statics that outlive level loads, and keeps pause and sound in
 * Time.timeScale and AudioListener.volume.
 */
using UnityEngine;

public static class Globals {

	public static Material[] playerColors;
	public static Material[] playerDecals;
	public static int chosenColor;
	public static int level;
	public static int lastFinished;

	public static bool introCameraView;
	public static bool raceIsOn;
	public static bool playerFinished;
	public static bool slomo;

	static float timeScaleBeforePause = 1;

	public static bool soundEnabled {
		get { return AudioListener.volume > 0; }
		set { AudioListener.volume = value ? 1 : 0; }
	}

	public static void pause() {
		// Only the first of repeated pauses saves the scale, so a second call doesn't store 0.
		// Unpause can then restore, for example, slow motion's 0.3.
		if (!paused()) {
			timeScaleBeforePause = Time.timeScale;
		}
		Time.timeScale = 0;
	}

	public static bool paused() {
		return Time.timeScale == 0;
	}

	// normalSpeed also ends slow motion; otherwise the race goes on at the speed it had before the pause.
	public static void unpause(bool normalSpeed) {
		if (normalSpeed) {
			slomo = false;
			Time.timeScale = 1;
		} else if (paused()) {
			Time.timeScale = timeScaleBeforePause;
		}
	}

	public static void restartRace() {
		// Returns to speed 1 with slomo off before the load, so the next race doesn't start
		// slowed.
		unpause(true);
		Application.LoadLevel("LoadingScreen");
	}
}
