/*
 * Holds the stored bullet-time balance in seconds; PlayerPrefs gives 0 when nothing is stored.
 */
using UnityEngine;

public static class PlayerPrefsManager {

	public static float BulletTimeLeftInSeconds {
		get { return PlayerPrefs.GetFloat("BulletTimeLeftInSeconds"); }
		set { PlayerPrefs.SetFloat("BulletTimeLeftInSeconds", value); }
	}
}
