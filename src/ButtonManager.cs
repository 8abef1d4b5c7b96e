/*
 * Turns raw touch and mouse input into Button events by raycasting from the last camera in
 * Camera.allCameras and reacting only to hits on objects tagged Button. For each touch index it
 * remembers the button entered: a pressed touch fires enter on its first hit and stay afterwards,
 * leaving the button fires exit on the remembered one, and an ending touch over a button fires
 * click. Registration enables a button's collider and stores it by name, and unregistering
 * disables it again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ButtonManager : MonoBehaviour
{
	//
	// PRIVATE ATTRIBUTES
	//
	private Dictionary<string, GameObject> m_buttons;
	private GameObject[] m_touchedButtons;


	//
	// PUBLIC ACCESSORS
	//

	public GameObject this[string name]
	{
		get {
			// Throws KeyNotFoundException for a name that was never registered or has been
			// unregistered.
			return m_buttons[name];
		}
	}


	//
	// UNITY
	//

	void Awake ()
	{
		m_buttons = new Dictionary<string, GameObject>();
		// One slot per touch index, holding the button that finger is on; touches past the fifth
		// are ignored.
		m_touchedButtons = new GameObject[5];
	}

	void Update ()
	{
		/* This part handles iOS/Android mutltitouch */
		for (int i = 0; i < Input.touchCount && i < m_touchedButtons.Length; ++i) {
			// Which camera casts the ray depends on the order of Camera.allCameras.
			Ray ray = Camera.allCameras[Camera.allCameras.Length-1].ScreenPointToRay(Input.GetTouch(i).position);
			RaycastHit hit;

			if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Moved || Input.GetTouch(i).phase == TouchPhase.Stationary) {

				if (Physics.Raycast (ray, out hit)) {
										if (hit.transform.gameObject.CompareTag ("Button")) {
												var hitButton = hit.transform.gameObject;
			
												if (m_touchedButtons [i] == null) { // NEW BUTTON HIT IN THIS FRAME
														m_touchedButtons [i] = hitButton;
														hitButton.GetComponent<Button> ().FireOnEnter ();
												} else { // MULTIPLE BUTTONS HIT
														// Stay goes to whichever button is hit now, which
														// can differ from the one stored in the slot; the
														// slot is left unchanged.
														hitButton.GetComponent<Button> ().FireOnStay ();
												}
										} else if (m_touchedButtons [i] != null) {
												m_touchedButtons [i].GetComponent<Button> ().FireOnExit ();
												m_touchedButtons [i] = null;
										}
								} else if (m_touchedButtons [i] != null) {
										m_touchedButtons [i].GetComponent<Button> ().FireOnExit ();
										m_touchedButtons [i] = null;
								}

			} else {
				// Reached for the Ended and Canceled phases, and both count as a click on the
				// button under the finger.
				if (Physics.Raycast(ray, out hit)) {
					if (hit.transform.gameObject.CompareTag("Button")) {
						var hitButton = hit.transform.gameObject;
						
						hitButton.GetComponent<Button>().FireOnClicked();
						m_touchedButtons[i] = null;
					}  else if (m_touchedButtons[i] != null) {
						m_touchedButtons[i].GetComponent<Button>().FireOnExit();
						m_touchedButtons[i] = null;
					}
				} else if (m_touchedButtons[i] != null) {
					m_touchedButtons[i].GetComponent<Button>().FireOnExit();
					m_touchedButtons[i] = null;
				}
			}
		}

		
		// Mouse handling runs only outside Android and iPhone players, and it never raises enter
		// or exit: release fires click and a held button fires stay.
		if (Application.platform != RuntimePlatform.Android && 
			Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if (Input.GetMouseButtonUp(0)) {
				Ray ray = Camera.allCameras[Camera.allCameras.Length-1].ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				
				if (Physics.Raycast(ray, out hit)) {
					if (hit.transform.gameObject.CompareTag("Button")) {
						var hitButton = hit.transform.gameObject;
						hitButton.GetComponent<Button>().FireOnClicked();
					}
				}
			}
			else if (Input.GetMouseButton(0)) {
				Ray ray = Camera.allCameras[Camera.allCameras.Length-1].ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				
				if (Physics.Raycast(ray, out hit)) {
					if (hit.transform.gameObject.CompareTag("Button")) {
						var hitButton = hit.transform.gameObject;
						hitButton.GetComponent<Button>().FireOnStay();
					}
				}
			}
		}
	}


	//
	// PUBLIC
	//

	public void registerButton(string buttonName)
	{
		GameObject button = GameObject.Find(buttonName);
		if (button != null) {
			// The collider is enabled before Add, and Dictionary.Add throws if the name is already
			// registered.
			button.collider.enabled = true;
			m_buttons.Add(buttonName, button);
		}
	}

	public void registerButtonWithClickAction(string buttonName, Action<GameObject> onClickedAction)
	{
		GameObject button = GameObject.Find(buttonName);
		if (button != null) {
			button.collider.enabled = true;
			// The handler is added alongside earlier ones; only ClearAllEventSubscriptions through
			// unregisterAll removes it.
			button.GetComponent<Button>().OnClicked += onClickedAction;
			m_buttons.Add(buttonName, button);
		}
	}
	
	public void unregisterButton(string buttonName)
	{
		if (m_buttons.ContainsKey(buttonName)) {
			// Only the collider is disabled here; handlers stay subscribed on the Button.
			m_buttons[buttonName].collider.enabled = false;
			m_buttons.Remove(buttonName);
		}
	}

	public void unregisterAll() 
	{
		Debug.Log("UNREGISTERALL CALLED");
		foreach (KeyValuePair<string, GameObject> pair in m_buttons) {
			// A disabled collider no longer receives raycasts, so the button stays inert until it
			// is registered again.
			pair.Value.collider.enabled = false;
			pair.Value.GetComponent<Button>().ClearAllEventSubscriptions();
		}
		m_buttons.Clear();
	}
}
