/*
 * Opens the flight level with chosen saved settings and stick or key input, steps it, and checks
 * the torques and forces put on the craft's body, its sounds, the cameras and the ball. Added
 * forces are cleared at the start of each step, so each check sees only the last step. The
 * constants are the full thrust, 72, and the full pitch or roll torque, 0.264.
 */
using UnityEngine;
using Xunit;

public class flight_tests : enginetest {

	// Each physics step: throttle times the throttle rate (60) times 1.2, as addforce scales a 0.02 s step.
	const float fullthrust = 60 * 1.2f;
	// Pitch and roll without the stabilizer: 0.22 times the cyclic rate (4), rates 0 (0.25) and 1.2.
	const float fullcyclic = 0.22f * 4 * 0.25f * 1.2f;

	static addforce Craft() { return GameObject.Find("craft").GetComponent<addforce>(); }
	static Rigidbody Body() { return GameObject.Find("craft").GetComponent<Rigidbody>(); }

	[Fact]
	public void start_applies_the_settings_and_the_touch_sticks_fly_the_craft() {
		PlayerPrefs.SetInt("mass", 150);
		PlayerPrefs.SetInt("drag", 50);
		PlayerPrefs.SetInt("angulardrag", 300);
		PlayerPrefs.SetInt("gravity", 2000);
		PlayerPrefs.SetInt("cameraangle", 1000);
		PlayerPrefs.SetInt("cameraFOV", 7000);
		scenes.Open("3");
		Craft().MovementJoystick.vertical = 1;
		Craft().MovementJoystick.horizontal = 0.5f;
		Craft().MovementJoystickright.vertical = 0.5f;
		Craft().MovementJoystickright.horizontal = -1;
		// Each saved setting is read as hundredths: 150 gives mass 1.5, 2000 gives gravity -20,
		// and 7000 gives a field of view of 70.
		Steps(1);
		Assert.Equal(1.5f, Body().mass);
		Assert.Equal(0.5f, Body().drag);
		Assert.Equal(3, Body().angularDrag);
		Assert.Equal(-20, Physics.gravity.y);
		Camera camera = GameObject.Find("CameraFPV").GetComponent<Camera>();
		Assert.Equal(70, camera.fieldOfView);
		Assert.Equal(10, camera.transform.localEulerAngles.x, 3);
		Assert.NotNull(GameObject.Find("CNControlCamera"));

		Assert.Equal(fullthrust, Body().addedRelativeForce.y, 3);
		// Yaw from the left stick's 0.5 is 0.5 × 2 × 0.25 × 1.2 = 0.3.
		Assert.Equal(0.5f * 2 * 0.25f * 1.2f, Body().addedRelativeTorque.y, 3);
		Assert.Equal(0.5f * fullcyclic, Body().addedRelativeTorque.x, 3);
		// The right stick's -1 horizontal is expected as +0.264 roll torque on z.
		Assert.Equal(fullcyclic, Body().addedRelativeTorque.z, 3);
		AudioSource[] engine = Body().GetComponents<AudioSource>();
		Assert.True(engine[0].isPlaying && engine[1].isPlaying);
		Assert.Equal(0.9f * 0.6f + 0.1f, engine[0].volume, 3);
		Assert.Equal(0.6f + 0.6f * 0.6f + 0.1f, engine[0].pitch, 3);

		Body().transform.position = new Vector3(0, 100, 0);
		Steps(1);
		// At a height of 100 the test expects no thrust at all.
		Assert.Equal(0, Body().addedRelativeForce.y);
	}

	[Fact]
	public void the_usb_controller_waits_10_steps_and_reads_calibrated_axes_with_throttle_zero_at_centre_or_bottom() {
		PlayerPrefs.SetInt("keyboardinput", 0);
		PlayerPrefs.SetInt("leftvert_multiplicera", 50);
		PlayerPrefs.SetInt("righthoriz_invertera", 0);
		Input.SetAxis("joyaxis02", -0.25f);    // leftvert, inverted: half throttle
		scenes.Open("3");
		// Ten steps pass with no thrust and no touch sticks; the eleventh gives half throttle, 36,
		// from -0.25 on the inverted axis with scale 50.
		Steps(10);
		Assert.Null(GameObject.Find("CNControlCamera"));
		Assert.Equal(0, Body().addedRelativeForce.y);
		Steps(1);
		Assert.Equal(0.5f * fullthrust, Body().addedRelativeForce.y, 3);

		Input.SetAxis("joyaxis02", 0.25f);     // below centre
		Steps(1);
		// A throttle below centre gives nothing until throttlezero is 1, and then 0.25 of 72,
		// which is 18.
		Assert.Equal(0, Body().addedRelativeForce.y);
		PlayerPrefs.SetInt("throttlezero", 1);
		Steps(1);
		Assert.Equal(0.25f * fullthrust, Body().addedRelativeForce.y, 3);

		Input.SetAxis("joyaxis05", 0.5f);      // rightvert, inverted
		Input.SetAxis("joyaxis04", 0.5f);      // righthoriz, not inverted
		Input.SetAxis("joyaxis01", 0.05f);     // lefthoriz, inside the dead zone
		Steps(1);
		Assert.Equal(-0.5f * fullcyclic, Body().addedRelativeTorque.x, 3);
		Assert.Equal(0.5f * fullcyclic, Body().addedRelativeTorque.z, 3);
		Assert.Equal(0, Body().addedRelativeTorque.y);
		PlayerPrefs.SetInt("deadzone", 0);
		// With the dead zone off, the 0.05 yaw counts: 0.05 × 2 × 0.25 × 1.2 = 0.03.
		Steps(1);
		Assert.Equal(0.05f * 2 * 0.25f * 1.2f, Body().addedRelativeTorque.y, 3);
	}

