/*
 * Checks Button's events and colours and ButtonManager's registry on the race scene. Input is
 * driven through Host and Scenes, and the fired events are compared as word logs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ButtonTests : Scene {

	/// <summary>
	/// Records each event of the named button as a word, in firing order, so a whole sequence can
	/// be checked with one string comparison.
	/// </summary>
	static List<string> Watch(string name) {
		List<string> log = new List<string>();
		Button button = GameObject.Find(name).GetComponent<Button>();
		button.OnEnter += g => log.Add("enter");
		button.OnStay += g => log.Add("stay");
		button.OnExit += g => log.Add("exit");
		button.OnClicked += g => log.Add("click " + g.name);
		return log;
	}

	[Fact]
	public void TouchFiresEnterStayWithCooldownExitAndClick() {
		Scenes.Race();
		List<string> log = Watch("btn_reset");
		// With this 0.15 s cooldown in place, the expected log has only two stays over the ten
		// held frames.
		GameObject.Find("btn_reset").GetComponent<Button>().m_cooldown = 0.15f;
		Host.Touches(Scenes.Finger("btn_reset", TouchPhase.Began));
		Host.Frame(F);
		Host.Touches(Scenes.Finger("btn_reset", TouchPhase.Stationary));
		Host.Frames(10, F);
		// Moving off the button gives the exit in the expected log, and the Tap below adds enter
		// and click but no stay.
		Host.Touches(Scenes.Off(TouchPhase.Moved));
		Host.Frames(2, F);
		Scenes.Tap("btn_reset");
		Host.Frame(F);
		Assert.Equal("enter stay stay exit enter click btn_reset", string.Join(" ", log));
	}

	[Fact]
	public void MouseHeldFiresStayAndReleasedFiresClick() {
		Scenes.Race();
		List<string> log = Watch("btn_menu");
		Scenes.Click("btn_menu");
		// The mouse path logs no enter: the held frame gives a stay and the release gives a click.
		Assert.Equal("stay click btn_menu", string.Join(" ", log));
	}

	[Fact]
	public void RegistryTurnsButtonsOnAndOff() {
		Scenes.Race();
		ButtonManager manager = GameObject.Find("GUI camera").GetComponent<ButtonManager>();
		GameObject reset = GameObject.Find("btn_reset"), menu = GameObject.Find("btn_menu");
		reset.collider.enabled = false;
		int clicks = 0;
		manager.registerButton("btn_reset");
		manager.registerButtonWithClickAction("btn_menu", g => clicks++);
		// Registering an unknown name throws nothing; only looking it up throws.
		manager.registerButton("no_such_button");
		Assert.True(reset.collider.enabled);
		Assert.Same(reset, manager["btn_reset"]);
		Assert.Throws<KeyNotFoundException>(() => manager["no_such_button"]);
		Scenes.Tap("btn_menu");
		Assert.Equal(1, clicks);

		manager.unregisterButton("btn_reset");
		Assert.False(reset.collider.enabled);
		Assert.Throws<KeyNotFoundException>(() => manager["btn_reset"]);
		manager.unregisterAll();
		Assert.False(menu.collider.enabled);
		// Fired by hand after unregisterAll, the click action no longer runs, so clicks stays at
		// 1.
		menu.GetComponent<Button>().FireOnClicked();
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void MenuButtonsShowInvertedColoursWhilePressed() {
		Scenes.Race();
		Material text = GameObject.Find("btn_4_sound").GetComponentInChildren<TextMesh>().renderer.material;
		Material plane = GameObject.Find("btn_4_sound").GetComponentInChildren<Renderer>().material;
		Material uiText = GameObject.Find("btn_reset").GetComponentInChildren<TextMesh>().renderer.material;
		Color black = new Color(0, 0, 0, 1), white = new Color(1, 1, 1, 1);
		// With two fingers down at once, the menu button is expected to invert to white text on
		// black while the UI button's text stays black.
		Host.Touches(Scenes.Finger("btn_4_sound", TouchPhase.Began), Scenes.Finger("btn_reset", TouchPhase.Began));
		Host.Frame(F);
		Assert.Equal(white, text.color);
		Assert.Equal(black, plane.color);
		Assert.Equal(black, uiText.color);
		Host.Touches(Scenes.Off(TouchPhase.Moved));
		Host.Frame(F);
		Assert.Equal(black, text.color);
		Assert.Equal(white, plane.color);
		Scenes.Tap("btn_4_sound");
		Assert.Equal(black, text.color);
	}
}
