/*
 * Checks the betaexpiredscript screen: F12 empties the saved settings without quitting, and a
 * later escape press requests quit.
 */
using UnityEngine;
using Xunit;

public class betaexpired_tests : enginetest {

	[Fact]
	public void f12_erases_the_saved_settings_and_escape_quits() {
		PlayerPrefs.SetInt("lefthoriz", 3);
		scenes.Open("betaexpiredscript");
		Input.PressKey("f12");
		Steps(1);
		Assert.Equal(-1, PlayerPrefs.GetInt("lefthoriz", -1));
		Assert.False(Application.quitRequested);

		Input.PressKey("escape");
		Steps(1);
		Assert.True(Application.quitRequested);
	}
}
