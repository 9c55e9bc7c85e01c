// The example: plays the host's part from typed commands, one a line, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Reads commands until input ends. An exception from a command becomes an error line and the
	/// next line still runs, and the loop stops after the first command that leaves a quit request.
	/// </summary>
	public static void Main() {
		// Makes the numbers Show prints, such as a slider value or a field of view, use a dot on
		// any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) { continue; }
			try {
				Run(words);
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
			if (Application.quitRequested) {
				Console.WriteLine("The program asked to quit.");
				return;
			}
		}
	}

	static void Run(string[] words) {
		// Joins the words from the third on with single spaces, so "set Texten a   b" gives "a b",
		// because the split drops empty entries.
		string rest = string.Join(" ", words.Skip(2));
		// Outside levels 3 to 6 there is no craft, so touch, pos, tilt, hit, rest and gate end in
		// an error line.
		GameObject craft = GameObject.Find("craft");
		switch (words[0]) {
			case "load": scenes.Open(words[1]); break;
			case "frames":
				// A level that a script loads opens inside the step, so later frames run in the
				// new scene. Keys are released afterwards, so a pressed key lasts for one frames
				// command.
				for (int i = int.Parse(words[1]); i > 0 && !Application.quitRequested; i--) { scenes.Step(); }
				Input.ReleaseKeys();
				break;
			case "send":
				// With only a method name no argument is sent, so methods without parameters
				// match; otherwise the rest of the line is one string argument.
				foreach (GameObject g in GameObject.all.Where(g => g.activeInHierarchy)) { g.SendMessage(words[1], words.Length > 2 ? rest : null); }
				break;
			case "axis": Input.SetAxis(words[1], Number(words[2])); break;
			case "key": Input.PressKey(words[1]); break;
			case "touch":
				addforce flying = craft.GetComponent<addforce>();
				CNAbstractController stick = words[1] == "left" ? flying.MovementJoystick : flying.MovementJoystickright;
				stick.horizontal = Number(words[2]);
				stick.vertical = Number(words[3]);
				break;
			case "set":
				GameObject target = GameObject.Find(words[1]);
				// A slider takes the rest as a number; anything else takes it as text, on its own
				// Text or on its child named Text, as with "set InputField 1234".
				if (target.GetComponent<Slider>() != null) {
					target.GetComponent<Slider>().value = Number(rest);
				} else {
					(target.GetComponent<Text>() ?? target.transform.FindChild("Text").GetComponent<Text>()).text = rest;
				}
				break;
			case "pos": craft.transform.position = Vector(words); break;
			case "tilt": craft.transform.localEulerAngles = Vector(words); break;
			case "hit": craft.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = Vector(words) }); break;
			case "rest": craft.SendMessage("OnCollisionStay", new Collision()); break;
			case "gate": craft.SendMessage("OnTriggerEnter", GameObject.Find("Gate " + words[1]).GetComponent<Collider>()); break;
			case "show": Show(); break;
			default: Console.WriteLine("commands: load, frames, send, axis, key, touch, set, pos, tilt, hit, rest, gate, show"); break;
		}
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static Vector3 Vector(string[] words) { return new Vector3(Number(words[1]), Number(words[2]), Number(words[3])); }

	/// <summary>
	/// Prints one line per active object in the order made, named with its parent when it has one,
	/// listing only the components it has.
	/// </summary>
	static void Show() {
		foreach (GameObject g in GameObject.all.Where(g => g.activeInHierarchy)) {
			List<string> state = new List<string>();
			Text text = g.GetComponent<Text>();
			if (text != null) { state.Add("\"" + text.text.Replace("\r\n", " ") + "\" colour " + text.color); }
			if (g.GetComponent<CanvasGroup>() != null) { state.Add("alpha " + g.GetComponent<CanvasGroup>().alpha); }
			if (g.GetComponent<Image>() != null) { state.Add("sprite " + g.GetComponent<Image>().sprite?.name); }
			if (g.GetComponent<Slider>() != null) { state.Add("value " + g.GetComponent<Slider>().value); }
			if (g.GetComponent<Camera>() != null) { state.Add("FOV " + g.GetComponent<Camera>().fieldOfView); }
			Rigidbody body = g.GetComponent<Rigidbody>();
			if (body != null) { state.Add("force " + body.addedForce + ", relative force " + body.addedRelativeForce + ", relative torque " + body.addedRelativeTorque); }
			AudioSource[] sounds = g.GetComponents<AudioSource>();
			for (int i = 0; i < sounds.Length; i++) {
				// i counts every AudioSource, playing or not, so "sound 2" on the craft is its
				// third source even when the first two are silent.
				if (sounds[i].isPlaying) { state.Add("sound " + i + " playing, volume " + sounds[i].volume.ToString("0.##") + " pitch " + sounds[i].pitch.ToString("0.##")); }
			}
			if (g.transform.localPosition.magnitude != 0) { state.Add("at " + g.transform.localPosition); }
			if (g.transform.localEulerAngles.magnitude != 0) { state.Add("angles " + g.transform.localEulerAngles); }
			string name = g.transform.parent == null ? g.name : g.transform.parent.gameObject.name + "/" + g.name;
			Console.WriteLine(name + (state.Count > 0 ? ": " + string.Join(", ", state) : ""));
		}
		Console.WriteLine("level " + scenes.opened + (Application.quitRequested ? ", quit" : ", running"));
		Console.WriteLine("saved: " + string.Join(", ", PlayerPrefs.all.Select(p => p.Key + "=" + p.Value)));
	}
}
