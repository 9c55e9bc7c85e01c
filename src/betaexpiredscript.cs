using UnityEngine;

public class betaexpiredscript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// F12 erases every saved setting, including the joystick calibration.
		if (Input.GetKeyDown(KeyCode.F12)) {
			PlayerPrefs.DeleteAll();
		}
	
	if (Input.GetKeyDown("escape")) {
		Application.Quit();
	}

	}
}
