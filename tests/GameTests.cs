/*
 * Plays the scenes through Host and asserts on what the game scripts leave visible: positions,
 * angles, materials, time scale, Globals and the loaded level name. Globals, Time and PlayerPrefs
 * are static, so what one step sets stays for the next, even across a level load.
 */
using UnityEngine;
using Xunit;

public class GameTests : Scene {

	/// <summary>
	/// Gives the horizontal distance, ignoring height: (0, 5, -7) to the origin gives 7.
	/// </summary>
	static float Flat(Vector3 a, Vector3 b) {
		return Vector3.Distance(new Vector3(a.x, 0, a.z), new Vector3(b.x, 0, b.z));
	}

	[Fact]
	public void AnimationFixReplaysTheFlagEveryAnimationTime() {
		Scenes.Race();
		Animation flag = GameObject.Find("flag").GetComponent<Animation>();
		// Animation plays for its length of 1 s after each Play, so idle and playing windows
		// alternate, and these frame counts bracket each replay.
		Host.Frames(95, F);
		Assert.False(flag.isPlaying);
		Host.Frames(10, F);
		Assert.True(flag.isPlaying);
		Host.Frames(55, F);
		Assert.False(flag.isPlaying);
		Host.Frames(45, F);
		Assert.True(flag.isPlaying);
		// With animationRunning false, no replay is expected in the next 250 frames.
		GameObject.Find("flag").GetComponent<AnimationFix>().animationRunning = false;
		Host.Frames(250, F);
		Assert.False(flag.isPlaying);
	}

