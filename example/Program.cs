/*
 * Runs the garage and then the race with no engine: Scenes builds each one, Host runs the frames
 * and stages input, and the console shows the result of each step. Staged input acts only in the
 * next Frame. Keys and a mouse release last for that one frame, and touches stay until they reach
 * an Ended phase. Globals, Time and PlayerPrefs are static, so they outlive each level load.
 */
using System;
using UnityEngine;

// Unity's part: builds the scenes, runs their frames and feeds them input, printing what the game shows.
public static class Program {

	/// <summary>
	/// Game seconds per frame, before Host scales it by Time.timeScale.
	/// </summary>
	const float frame = 0.02f;

	public static void Main() {
		BikeSelectionRoom room = Scenes.Garage();
		Renderer carBody = GameObject.Find("CarBody").renderer;
		Host.Frame(frame);
		Console.WriteLine("Garage: CarBody in {0} with {1}", carBody.materials[0].name, carBody.materials[1].name);
		room.Next(); room.Next(); room.Next();
		Console.WriteLine("Garage: Next three times: {0} with {1}", carBody.materials[0].name, carBody.materials[1].name);
		room.Previous();
		Console.WriteLine("Garage: Previous: {0} with {1}", carBody.materials[0].name, carBody.materials[1].name);
		// Together with the frame above, 50 frames of 0.02 s make the one second named in the
		// message.
		Host.Frames(49, frame);
		Console.WriteLine("Garage: after 1 s the stand has turned {0:0.0} degrees", room.transform.eulerAngles.y);

		InGameMenu menu = Scenes.Race();
		Car car = GameObject.Find("Car_player").GetComponent<Car>();
		Transform camera = GameObject.Find("Main Camera").transform;
		RaceData race = GameObject.Find("WaypointMaster").GetComponent<RaceData>();
		Host.Frame(frame);
		Console.WriteLine("1. Intro: camera {0:0.00} from the car", Vector3.Distance(camera.position, car.transform.position));
		Host.Frames(100, frame);
		Console.WriteLine("1. Intro: after 2 s the camera has backed away to {0:0.00}", Vector3.Distance(camera.position, car.transform.position));
		// The key counts only in the frame that follows, because Host.Frame clears keys at its
		// end.
		Host.Key(KeyCode.Space);
		Host.Frame(frame);
		Console.WriteLine("1. A key: intro view {0}, engines running {1}", Globals.introCameraView, Array.FindAll(race.players, c => c.audio.isPlaying).Length);
		// 3.1 s is a little over PauseRestart's countDownTime of 3 s, which its Update counts down
		// by deltaTime.
		Host.Frames(155, frame);
		Console.WriteLine("1. After the countdown: race is on {0}", Globals.raceIsOn);

		Host.Touches(Scenes.Finger("btn_accelerate", TouchPhase.Began), Scenes.Finger("btn_steerLeft", TouchPhase.Began));
		Host.Frame(frame);
		// Host keeps every touch whose phase comes before Ended, so without this switch each frame
		// would see Began again.
		Host.Touches(Scenes.Finger("btn_accelerate", TouchPhase.Stationary), Scenes.Finger("btn_steerLeft", TouchPhase.Stationary));
		Host.Frames(100, frame);
		Console.WriteLine("2. Accelerate and left held 2 s: {0:0.0} km/h, heading {1:0.0}, camera {2:0.00} behind", car.spdDisp, car.transform.eulerAngles.y, Vector3.Distance(camera.position, car.transform.position));
		Host.Touches(Scenes.Finger("btn_accelerate", TouchPhase.Stationary), Scenes.Off(TouchPhase.Moved));
		Host.Frame(frame);
		Console.WriteLine("2. Second finger slides off: steering {0}, motor {1}", car.steeringInput, car.motorInput);
		// An Ended touch is seen in the first of these frames and then dropped, which leaves no
		// finger on the screen.
		Host.Touches(Scenes.Finger("btn_accelerate", TouchPhase.Ended));
		Host.Frames(50, frame);
		Console.WriteLine("2. First finger lifts: motor {0}, 1 s later {1:0.0} km/h", car.motorInput, car.spdDisp);

		// Nothing has been stored for bullet time in this run, so PlayerPrefs.GetFloat gives 0. If
		// the tap reaches useSlowmotion, its left > 0 check starts nothing.
		Scenes.Tap("btn_slowMo");
		Console.WriteLine("3. Slow motion with no bullet time: time scale {0}, label {1}", Time.timeScale, GameObject.Find("slowMoLabel").GetComponentInChildren<TextMesh>().text);

		// Car.resetOnTrack keeps only the heading and zeroes the speed, so a roll of 90 here shows
		// whether the reset ran.
		car.transform.eulerAngles = new Vector3(0, car.transform.eulerAngles.y, 90);
		Scenes.Tap("btn_reset");
		Console.WriteLine("4. Reset: roll {0}, {1} km/h", car.transform.eulerAngles.z, car.spdDisp);

		Scenes.Click("btn_menu");
		Console.WriteLine("5. Mouse click on btn_menu: paused {0}", Globals.paused());
		TextMesh sound = GameObject.Find("btn_4_sound").GetComponentInChildren<TextMesh>();
		for (int i = 0; i < 2; i++) {
			Host.Touches(Scenes.Finger("btn_4_sound", TouchPhase.Began));
			Host.Frame(frame);
			Color pressed = sound.renderer.material.color;
			Host.Touches(Scenes.Finger("btn_4_sound", TouchPhase.Ended));
			Host.Frame(frame);
			Console.WriteLine("5. btn_4_sound (text {0} while pressed): label \"{1}\", volume {2}", pressed.r == 1 ? "white" : "black", sound.text, AudioListener.volume);
		}
		Host.Key(KeyCode.Escape);
		Host.Frame(frame);
		Console.WriteLine("5. Escape: paused {0}", Globals.paused());
		Host.Key(KeyCode.P);
		Host.Frame(frame);
		Console.WriteLine("5. P: paused {0}", Globals.paused());
		Scenes.Tap("btn_1_resume");
		Console.WriteLine("5. btn_1_resume: paused {0}", Globals.paused());

		Animation flag = GameObject.Find("flag").GetComponent<Animation>();
		// Starts from the current state, so a clip that is already running is not reported as a
		// new start.
		bool wasPlaying = flag.isPlaying;
		for (int i = 0; i < 300; i++) {
			Host.Frame(frame);
			if (flag.isPlaying && !wasPlaying)
				Console.WriteLine("6. The flag's animation replays at {0:0.00} s", Time.time);
			wasPlaying = flag.isPlaying;
		}

		Globals.playerFinished = true;
		// Place 2 is checked against the m_neededPosition of 3 set in Scenes.Race.
		Globals.lastFinished = 2;
		menu.raceTableButtonsInit();
		Console.WriteLine("7. 2nd, needed 3rd: btnNextRace shown {0}", GameObject.Find("btnNextRace").GetComponentInChildren<Renderer>().enabled);
		Scenes.Tap("btnNextRace");
		// LoadLevel takes effect only at the end of a frame, so the name printed is the one loaded
		// during Tap's frames.
		Console.WriteLine("7. btnNextRace: level {0}, loaded {1}", Globals.level, Application.loadedLevelName);
	}
}
