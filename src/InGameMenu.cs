/*
 * Drives the in-race overlay through a shared ButtonManager. It registers the driving, reset,
 * slow-motion and menu buttons once the race runs unpaused, the pause menu while paused, and the
 * race table buttons on request, clearing registrations before switching sets on most paths. The
 * flags m_GUIButtonsInit and m_pauseMenuInit keep each set from being registered twice, and button
 * handlers reset them so Update registers again later. Each frame it also updates the slow-motion
 * texture, bullet time label and countdown, and Escape or P toggles pause during an unfinished
 * race.
 */
using UnityEngine;

[RequireComponent(typeof(ButtonManager))]
public class InGameMenu : MonoBehaviour
{
	ButtonManager m_buttonManager;
	SlowMotionManager m_slowMotionManager;

	bool m_pauseMenuInit;
	bool m_GUIButtonsInit;
	bool m_raceTableButtonsInit;
	public bool RaceTableButtonInit {
		set { m_raceTableButtonsInit = value; }
	}
	bool m_buySlowMobuttonInit;
	/// <summary>
	/// Read by the intro camera, which only starts the countdown on a key press while this is
	/// false.
	/// </summary>
	public bool ButtonBuySlowMoDown {
		get;
		set;
	}
	/// <summary>
	/// Worst finishing position, compared with &lt;=, that still unlocks the next race.
	/// </summary>
	public int m_neededPosition;

	public GameObject m_slowMoButton;
	public GameObject m_slowMoLabel;
	public GameObject m_slowMoTimer;

	

	

	void Start ()
	{
		m_buttonManager = GetComponent<ButtonManager>();
		m_slowMotionManager = GetComponent<SlowMotionManager>();
	}

