/*
 * Drives the two stick calibration screens with moved axes and checks what each OK or number click
 * saves for each stick (the axis, its invert flag and its scale) and the later return to the menu,
 * level 0. Move spreads each axis change over ten frame steps.
 */
using UnityEngine;
using Xunit;

public class calibration_tests : enginetest {

	static kontrollscript_buttons Setup() { return GameObject.Find("kontrollscript_buttons").GetComponent<kontrollscript_buttons>(); }

	[Fact]
	public void ok_saves_the_axis_that_moved_most_for_each_stick_then_the_menu_opens() {
		scenes.Open("1");
		Steps(19);
		Move("joyaxis03", 0.8f);
		Setup().ClickButton("ok");
		// A move to 0.8 on joyaxis03 is expected to save axis 3 for the left horizontal, not
		// inverted, with scale 80.
		Assert.Equal(3, PlayerPrefs.GetInt("lefthoriz", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("lefthoriz_invertera", -1));
		Assert.Equal(80, PlayerPrefs.GetInt("lefthoriz_multiplicera", 0));
		Assert.Equal("yaw", Label("Button 3").text);
		Assert.Equal(new Color32(55, 155, 55, 255), Label("Button 3").color);

		Move("joyaxis07", -1);
		Assert.Equal(new Color32(222, 222, 222, 255), Label("Button 7").color);
		// While joyaxis07 moves, its button is expected to turn grey and sit at y -240.
		Assert.Equal(-240, GameObject.Find("Button 7").transform.localPosition.y, 3);
		Setup().ClickButton("ok");
		Assert.Equal(7, PlayerPrefs.GetInt("leftvert", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("leftvert_invertera", -1));
		Assert.Equal("thr", Label("Button 7").text);

		Move("joyaxis01", 0.9f);
		Setup().ClickButton("ok");
		Move("joyaxis02", 0.9f);
		Setup().ClickButton("ok");
		Assert.Equal("roll", Label("Button 1").text);
		Assert.Equal(2, PlayerPrefs.GetInt("rightvert", 0));
		// Find skips inactive objects, so null here means the OK button is gone or switched off.
		Assert.Null(GameObject.Find("Button_ok"));
		// 58 more steps still show level 1; on the 59th a script asks for the menu, and
		// scenes.Step opens it at once.
		Steps(58);
		Assert.Equal(1, Application.loadedLevel);
		Steps(1);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void an_axis_must_have_moved_a_number_picks_its_axis_and_clicks_wait_out_the_pause() {
		Input.SetAxis("joyaxis05", 0.9f);    // held out from the start, so it never moves
		scenes.Open("1");
		Steps(19);
		Setup().ClickButton("ok");    // before any axis has moved: nothing is saved, the same stick is asked for
		Assert.Equal(-1, PlayerPrefs.GetInt("lefthoriz", -1));
		Assert.Equal("bild 0", Sprite("Image"));
		Move("joyaxis02", 0.3f);
		Setup().ClickButton("ok");
		Assert.Equal(2, PlayerPrefs.GetInt("lefthoriz", 0));
		Assert.Equal(50, PlayerPrefs.GetInt("lefthoriz_multiplicera", 0));

		// A number click picks that axis even though it never moved, and the test expects scale 90
		// for its held 0.9.
		Setup().ClickButton("5");
		Assert.Equal(5, PlayerPrefs.GetInt("leftvert", 0));
		Assert.Equal(90, PlayerPrefs.GetInt("leftvert_multiplicera", 0));
		Assert.Equal("thr", Label("Button 5").text);

		Setup().ClickButton("6");
		Setup().ClickButton("7");
		Setup().ClickButton("8");
		Assert.Equal(7, PlayerPrefs.GetInt("rightvert", 0));
		// With the four sticks taken by the OK click and by 5, 6 and 7, the click on 8 leaves its
		// label unchanged.
		Assert.Equal("8", Label("Button 8").text);
	}

	[Fact]
	public void the_older_calibration_saves_the_axis_that_moved_most_for_each_stick() {
		scenes.Open("kontrollscript");
		Steps(22);
		kontrollscript calibration = GameObject.Find("kontrollscript").GetComponent<kontrollscript>();
		calibration.ClickButton();    // before any axis has moved
		Assert.Equal(-1, PlayerPrefs.GetInt("lefthoriz", -1));
		string[] sticks = { "lefthoriz", "leftvert", "righthoriz", "rightvert" };
		for (int i = 0; i < 4; i++) {
			// The names come out as "joyaxis011" to "joyaxis014", because the 0 stays before 11.
			Move("joyaxis0" + (11 + i), -0.7f);
			calibration.ClickButton();
			Assert.Equal(11 + i, PlayerPrefs.GetInt(sticks[i], 0));
			Assert.Equal(1, PlayerPrefs.GetInt(sticks[i] + "_invertera", 0));
			Assert.Equal(70, PlayerPrefs.GetInt(sticks[i] + "_multiplicera", 0));
			Assert.Equal(new Color32(44, 99, 44, 255), Label("Text" + (11 + i)).color);
		}
		Assert.Null(GameObject.Find("Button"));
		// After the fourth stick, 59 steps bring the menu, level 0.
		Steps(59);
		Assert.Equal(0, Application.loadedLevel);
	}
}
