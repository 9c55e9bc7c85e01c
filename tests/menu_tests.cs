/*
 * These tests drive the main menu scene "0" frame by frame, with the prefs each test needs stored
 * before the scene opens. They press buttons through the menu component's ClickButton, then check
 * labels, sprite names, alpha values, stored prefs, quality and volume settings, and which level
 * the engine was asked to load. Some tests call Steps a set number of times because the menu only
 * does certain things after a given frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class menu_tests : enginetest {

	/// <summary>
	/// The component is looked up by object name on every call, so after a scene is reopened inside
	/// a test it matches the scene that is open now.
	/// </summary>
	static menu_guimanagerscript Menu() { return GameObject.Find("menu_guimanager").GetComponent<menu_guimanagerscript>(); }

	static void OpenMenu() {
		scenes.Open("0");
		Steps(1);
	}

	[Fact]
	public void opens_with_the_saved_options_and_shows_the_resolution_on_frame_100() {
		PlayerPrefs.SetInt("keyboardinput", 0);
		PlayerPrefs.SetInt("throttlezero", 1);
		PlayerPrefs.SetInt("deadzone", 0);
		PlayerPrefs.SetInt("mode_touch", 1);
		PlayerPrefs.SetInt("soundvolume", 40);
		PlayerPrefs.SetInt("quality", 2);
		scenes.Open("0");
		Steps(99);
		Assert.Equal("", Label("highrez_text").text);

		Steps(1);
		Assert.Equal("Input:\r\nUSB Controller", Label("button_inputselect").text);
		Assert.Equal("Throttle\r\nzero at\r\nbottom", Label("button_throttlezeroselect").text);
		Assert.Equal("Dead\r\nzone\r\nis off", Label("button_deadzone").text);
		Assert.Equal("Touch\r\nMode 1", Label("button_mode_touch").text);
		// Here keyboardinput 0 shows "USB Controller". In that state setup is fully opaque and the
		// touch mode button is dimmed to 0.3.
		Assert.Equal(1, Alpha("button_setup"));
		Assert.Equal(0.3f, Alpha("button_mode_touch"));
		Assert.Equal(40, GameObject.Find("Slidervolume").GetComponent<Slider>().value);
		// The slider keeps the stored 40, and the listener volume is that value over 100, so 0.4.
		Assert.Equal(0.4f, AudioListener.volume);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		// At quality level 2 the spinner stands at 240 degrees, compared to three decimal places.
		Assert.Equal(240, GameObject.Find("quality_spinner").transform.localEulerAngles.z, 3);
		Assert.Equal("1920\r\nx\r\n1080", Label("highrez_text").text);
		Assert.Equal("960\r\nx\r\n540", Label("lowrez_text").text);
		Assert.Equal(1080, PlayerPrefs.GetInt("resolutiony", 0));
	}

	[Fact]
	public void a_demo_build_resets_the_tuning_and_opens_only_desert() {
		PlayerPrefs.SetInt("mass", 200);
		scenes.Open("0");
		Menu().demoversion = true;
		Steps(1);
		Assert.Equal(80, PlayerPrefs.GetInt("mass", 0));
		Assert.Equal("button_meadow_fullversiononly", Sprite("button_meadow"));
		Assert.Equal("Custom settings\r\nFull version only", Label("button_settings").text);
		Assert.Equal(0.3f, Alpha("button_settings"));

		// In demo mode none of these four buttons requests a level. Only desert loads, as level 3.
		foreach (string button in new[] { "island", "meadow", "playground", "settings" }) { Menu().ClickButton(button); }
		Assert.Null(Application.levelRequested);
		Menu().ClickButton("desert");
		Steps(1);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void each_level_button_shows_the_loading_sprite_and_opens_its_level() {
		// The loaded level index follows the array order: desert 3, island 4, meadow 5, playground
		// 6. The loadingbild sprite shows straight after the click, before the frame that loads
		// the level.
		string[] levels = { "desert", "island", "meadow", "playground" };
		for (int i = 0; i < levels.Length; i++) {
			OpenMenu();
			Menu().ClickButton(levels[i]);
			Assert.Equal("loadingbild", Sprite("button_" + levels[i]));
			Steps(1);
			Assert.Equal(3 + i, Application.loadedLevel);
			Assert.NotNull(GameObject.Find("craft"));
		}
	}

	[Fact]
	public void input_options_toggle_only_in_their_input_mode() {
		// With no prefs set, the throttle and deadzone clicks store nothing, and the touch label
		// keeps its mode 1 text.
		OpenMenu();
		Menu().ClickButton("throttlezeroselect");
		Menu().ClickButton("deadzone");
		Menu().ClickButton("mode_touch");
		Assert.Equal(-1, PlayerPrefs.GetInt("throttlezero", -1));
		Assert.Equal(-1, PlayerPrefs.GetInt("deadzone", -1));
		Assert.Equal("Touch\r\nMode 1", Label("button_mode_touch").text);

		// The first inputselect click stores keyboardinput 0. After that, the other option clicks
		// show their labels and touch mode stays 1.
		Menu().ClickButton("inputselect");
		Assert.Equal(0, PlayerPrefs.GetInt("keyboardinput", -1));
		Assert.Equal("Input:\r\nUSB Controller", Label("button_inputselect").text);
		Menu().ClickButton("mode_touch");
		Menu().ClickButton("throttlezeroselect");
		Menu().ClickButton("deadzone");
		Assert.Equal(1, PlayerPrefs.GetInt("mode_touch", -1));
		Assert.Equal("Throttle\r\nzero at\r\nbottom", Label("button_throttlezeroselect").text);
		Assert.Equal("Dead\r\nzone\r\nis off", Label("button_deadzone").text);

		// A second click stores keyboardinput 1, and the touch mode button becomes fully opaque.
		Menu().ClickButton("inputselect");
		Assert.Equal(1, PlayerPrefs.GetInt("keyboardinput", -1));
		Assert.Equal(1, Alpha("button_mode_touch"));
	}

	[Fact]
	public void setup_opens_only_with_the_usb_controller_and_settings_opens_level_2() {
		OpenMenu();
		// With the default input, setup requests no level. One inputselect click is needed before
		// setup loads level 1.
		Menu().ClickButton("setup");
		Assert.Null(Application.levelRequested);
		Menu().ClickButton("inputselect");
		Menu().ClickButton("setup");
		Steps(1);
		Assert.Equal(1, Application.loadedLevel);

		OpenMenu();
		Menu().ClickButton("settings");
		Steps(1);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void the_quality_spinner_steps_round_the_levels_and_turns_towards_the_new_one() {
		// From the stored level 5, one click wraps around to level 0.
		PlayerPrefs.SetInt("quality", 5);
		OpenMenu();
		Menu().ClickButton("quality_spinner");
		Assert.Equal(0, PlayerPrefs.GetInt("quality", -1));
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Steps(1);
		// From 300 degrees a tenth of the way towards 360, plus the spinner's 120.
		Assert.Equal(300 + 60 / 11f + 120 - 360, GameObject.Find("quality_spinner").transform.localEulerAngles.z, 3);
	}

	[Fact]
	public void help_toggles_the_help_screen_and_the_logo() {
		OpenMenu();
		Menu().ClickButton("help");
		Assert.Equal("helpscreenimage_android", Sprite("Image"));
		Menu().ClickButton("help");
		Assert.Equal("logoimage", Sprite("Image"));
	}

	[Fact]
	public void resolution_buttons_work_only_after_frame_100_and_quit_forgets_the_resolution() {
		scenes.Open("0");
		// Clicking lowrez on frame 100 still leaves the width at 1920. From the 101st frame the
		// clicks switch between 960x540 and 1920 wide.
		Steps(100);
		Menu().ClickButton("lowrez");
		Assert.Equal(1920, Screen.width);

		Steps(1);
		Menu().ClickButton("lowrez");
		Assert.Equal(960, Screen.width);
		Assert.Equal(540, Screen.height);
		Menu().ClickButton("highrez");
		Assert.Equal(1920, Screen.width);

		// Quit stores 6666 as resolutionx and asks the application to quit.
		Menu().ClickButton("quit");
		Assert.Equal(6666, PlayerPrefs.GetInt("resolutionx", 0));
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void the_volume_slider_is_saved() {
		OpenMenu();
		GameObject.Find("Slidervolume").GetComponent<Slider>().value = 30;
		// Changing the slider value does not store anything here, so setvolume is called to save
		// it.
		Menu().setvolume();
		Assert.Equal(30, PlayerPrefs.GetInt("soundvolume", 0));
	}

	[Fact]
	public void the_calibrated_axes_move_the_stick_preview() {
		// lefthoriz 3 with no inversion ties the left stick to joyaxis03.
		PlayerPrefs.SetInt("lefthoriz", 3);
		PlayerPrefs.SetInt("lefthoriz_invertera", 0);
		Input.SetAxis("joyaxis03", 0.5f);
		Input.SetAxis("joyaxis02", 0.5f);
		Input.SetAxis("joyaxis05", 1);
		OpenMenu();
		Vector3 left = GameObject.Find("joy_stick_left").transform.localPosition;
		// Each expected value is an axis value times -4 plus the rest offset. For example, 0.5
		// gives -2 - 20.5 = -22.5 for the left x, and 1 gives -4 + 51.2 = 47.2 for the right y.
		Assert.Equal(-0.5f * 4 - 20.5f, left.x, 3);
		Assert.Equal(-0.5f * 4 + 62.2f, left.y, 3);
		Vector3 right = GameObject.Find("joy_stick_right").transform.localPosition;
		Assert.Equal(8.5f, right.x, 3);
		Assert.Equal(-4 + 51.2f, right.y, 3);
	}
}
