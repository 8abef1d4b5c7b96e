/*
 * Builds the garage and the race in code: Empty clears the old scene, then objects are created and
 * their components added and filled. AddComponent sends Awake at once, so a field set after it is
 * seen only from Start on, which the next Host.Frame runs. Finger, Off, Click and Tap turn a
 * button's position into input for the following frames.
 */
using UnityEngine;

// The scenes' part: builds the garage and the race in code, as Unity would load them.
public static class Scenes {

	static readonly string[] uiButtons = { "btn_menu", "btn_accelerate", "btn_steerLeft", "btn_steerRight", "btn_reset", "btn_slowMo" };
	/// <summary>
	/// Race's loop pairs these with uiButtons by index and runs uiButtons.Length times, so this
	/// array must be at least as long.
	/// </summary>
	static readonly string[] menuButtons = { "btn_1_resume", "btn_2_restart", "btn_3_main", "btn_4_sound", "btnRestartRace", "btnNextRace" };

	// An empty scene, as after a level load.
	public static void Empty() {
		Application.LoadLevel("Empty");
		// A zero-length frame lets the old scene's scripts run without advancing time, then clears
		// that scene and sets loadedLevelName to "Empty".
		Host.Frame(0);
	}

	public static BikeSelectionRoom Garage() {
		Empty();
		string[] names = { "Red", "Green", "Blue" };
		Material[] colors = new Material[3], decals = new Material[3];
		for (int i = 0; i < 3; i++) {
			colors[i] = new Material { name = names[i] };
			decals[i] = new Material { name = names[i] + " decal" };
		}
		GameObject stand = new GameObject("Stand");
		GameObject carBody = new GameObject("CarBody");
		carBody.AddComponent<Renderer>();
		carBody.transform.parent = stand.transform;
		BikeSelectionRoom room = stand.AddComponent<BikeSelectionRoom>();
		room.carColor = colors;
		room.carDecal = decals;
		return room;
	}

	public static InGameMenu Race() {
		Empty();
		Car[] cars = new Car[5];
		for (int i = 0; i < 5; i++) {
			GameObject car = new GameObject(i == 0 ? "Car_player" : "Car_rival" + i);
			// Cars stand 4 units apart on x: the player at 0 and rival 4 at 16.
			car.transform.position = new Vector3(4 * i, 0, 0);
			car.AddComponent<AudioSource>();
			cars[i] = car.AddComponent<Car>();
		}
		new GameObject("WaypointMaster").AddComponent<RaceData>().players = cars;

		GameObject mainCamera = new GameObject("Main Camera");
		mainCamera.AddComponent<Camera>();
		mainCamera.transform.position = new Vector3(0, 2, -6);
		// From (0, 2, -6) toward the player at the origin, LookAt gives a pitch of atan2(2, 6),
		// about 18.4 degrees downward, and a yaw of 0.
		mainCamera.transform.LookAt(cars[0].transform);
		CameraFollow follow = mainCamera.AddComponent<CameraFollow>();
		follow.target = cars[0].transform;
		follow.carTarget = cars[0];

		GameObject flag = new GameObject("flag");
		flag.AddComponent<Animation>();
		flag.AddComponent<AnimationFix>().animationTime = 2;

		// The buttons stand in a row in front of the GUI camera, one every 100 pixels.
		for (int i = 0; i < uiButtons.Length; i++) {
			MakeButton(uiButtons[i], 100 * i, Button.ButtonType.UI);
			// UI buttons sit at x 0 to 500, y 0, z 10, and each menu button sits above its partner
			// at y 100. Boxes 80 wide leave 20-pixel gaps between them.
			MakeButton(menuButtons[i], 100 * i, Button.ButtonType.Menu).transform.position += Vector3.up * 100;
		}
		GameObject label = new GameObject("slowMoLabel");
		Text("txt", label.transform);
		GameObject timer = new GameObject("slowMoTimer");
		Text("txt", timer.transform);

		GameObject gui = new GameObject("GUI camera");
		gui.AddComponent<Camera>();
		InGameMenu menu = gui.AddComponent<InGameMenu>();
		gui.AddComponent<SlowMotionManager>();
		gui.AddComponent<PauseRestart>();
		menu.m_neededPosition = 3;
		menu.m_slowMoButton = GameObject.Find("btn_slowMo");
		menu.m_slowMoLabel = label;
		menu.m_slowMoTimer = timer;
		return menu;
	}

	static GameObject Text(string name, Transform parent) {
		GameObject text = new GameObject(name);
		text.AddComponent<TextMesh>();
		text.AddComponent<Renderer>();
		text.transform.parent = parent;
		return text;
	}

	// A collider tagged "Button" with its picture and its text, black on white.
	static GameObject MakeButton(string name, float x, Button.ButtonType type) {
		GameObject button = new GameObject(name);
		button.tag = "Button";
		button.transform.position = new Vector3(x, 0, 10);
		button.transform.localScale = new Vector3(80, 80, 1);
		button.AddComponent<Collider>();
		// Added before the text, so GetComponentInChildren<Renderer> on a button returns this
		// plane, which the tests rely on.
		new GameObject("plane1x1").AddComponent<Renderer>().transform.parent = button.transform;
		Text("txt", button.transform).renderer.material.color = new Color(0, 0, 0, 1);
		button.AddComponent<Button>().m_buttonType = type;
		return button;
	}

	// A finger on a button, where the screen shows it.
	public static Touch Finger(string button, TouchPhase phase) {
		Vector3 p = GameObject.Find(button).transform.position;
		// The GUI camera sits at the origin facing +z, so a ray from this point hits the button's
		// box at distance 9.5.
		return new Touch { position = new Vector2(p.x, p.y), phase = phase };
	}

	// A finger on no button.
	public static Touch Off(TouchPhase phase) {
		return new Touch { position = new Vector2(-500, -500), phase = phase };
	}

	public static void Click(string button) {
		Vector3 p = GameObject.Find(button).transform.position;
		Host.Mouse(p, true);
		Host.Frame(0.02f);
		// Host.Mouse sets mouseUp on this change from held to released, and the next Frame clears
		// it, so the release is seen exactly once.
		Host.Mouse(p, false);
		Host.Frame(0.02f);
	}

	public static void Tap(string button) {
		Host.Touches(Finger(button, TouchPhase.Began));
		Host.Frame(0.02f);
		Host.Touches(Finger(button, TouchPhase.Ended));
		Host.Frame(0.02f);
	}
}