	[Fact]
	public void touch_mode_1_takes_throttle_from_the_right_stick_and_pitch_from_the_left() {
		PlayerPrefs.SetInt("mode_touch", 1);
		scenes.Open("3");
		Craft().MovementJoystick.vertical = 1;
		Craft().MovementJoystickright.vertical = -1;
		Steps(1);
		Assert.Equal(0, Body().addedRelativeForce.y, 3);
		Assert.Equal(fullcyclic, Body().addedRelativeTorque.x, 3);
	}

	[Fact]
	public void the_keyboard_raises_the_throttle_with_w_and_lowers_it_with_s() {
		PlayerPrefs.SetInt("keyboardinput", 2);
		scenes.Open("3");
		Input.PressKey("w");
		Steps(10);
		// Ten held steps of w give throttle 0.2, which is 14.4; after release, five steps of s
		// bring it to 0.1, which is 7.2.
		Assert.Equal(0.2f * fullthrust, Body().addedRelativeForce.y, 3);
		Input.ReleaseKeys();
		Input.PressKey("s");
		Steps(5);
		Assert.Equal(0.1f * fullthrust, Body().addedRelativeForce.y, 3);
	}

	[Fact]
	public void the_stabilizer_grows_torque_with_deflection_and_turns_off_self_levelling() {
		PlayerPrefs.SetInt("stabilizer", 1);
		PlayerPrefs.SetInt("rates", 1);
		scenes.Open("3");
		Body().transform.localEulerAngles = new Vector3(0, 0, 20);
		Craft().MovementJoystickright.vertical = 1;
		Steps(1);
		// Full pitch with the stabilizer is 0.4 × 4 × 1.2 = 1.92, and the 20° roll tilt brings no
		// levelling torque; half stick gives a quarter of that, 0.48.
		Assert.Equal(0.4f * 4 * 1.2f, Body().addedRelativeTorque.x, 3);
		Assert.Equal(0, Body().addedRelativeTorque.z);
		Craft().MovementJoystickright.vertical = 0.5f;
		Steps(1);
		Assert.Equal(0.25f * 0.4f * 4 * 1.2f, Body().addedRelativeTorque.x, 3);
	}

	[Fact]
	public void a_tilt_past_2_degrees_gets_a_restoring_torque_that_grows_with_it() {
		scenes.Open("3");
		Body().transform.localEulerAngles = new Vector3(0, 0, 1);
		Steps(1);
		Assert.Equal(0, Body().addedRelativeTorque.z);
		Body().transform.localEulerAngles = new Vector3(0, 0, -20);
		Steps(1);
		// -20° reads back as 340, yet it is expected to give +0.2 × 22 / 30 × 1.2 ≈ 0.176, while
		// 40° of pitch gives about -0.336.
		Assert.Equal(0.2f * 22 / 30 * 1.2f, Body().addedRelativeTorque.z, 3);
		Body().transform.localEulerAngles = new Vector3(40, 0, 0);
		Steps(1);
		Assert.Equal(-0.2f * 42 / 30 * 1.2f, Body().addedRelativeTorque.x, 3);
	}

	[Fact]
	public void the_chase_camera_looks_at_the_craft_and_zooms_within_100() {
		scenes.Open("3");
		Steps(1);
		Camera chase = GameObject.Find("chasecamera").GetComponent<Camera>();
		float distance = Vector3.Distance(chase.transform.position, Body().transform.position);
		// The chase camera stands √425 ≈ 20.62 from the craft, so the field of view is 55 - 10.31
		// ≈ 44.69, and looking down 5 over 20 gives 14.036°. At about 220 away it keeps that
		// value.
		Assert.Equal(55 - distance / 2, chase.fieldOfView, 3);
		Assert.Equal(14.036f, chase.transform.localEulerAngles.x, 2);
		Body().transform.position = new Vector3(0, 0, 200);
		Steps(1);
		Assert.Equal(55 - distance / 2, chase.fieldOfView, 3);
	}

	[Fact]
	public void the_ball_is_pushed_by_the_horizontal_and_vertical_axes() {
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Vertical", 0.5f);
		scenes.Open("3");
		Steps(1);
		Vector3 push = GameObject.Find("ball").GetComponent<Rigidbody>().addedForce;
		// Speed 10 times the 0.02 s step gives 0.2 along x, and 0.1 along z for the half Vertical
		// axis.
		Assert.Equal(10 * 0.02f, push.x, 4);
		Assert.Equal(0.5f * 10 * 0.02f, push.z, 4);
	}
}
