/*
 * These tests fly level "3" to check the timed race and the crash rules. Helpers find the craft by
 * name, read the Timer label, and treat a gate's first child being active as the gate being lit.
 * The craft's third audio source playing marks a crash. Collisions and gate passes are sent to the
 * craft as messages, not made by physics. The "race" pref reads 1 once a race starts, 3 just after
 * an abort click, and 0 when the race ends.
 */
using UnityEngine;
using Xunit;

public class race_tests : enginetest {

	/// <summary>
	/// The craft is found again on each call because a race click or a crash reloads the level and
	/// replaces it.
	/// </summary>
	static GameObject Craft() { return GameObject.Find("craft"); }
	static string Timer() { return Label("Timer").text; }
	static bool Lit(int gate) { return GameObject.Find("Gate " + gate).transform.GetChild(0).gameObject.activeInHierarchy; }
	static bool Crashed() { return Craft().GetComponents<AudioSource>()[2].isPlaying; }

	static void Hit(float x, float y, float z) {
		Craft().SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(x, y, z) });
	}

	static void Gate(int number) {
		Craft().SendMessage("OnTriggerEnter", GameObject.Find("Gate " + number).GetComponent<Collider>());
	}

	static void Click() { GameObject.Find("Racebutton").GetComponent<racebuttonscript>().ClickButton(); }

	/// <summary>From a flight level: the click, the reload, and the countdown up to GO.</summary>
	static void Countdown() {
		scenes.Open("3");
		Steps(1);
		Click();
		// 91 frames means 1 for the reload, 1 for "Get ready", then 88 with gate 1 still dark and
		// 1 more that shows "GO!".
		Steps(91);
	}

	[Fact]
	public void a_click_starts_a_race_and_the_gates_in_order_finish_it() {
		scenes.Open("3");
		Steps(1);
		GameObject before = Craft();
		Click();
		Steps(1);
		Assert.NotSame(before, Craft());
		Assert.Equal(1, PlayerPrefs.GetInt("race", 0));
		Steps(1);
		Assert.Equal("Get ready", Timer());
		Assert.Equal("Abort Race", Label("Racebutton").text);
		Steps(88);
		Assert.False(Lit(1));
		Steps(1);
		Assert.Equal("GO!", Timer());
		Assert.True(Lit(1));

		Steps(10);
		// Each gate passed in order lights the next one. After gate 3, the timer shows seconds
		// with two decimals and the race pref goes back to 0.
		Gate(1);
		Assert.True(Lit(2));
		Gate(2);
		Gate(3);
		Assert.Matches(@"^Time:\d+\.\d\ds$", Timer());
		Assert.Equal("Timed Race", Label("Racebutton").text);
		Assert.Equal(0, PlayerPrefs.GetInt("race", -1));
	}

	[Fact]
	public void moving_before_go_is_a_false_start() {
		scenes.Open("3");
		Steps(1);
		Click();
		Steps(2);
		// Moving the craft during the countdown gives a false start on the next frame and makes
		// lamp 5 opaque.
		Craft().transform.position = new Vector3(0, 0, 1);
		Steps(1);
		Assert.Equal("False start", Timer());
		Assert.Equal(1, Alpha("Lampa 5"));
		Assert.Equal(0, PlayerPrefs.GetInt("race", -1));
	}

	[Fact]
	public void a_gate_out_of_order_is_ignored_and_abort_resets_the_button_and_lights() {
		Countdown();
		Gate(2);
		Assert.True(Lit(1));
		Assert.False(Lit(2));

		// Clicking during a race stores 3 at once. One frame later the button, the lights and the
		// pref are reset.
		Click();
		Assert.Equal(3, PlayerPrefs.GetInt("race", 0));
		Steps(1);
		Assert.Equal("Timed Race", Label("Racebutton").text);
		Assert.False(Lit(1));
		Assert.Equal(0, PlayerPrefs.GetInt("race", -1));
	}

	[Fact]
	public void a_level_without_gates_ends_the_race() {
		PlayerPrefs.SetInt("race", 1);
		scenes.Open("3");
		// The gates are turned off before the first frame, so the started race is cleared and the
		// timer stays empty.
		for (int i = 1; i <= 3; i++) { GameObject.Find("Gate " + i).SetActive(false); }
		Steps(1);
		Assert.Equal(0, PlayerPrefs.GetInt("race", -1));
		Assert.Equal("", Timer());
	}

	[Fact]
	public void a_hard_sideways_hit_crashes_and_the_level_reloads_99_steps_later() {
		scenes.Open("3");
		Steps(1);
		GameObject crashed = Craft();
		// A sideways hit at 15 sets the first audio source's volume to 0. The same craft is still
		// there after 98 frames and is replaced on the 99th.
		Hit(15, 0, 0);
		Assert.True(Crashed());
		Assert.Equal(0, crashed.GetComponents<AudioSource>()[0].volume);
		Steps(98);
		Assert.Same(crashed, Craft());
		Steps(1);
		Assert.NotSame(crashed, Craft());
		Assert.False(Crashed());
	}

	[Fact]
	public void upright_the_craft_survives_harder_hits_and_any_vertical_landing() {
		scenes.Open("3");
		Steps(1);
		// While upright, a 14 by 14 hit and a vertical hit at 50 do not crash. Tilted 45 degrees,
		// a hit at 8 does.
		Hit(14, 0, -14);
		Hit(0, -50, 0);
		Assert.False(Crashed());
		Craft().transform.localEulerAngles = new Vector3(0, 0, 45);
		Hit(0, 0, 8);
		Assert.True(Crashed());
	}

	[Fact]
	public void resting_on_its_side_or_falling_below_minus_1_crashes() {
		scenes.Open("3");
		Steps(1);
		Craft().SendMessage("OnCollisionStay", new Collision());
		Assert.False(Crashed());
		Craft().transform.localEulerAngles = new Vector3(0, 0, 90);
		Craft().SendMessage("OnCollisionStay", new Collision());
		Assert.True(Crashed());

		scenes.Open("3");
		// The craft is below -1, so it crashes on the next frame.
		Craft().transform.position = new Vector3(0, -1.5f, 0);
		Steps(1);
		Assert.True(Crashed());
	}

	[Fact]
	public void a_crash_reads_crashed_only_while_racing() {
		scenes.Open("3");
		Steps(1);
		Hit(20, 0, 0);
		Assert.Equal("", Timer());

		// The "Crashed" text and the pref reset only happen when the crash comes during a race.
		Countdown();
		Hit(20, 0, 0);
		Assert.Equal("Crashed", Timer());
		Assert.Equal(0, PlayerPrefs.GetInt("race", -1));
	}
}
