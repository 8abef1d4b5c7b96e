/*
 * A touch or mouse button whose four events are raised by outside callers through the Fire
 * methods. For Menu buttons, entering sets the colours of the child objects txt and plane1x1 to
 * their RGB inverse, and exit or click restores the originals captured in Awake. FireOnStay
 * throttles OnStay to once per m_cooldown seconds, and ClearAllEventSubscriptions drops every
 * handler so the button can be bound again.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
	//
	// PRIVATE CONST ATTRIBUTES
	//

	private const float RGB_MAX_VALUE = 1;

	//
	// PUBLIC ENUMS
	//

	public enum ButtonType {
		UI,
		Menu
	}

	public enum ButtonState {
		Up,
		Down
	}

	//
	// PUBLIC ATTRIBUTES
	//

	public ButtonType m_buttonType;


	//
	// PRIVATE ATTRIBUTES
	//
	private Color m_originalTextColor;
	private Color m_originalBackgroundColor;
	private ButtonState m_state;

	private float m_lastTimeUsed;
	/// <summary>
	/// Minimum seconds between OnStay raises; zero lets it fire on every call.
	/// </summary>
	public float m_cooldown;


	//
	// PUBLIC EVENTS
	//

	public event System.Action<GameObject> OnEnter;
	public event System.Action<GameObject> OnStay;
	public event System.Action<GameObject> OnExit;
	public event System.Action<GameObject> OnClicked;
		

	//
	// UNITY
	//

	void Awake ()
	{
		GameObject buttonText = transform.FindChild("txt").gameObject;
		GameObject bckgPlane = transform.FindChild("plane1x1").gameObject;
		// Captured once so that restoring always returns to the exact starting colours.
		m_originalTextColor = buttonText.renderer.material.color;
		m_originalBackgroundColor = bckgPlane.renderer.material.color;
	}	

	private void changeColor() {
		GameObject bckgPlane = transform.FindChild("plane1x1").gameObject;
		GameObject buttonText = transform.FindChild("txt").gameObject;
		bool down = m_state == ButtonState.Down;
		// Inverts the stored original, not the current colour, so repeated entries give the same
		// shade instead of toggling back.
		bckgPlane.renderer.material.color = down ? invertColor(m_originalBackgroundColor) : m_originalBackgroundColor;
		buttonText.renderer.material.color = down ? invertColor(m_originalTextColor) : m_originalTextColor;
	}

	//
	// PUBLIC METHODS
	//

	public void FireOnEnter ()
	{
		m_state = ButtonState.Down;
		if (m_buttonType == ButtonType.Menu) {
			changeColor();
		}
		
		if (OnEnter != null) {
			OnEnter(gameObject);
		}
	}
	
	public void FireOnStay ()
	{
		// m_lastTimeUsed starts at 0, so the first call fires only once Time.time has reached
		// m_cooldown.
		if (Time.time - m_lastTimeUsed >= m_cooldown) {
			m_lastTimeUsed = Time.time;
			
			if (OnStay != null) {
				OnStay(gameObject);
			}
		}
	}
	
	public void FireOnExit ()
	{
		m_state = ButtonState.Up;
		if (m_buttonType == ButtonType.Menu) {
			changeColor();
		}
		
		if (OnExit != null) {
			OnExit(gameObject);
		}
	}
	
	public void FireOnClicked ()
	{
		// Click also resets the state to Up, so a Menu button returns to its original colours.
		Debug.Log("FIRE IN THE HOLE");
		m_state = ButtonState.Up;
		if (m_buttonType == ButtonType.Menu) {
			changeColor();
		}
		
		if (OnClicked != null) {
			OnClicked(gameObject);
		}
	}

	public void ClearAllEventSubscriptions()
	{
		OnEnter = null;
		OnStay = null;
		OnExit = null;
		OnClicked = null;
	}


	//
	// PRIVATE METHODS
	//

	private Color invertColor(Color colorToInvert) 
	{
		// Alpha is kept: (0.2, 0.5, 1, 0.8) becomes (0.8, 0.5, 0, 0.8).
		return new Color(RGB_MAX_VALUE - colorToInvert.r, RGB_MAX_VALUE - colorToInvert.g, RGB_MAX_VALUE - colorToInvert.b, colorToInvert.a);
	}
}