	void Update ()
	{
		// The flag guard matters because ButtonManager's Dictionary.Add throws on a name that is
		// already registered.
		if (Globals.raceIsOn && !Globals.paused() && !m_GUIButtonsInit) {
			inGameButtonsInit();
		}
		// This path registers the pause buttons without clearing the in-game set first, unlike the
		// key and btn_menu paths.
		if (Globals.paused() && !m_pauseMenuInit) {
			pauseMenuInit();
		}

		TextMesh[] meshes;
		Renderer[] renderers;

		if (Globals.slomo) {
			// Resources.Load runs every frame for whichever texture matches Globals.slomo.
			m_slowMoButton.GetComponentInChildren<Renderer>().material.mainTexture = (Texture) Resources.Load("GUI/buttonSlowMotionInUse");
		} else {
			m_slowMoButton.GetComponentInChildren<Renderer>().material.mainTexture = (Texture) Resources.Load("GUI/buttonSlowMotion");
		}

		

		meshes = m_slowMoLabel.GetComponentsInChildren<TextMesh>();
		for (uint i = 0; i < meshes.Length; ++ i) {
			meshes[i].text = PlayerPrefsManager.BulletTimeLeftInSeconds.ToString("00.00");
		}

		
		// The countdown shows only above 0.05 seconds; for example 3.456 prints as 03.46.
		if (m_slowMotionManager.slowMotionTimer > 0.05f) {
			renderers = m_slowMoTimer.GetComponentsInChildren<Renderer>();
			for (uint i = 0; i < renderers.Length; ++i) {
				renderers[i].enabled = true;
			}
			
			meshes = m_slowMoTimer.GetComponentsInChildren<TextMesh>();
			for (uint i = 0; i < meshes.Length; ++ i) {
				meshes[i].text = m_slowMotionManager.slowMotionTimer.ToString("00.00");
			}
		}
		else {
			renderers = m_slowMoTimer.GetComponentsInChildren<Renderer>();
			for (uint i = 0; i < renderers.Length; ++i) {
				renderers[i].enabled = false;
			}
		}

		// Ignored before the race starts and after the player finishes; each branch clears every
		// registration before loading the other set.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("p")) {
			if (Globals.raceIsOn && !Globals.playerFinished) {
				if (Globals.paused()) {
					m_buttonManager.unregisterAll();
					inGameButtonsInit();
					Globals.unpause(false);
				}
				else {
					m_buttonManager.unregisterAll();
					pauseMenuInit();
					Globals.pause();
				}
			}
		}

		
	}

	private void inGameButtonsInit()
	{
		// Pauses before clearing, and resetting m_GUIButtonsInit lets Update rebuild the driving
		// buttons after resume.
		m_buttonManager.registerButtonWithClickAction("btn_menu", (GameObject sender) => {
			Globals.pause();
			m_buttonManager.unregisterAll();
			m_GUIButtonsInit = false;
			pauseMenuInit();
			Helper.Vibrator.vibrate(25);
		});

		m_buttonManager.registerButton("btn_accelerate");
		// Stay sets full throttle, repeated at the button's cooldown; exit and click both return
		// it to zero, so lifting the finger stops the throttle whichever way the touch ends.
		m_buttonManager["btn_accelerate"].GetComponent<Button>().OnStay += (GameObject sender) => {
			GameObject.Find("Car_player").GetComponent<Car>().motorInput = 1;
		};
		m_buttonManager["btn_accelerate"].GetComponent<Button>().OnExit += (GameObject sender) => {
			GameObject.Find("Car_player").GetComponent<Car>().motorInput = 0;
		};
		m_buttonManager["btn_accelerate"].GetComponent<Button>().OnClicked += (GameObject sender) => {
			GameObject.Find("Car_player").GetComponent<Car>().motorInput = 0;
		};

		m_buttonManager.registerButton("btn_steerLeft");
		m_buttonManager["btn_steerLeft"].GetComponent<Button>().OnStay += (GameObject sender) => {
			GameObject.Find("Car_player").GetComponent<Car>().steeringInput = -1;
		};
		m_buttonManager["btn_steerLeft"].GetComponent<Button>().OnExit += (GameObject sender) => {
			GameObject.Find("Car_player").GetComponent<Car>().steeringInput = 0;
		};
		m_buttonManager["btn_steerLeft"].GetComponent<Button>().OnClicked += (GameObject sender) => {
			GameObject.Find("Car_player").GetComponent<Car>().steeringInput = 0;
		};

		m_buttonManager.registerButton("btn_steerRight");
		// Same pattern as steer left with +1, and both steering buttons write the same
		// steeringInput field.
		m_buttonManager["btn_steerRight"].GetComponent<Button>().OnStay += (GameObject sender) => {
			GameObject.Find("Car_player").GetComponent<Car>().steeringInput = 1;
		};
		m_buttonManager["btn_steerRight"].GetComponent<Button>().OnExit += (GameObject sender) => {
			GameObject.Find("Car_player").GetComponent<Car>().steeringInput = 0;
		};
		m_buttonManager["btn_steerRight"].GetComponent<Button>().OnClicked += (GameObject sender) => {
			GameObject.Find("Car_player").GetComponent<Car>().steeringInput = 0;
		};

		m_buttonManager.registerButtonWithClickAction("btn_reset", (GameObject sender) => {
			GameObject.Find("Car_player").GetComponent<Car>().resetOnTrack();
			Helper.Vibrator.vibrate(25);
		});

		m_buttonManager.registerButtonWithClickAction("btn_slowMo", (GameObject sender) => {
			m_slowMotionManager.useSlowmotion();
		});

		m_GUIButtonsInit = true;
	}

	private void pauseMenuInit()
	{
		// Resume clears both flags, so the next unpaused Update rebuilds the in-game buttons once.
		m_buttonManager.registerButtonWithClickAction("btn_1_resume", (GameObject sender) => {
			Globals.unpause(false);
			m_buttonManager.unregisterAll();
			m_pauseMenuInit = false;
			m_GUIButtonsInit = false;		
		});

		// Only the pause flag is reset here; m_GUIButtonsInit keeps its current value.
		m_buttonManager.registerButtonWithClickAction("btn_2_restart", (GameObject sender) => {
			Globals.restartRace();
			m_buttonManager.unregisterAll();
			m_pauseMenuInit = false;	
		});

		m_buttonManager.registerButtonWithClickAction("btn_3_main", (GameObject sender) => {
			Application.LoadLevel("FrontScreen3D2");
			Globals.unpause(true);
		});

		m_buttonManager.registerButtonWithClickAction("btn_4_sound", (GameObject sender) => {
			toggleSound(sender);
		});

		m_pauseMenuInit = true;
	}

	public void raceTableButtonsInit()
	{
		Renderer[] renderers;
		// Clears every current registration first, whichever set was active.
		m_buttonManager.unregisterAll();
		m_raceTableButtonsInit = true;

		m_buttonManager.registerButtonWithClickAction("btnRestartRace", (GameObject sender) => {
			Globals.restartRace();
			m_buttonManager.unregisterAll();
		});

		// A lower position is better: with m_neededPosition 3, finishing 1st to 3rd shows and
		// registers btnNextRace, while 4th hides it and leaves it unregistered.
		if (Globals.lastFinished <= m_neededPosition) {
			renderers = GameObject.Find("btnNextRace").GetComponentsInChildren<Renderer>();
			foreach (Renderer rend in renderers) {
				rend.enabled = true;
			}
			m_buttonManager.registerButtonWithClickAction("btnNextRace", (GameObject sender) => {
				Globals.level ++;
				Application.LoadLevel("LoadingScreen");
			});
		} else {
			renderers = GameObject.Find("btnNextRace").GetComponentsInChildren<Renderer>();
			foreach (Renderer rend in renderers) {
				rend.enabled = false;
			}
		}
	}

	private void toggleSound (GameObject sender)
	{
		// Flips the global flag and relabels the clicked button's TextMesh with the localized
		// _SOUND text joined by ": " to _OFF or _ON.
		if (Globals.soundEnabled) {
			Globals.soundEnabled = false;
			sender.GetComponentInChildren<TextMesh>().text = Language.Get("_SOUND") + ": " + Language.Get("_OFF");
		} else {
			Globals.soundEnabled = true;
			sender.GetComponentInChildren<TextMesh>().text = Language.Get("_SOUND") + ": " + Language.Get("_ON");
		}
	}

	private void GUIButtonsInit()
	{
		// Only sets the flag, so Update stops registering the in-game buttons without registering
		// any.
		m_GUIButtonsInit = true;
	}
}
