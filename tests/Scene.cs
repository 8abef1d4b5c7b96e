using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with no input, normal speed, sound on and no bullet time.
public abstract class Scene {

	protected const float F = 0.02f;

	protected Scene() {
		Host.Touches();
		Host.Mouse(Vector3.zero, false);
		Time.timeScale = 1;
		Globals.slomo = false;
		AudioListener.volume = 1;
		PlayerPrefsManager.BulletTimeLeftInSeconds = 0;
	}

	// The race after its intro and countdown.
	protected static InGameMenu Racing() {
		InGameMenu menu = Scenes.Race();
		Host.Frame(F);
		menu.GetComponent<PauseRestart>().startCountDown();
		Host.Frames(160, F);
		return menu;
	}

	protected static Car Player() {
		return GameObject.Find("Car_player").GetComponent<Car>();
	}
}
