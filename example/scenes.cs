// The host's part, which Unity plays in the game: it builds the scene of each level and opens the level a script asks for.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Levels 0..6 and the three screens no level number reaches, opened by the script's name.</summary>
public static class scenes {

	/// <summary>
	/// The name last given to Open, such as "3" or "serialscript", which Show prints.
	/// </summary>
	public static string opened;

	/// <summary>
	/// Empties the scene but keeps saved settings, input and time, and drops any pending request so
	/// that level is not reopened; named screens get loadedLevel -1. Start for the new behaviours
	/// waits for the next Step, and an unknown name throws after the scene is already empty.
	/// </summary>
	public static void Open(string level) {
		Engine.Clear();
		Application.levelRequested = null;
		Application.loadedLevel = int.TryParse(level, out int number) ? number : -1;
		switch (level) {
			case "0": menu(); break;
			case "1": joysticksetup(); break;
			case "2": break;    // custom settings: no script of it is in the code
			case "3": case "4": case "5": case "6": flight(); break;
			case "kontrollscript": calibration(); break;
			case "serialscript": serial(); break;
			case "betaexpiredscript": Make("betaexpiredscript").AddComponent<betaexpiredscript>(); break;
			default: throw new ArgumentException("no level " + level);
		}
		opened = level;
		Console.WriteLine("opened " + level);
	}

	/// <summary>One frame step, then the level a script asked for, saved settings kept.</summary>
	public static void Step() {
		Engine.Step();
		// A LoadLevel from any behaviour takes effect only after Start, FixedUpdate and Update
		// have all run for the step; LoadLevel(3) reopens "3", the flight scene, from scratch.
		if (Application.levelRequested != null) { Open(Application.levelRequested.ToString()); }
	}

	static GameObject Make(string name, GameObject parent = null) {
		GameObject made = new GameObject(name);
		if (parent != null) { made.transform.SetParent(parent.transform); }
		return made;
	}

	static void Text(string name, string text, GameObject parent = null) {
		Make(name, parent).AddComponent<Text>().text = text;
	}

	// Art is a blank placeholder sprite, named after what it stands for.
	static Sprite Blank(string name) { return new Sprite { name = name }; }

	/// <summary>
	/// For five, these are named "bild 0" to "bild 4", so a test can tell which picture is shown.
	/// </summary>
	static Sprite[] Blanks(int count) { return Enumerable.Range(0, count).Select(i => Blank("bild " + i)).ToArray(); }

	static void menu() {
		foreach (string name in new[] { "button_inputselect", "button_throttlezeroselect", "button_deadzone", "button_mode_touch", "button_settings", "button_setup" }) {
			GameObject button = Make(name);
			button.AddComponent<CanvasGroup>();
			// Five of the six buttons get a child named Text, and only the settings button's child
			// reads "Custom settings".
			if (name != "button_setup") { Text("Text", name == "button_settings" ? "Custom settings" : "", button); }
		}
		foreach (string name in new[] { "button_desert", "button_island", "button_meadow", "button_playground", "quality_spinner", "joy_stick_left", "joy_stick_right", "Image" }) {
			Make(name).AddComponent<Image>().sprite = Blank(name);
		}
		Make("Slidervolume").AddComponent<Slider>();
		Text("highrez_text", "");
		Text("lowrez_text", "");
		menu_guimanagerscript script = Make("menu_guimanager").AddComponent<menu_guimanagerscript>();
		// Gives each public Sprite field of the menu script a blank named after that field, so
		// Show prints the field's name.
		foreach (FieldInfo field in typeof(menu_guimanagerscript).GetFields().Where(f => f.FieldType == typeof(Sprite))) {
			field.SetValue(script, Blank(field.Name));
		}
		GameObject.Find("Image").GetComponent<Image>().sprite = script.logoimage;
	}

	static void joysticksetup() {
		for (int i = 1; i <= 3; i++) { Text("Textlinje " + i, ""); }
		// Button 1 to Button 20 keep their number on a child Text, where the tests' Label looks;
		// the older calibration screen has Text1 to Text20 standing alone.
		for (int i = 1; i <= 20; i++) { Text("Text", i.ToString(), Make("Button " + i)); }
		Make("Button_ok");
		Make("Image").AddComponent<Image>();
		Make("kontrollscript_buttons").AddComponent<kontrollscript_buttons>().bild = Blanks(5);
	}

	static void calibration() {
		for (int i = 1; i <= 2; i++) { Text("Textlinje " + i, ""); }
		for (int i = 1; i <= 20; i++) { Text("Text" + i, i.ToString()); }
		Make("Button");
		Make("Image").AddComponent<Image>();
		Make("kontrollscript").AddComponent<kontrollscript>().bild = Blanks(5);
	}

	static void serial() {
		Text("Texten", "");
		// The input field's typed text lives on its child Text, which "set InputField" in the
		// example fills.
		Text("Text", "", Make("InputField"));
		Make("serialscript").AddComponent<serialscript>();
	}

	static void flight() {
		GameObject craft = Make("craft");
		craft.AddComponent<Rigidbody>();
		for (int i = 0; i < 3; i++) { craft.AddComponent<AudioSource>(); }    // two engine voices, then the crash
		addforce flying = craft.AddComponent<addforce>();
		Make("CameraFPV", craft).AddComponent<Camera>();
		GameObject sticks = Make("CNControlCamera");
		// Both touch sticks hang under CNControlCamera, so switching that object off leaves
		// neither active nor found.
		flying.MovementJoystick = Make("touch_left", sticks).AddComponent<CNAbstractController>();
		flying.MovementJoystickright = Make("touch_right", sticks).AddComponent<CNAbstractController>();
		for (int i = 1; i <= 5; i++) { Make("Lampa " + i).AddComponent<CanvasGroup>(); }
		GameObject beeps = Make("Lampa_ljud");
		for (int i = 0; i < 5; i++) { beeps.AddComponent<AudioSource>(); }
		Text("Timer", "");
		GameObject button = Make("Racebutton");
		button.AddComponent<racebuttonscript>();
		Text("Text", "Timed Race", button);
		for (int i = 1; i <= 3; i++) {
			GameObject gate = Make("Gate " + i);
			gate.AddComponent<Collider>();
			// The gates stand 10 up and 50 apart along z, at 50, 100 and 150.
			gate.transform.position = new Vector3(0, 10, 50 * i);
			Make("light", gate);
		}
		GameObject chase = Make("chasecamera");
		// The chase camera starts about 20.6 from the craft at the origin, the root of 5 squared
		// plus 20 squared.
		chase.transform.position = new Vector3(0, 5, -20);
		chase.AddComponent<Camera>();
		chase.AddComponent<camera_lookat>().target = craft.transform;
		GameObject ball = Make("ball");
		ball.transform.position = new Vector3(5, 1, 5);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<force>().speed = 10;
	}
}
