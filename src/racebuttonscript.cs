using UnityEngine;

/// <summary>
/// The race button: starts a timed race from a fresh scene, or aborts the race that is running.
/// addforce reads "race" and turns the button's text into "Abort Race" and back.
/// </summary>
public class racebuttonscript : MonoBehaviour {

	public void ClickButton() {

		if (PlayerPrefs.GetInt("race", 0) == 0) {
			// The level is reloaded so the race starts with a new addforce, whose racingcounter is 0.
			PlayerPrefs.SetInt("race", 1);
			Application.LoadLevel(Application.loadedLevel);
		} else {
			PlayerPrefs.SetInt("race", 3);
		}
	}
}
