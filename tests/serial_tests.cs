/*
 * On first run the serial screen stores a serial between 30201 and 1030200 and shows it, and a
 * reopen keeps the same serial.
 */
using UnityEngine;
using Xunit;

public class serial_tests : enginetest {

	[Fact]
	public void the_serial_is_made_once_and_a_wrong_or_empty_code_is_refused() {
		scenes.Open("serialscript");
		Steps(1);
		int serial = PlayerPrefs.GetInt("serial", -1);
		Assert.InRange(serial, 30201, 1030200);
		Assert.Equal("serial: " + serial, Label("Texten").text);
		scenes.Open("serialscript");
		Steps(1);
		Assert.Equal(serial, PlayerPrefs.GetInt("serial", -1));

		serialscript screen = GameObject.Find("serialscript").GetComponent<serialscript>();
		// The codes "1" and "" are refused, storing no code and requesting no level. Escape asks
		// the application to quit.
		foreach (string code in new[] { "1", "" }) {
			Label("InputField").text = code;
			screen.OnEnterserial();
			Assert.Equal(-1, PlayerPrefs.GetInt("code", -1));
			Assert.Null(Application.levelRequested);
		}

		Input.PressKey("escape");
		Steps(1);
		Assert.True(Application.quitRequested);
	}
}