	[Fact]
	public void GarageDressesCarBodyCyclesBothWaysAndTurns() {
		Globals.chosenColor = 1;
		// A Time.timeScale of 0 survives the Empty load inside Garage, because Time is static.
		Globals.pause();
		BikeSelectionRoom room = Scenes.Garage();
		Host.Frame(F);
		Material[] mats = GameObject.Find("CarBody").renderer.materials;
		Assert.Equal("Green Green decal", mats[0].name + " " + mats[1].name);
		// Starting from index 1, two Next calls wrap 1 to 2 to 0 (Red), and Previous wraps back to
		// 2 (Blue).
		room.Next();
		room.Next();
		Assert.Equal("Red Red decal", mats[0].name + " " + mats[1].name);
		room.Previous();
		Assert.Equal("Blue Blue decal", mats[0].name + " " + mats[1].name);
		Host.Frames(50, F);
		Assert.Equal(10, room.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void IntroBacksAwayAndAKeyStartsTheCountdownAndEngines() {
		InGameMenu menu = Scenes.Race();
		Transform camera = GameObject.Find("Main Camera").transform, car = Player().transform;
		Host.Frame(F);
		float start = Vector3.Distance(camera.position, car.position);
		// While this flag is set, the Space press is expected to leave the intro running.
		menu.ButtonBuySlowMoDown = true;
		Host.Key(KeyCode.Space);
		Host.Frames(10, F);
		Assert.True(Vector3.Distance(camera.position, car.position) > start + 0.1f);
		Assert.True(Globals.introCameraView);
		menu.ButtonBuySlowMoDown = false;
		Host.Key(KeyCode.Space);
		Host.Frame(F);
		Assert.False(Globals.introCameraView);
		Assert.All(GameObject.Find("WaypointMaster").GetComponent<RaceData>().players, c => Assert.True(c.audio.isPlaying));
		// These counts bracket the end of PauseRestart's 3 s countdown.
		Host.Frames(140, F);
		Assert.False(Globals.raceIsOn);
		Host.Frames(20, F);
		Assert.True(Globals.raceIsOn);
	}

	[Fact]
	public void ChaseCameraFollowsFartherWithSpeedCirclesAtTheFinishAndRisesTopDown() {
		Racing();
		Transform camera = GameObject.Find("Main Camera").transform;
		Car car = Player();
		Host.Frames(100, F);
		// At rest the camera is expected to be 7 units behind on the flat, and about 9 after 100
		// frames of throttle.
		Assert.Equal(7, Flat(camera.position, car.transform.position), 2);
		Assert.True(camera.position.z < car.transform.position.z);
		car.motorInput = 1;
		Host.Frames(100, F);
		Assert.Equal(9, Flat(camera.position, car.transform.position), 1);
		Globals.playerFinished = true;
		Host.Frames(100, F);
		Assert.InRange(camera.eulerAngles.y, 30, 180);
		CameraFollow follow = camera.GetComponent<CameraFollow>();
		// Top-down view: the height above the car is expected to be 20 plus half the shown speed,
		// and a pitch of 90 looks straight down.
		follow.GTA_cam = true;
		Host.Frame(F);
		Assert.Equal(20 + car.spdDisp / 2, camera.position.y - car.transform.position.y, 2);
		Assert.Equal(90, camera.eulerAngles.x);
	}

	[Fact]
	public void DrivingButtonsSetTheInputsWhileHeldAndResetStandsTheCarUp() {
		Racing();
		Car car = Player();
		Host.Touches(Scenes.Finger("btn_accelerate", TouchPhase.Began), Scenes.Finger("btn_steerRight", TouchPhase.Began));
		Host.Frame(F);
		Host.Touches(Scenes.Finger("btn_accelerate", TouchPhase.Stationary), Scenes.Finger("btn_steerRight", TouchPhase.Stationary));
		Host.Frames(50, F);
		Assert.Equal(1, car.motorInput);
		Assert.Equal(1, car.steeringInput);
		// Car adds 40 km/h and turns 60 degrees each second at full input, so these ranges fit
		// about one second of driving.
		Assert.InRange(car.spdDisp, 38, 42);
		Assert.InRange(car.transform.eulerAngles.y, 50, 70);
		Host.Touches(Scenes.Finger("btn_accelerate", TouchPhase.Stationary), Scenes.Finger("btn_steerLeft", TouchPhase.Moved));
		Host.Frame(F);
		// Sliding the second finger onto btn_steerLeft is expected to give -1, and sliding it onto
		// no button to give 0.
		Assert.Equal(-1, car.steeringInput);
		Host.Touches(Scenes.Finger("btn_accelerate", TouchPhase.Stationary), Scenes.Off(TouchPhase.Moved));
		Host.Frame(F);
		Assert.Equal(0, car.steeringInput);
		Host.Touches(Scenes.Finger("btn_accelerate", TouchPhase.Ended));
		Host.Frames(10, F);
		Assert.Equal(0, car.motorInput);
		// Off the throttle, Car loses its deceleration of 20 km/h each second, so the speed falls
		// below 38.
		Assert.True(car.spdDisp < 38);
		car.transform.eulerAngles = new Vector3(10, 45, 90);
		Scenes.Tap("btn_reset");
		// The result is exact, because resetOnTrack keeps y and sets x and z to 0.
		Assert.Equal(new Vector3(0, 45, 0), car.transform.eulerAngles);
		Assert.Equal(0, car.spdDisp);
	}

	[Fact]
	public void SlowMotionLastsOneSpellOrTheBulletTimeLeft() {
		Racing();
		SlowMotionManager manager = GameObject.Find("GUI camera").GetComponent<SlowMotionManager>();
		Material picture = GameObject.Find("btn_slowMo").GetComponentInChildren<Renderer>().material;
		Renderer timer = GameObject.Find("slowMoTimer").GetComponentInChildren<Renderer>();
		manager.slowMotionDuration = 1;
		// A 1.5 s balance against a 1 s spell: the spell takes the smaller value, 1 s, which
		// leaves 0.5.
		PlayerPrefsManager.BulletTimeLeftInSeconds = 1.5f;
		Scenes.Tap("btn_slowMo");
		Host.Frame(F);
		Assert.True(Globals.slomo);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.Equal("GUI/buttonSlowMotionInUse", picture.mainTexture.name);
		Assert.True(timer.enabled);
		// Shortly into the 1 s spell, the timer text reads just under one second.
		Assert.StartsWith("00.9", timer.GetComponent<TextMesh>().text);
		Host.Frames(170, F);
		Assert.False(Globals.slomo);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0.5f, PlayerPrefsManager.BulletTimeLeftInSeconds, 3);
		Assert.Equal("GUI/buttonSlowMotion", picture.mainTexture.name);
		Assert.False(timer.enabled);
		Scenes.Tap("btn_slowMo");
		// The second spell lasts min(0.5 left, 1) = 0.5.
		Assert.Equal(0.5f, manager.slowMotionTimer, 1);
		Host.Frames(100, F);
		// The balance is exactly 0, because Update never charges more than the timer holds.
		Assert.Equal(0, PlayerPrefsManager.BulletTimeLeftInSeconds);
		Scenes.Tap("btn_slowMo");
		Assert.False(Globals.slomo);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseMenuPausesResumesAndTogglesSound() {
		Racing();
		TextMesh label = GameObject.Find("btn_4_sound").GetComponentInChildren<TextMesh>();
		Scenes.Click("btn_menu");
		Assert.True(Globals.paused());
		Scenes.Tap("btn_4_sound");
		Assert.Equal("Sound: Off", label.text);
		Assert.Equal(0, AudioListener.volume);
		Scenes.Tap("btn_4_sound");
		Assert.Equal("Sound: On", label.text);
		Assert.Equal(1, AudioListener.volume);
		Host.Key(KeyCode.Escape);
		Host.Frame(F);
		Assert.False(Globals.paused());
		Assert.True(GameObject.Find("btn_accelerate").collider.enabled);
		Assert.False(GameObject.Find("btn_1_resume").collider.enabled);
		PlayerPrefsManager.BulletTimeLeftInSeconds = 5;
		Scenes.Tap("btn_slowMo");
		Host.Key(KeyCode.P);
		Host.Frame(F);
		Assert.True(Globals.paused());
		Scenes.Tap("btn_1_resume");
		// Globals.pause saved 0.3 before setting the scale to 0, and resuming restores that value
		// rather than 1.
		Assert.Equal(0.3f, Time.timeScale);
		Host.Frame(F);
		Assert.True(GameObject.Find("btn_accelerate").collider.enabled);
		Scenes.Click("btn_menu");
		Scenes.Tap("btn_2_restart");
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
		// Restart goes through Globals.restartRace: scale 1, slomo off, and LoadingScreen loaded
		// at the frame's end.
		Assert.Equal(1, Time.timeScale);
		Assert.False(Globals.slomo);
	}

	[Fact]
	public void PauseMenuMainMenuLoadsTheFrontScreen() {
		Racing();
		Scenes.Click("btn_menu");
		Scenes.Tap("btn_3_main");
		Assert.Equal("FrontScreen3D2", Application.loadedLevelName);
		Assert.False(Globals.paused());
	}

	[Fact]
	public void ResultsTableOpensTheNextRaceOnlyAtTheNeededPlace() {
		InGameMenu menu = Racing();
		Renderer next = GameObject.Find("btnNextRace").GetComponentInChildren<Renderer>();
		int level = Globals.level;
		Globals.lastFinished = 4;
		menu.raceTableButtonsInit();
		Assert.False(next.enabled);
		Scenes.Tap("btnNextRace");
		Assert.Equal(level, Globals.level);
		// "Empty" is the name Scenes.Empty loaded, so the hidden button loaded nothing.
		Assert.Equal("Empty", Application.loadedLevelName);
		Globals.lastFinished = 3;
		menu.raceTableButtonsInit();
		Assert.True(next.enabled);
		Scenes.Tap("btnNextRace");
		Assert.Equal(level + 1, Globals.level);
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
	}

	[Fact]
	public void ResultsTableRestartsTheRace() {
		InGameMenu menu = Racing();
		menu.raceTableButtonsInit();
		Scenes.Tap("btnRestartRace");
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
	}
}
