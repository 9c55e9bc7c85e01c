/*
 * Runs a four-step axis setup for joystick sticks. Update scans joyaxis01 to joyaxis020, moves a
 * marker for each and sums how far each axis has travelled. ClickButton picks, among axes with
 * more than 0.2 total travel, the one furthest from centre, saves its number, sign and reach under
 * the current stick's key, and moves on to the next stick. After the fourth stick, the button
 * hides and scene 0 loads about 60 frames later.
 */
using UnityEngine;

public class kontrollscript : MonoBehaviour {
	
	public Sprite[] bild = new Sprite[5];
	
	int spaknummer;
	
	public string[] joystick_spak_namn = new string[]{ "lefthoriz", "leftvert", "righthoriz", "rightvert" };
	
	int paus;
    float xpos;
	float xpos_max;
	float objekt_xpos_max;
	int objekt_max_axisnummer;
	bool inverterat;
	int objekt_xpos_invertera;

	float[] oldxpos= new float[21];
	float[] dx = new float[21];
	int wait_a_while;

	void Start () {

		GameObject.Find("Textlinje 1").transform.localPosition= new Vector3(-190f, -166f, 0f);
		GameObject.Find("Textlinje 2").transform.localPosition= new Vector3(-190f, -254f, 0f);
	}
	
	void Update () {
		
		// Baselines are taken on frame 22 and travel is summed only after it, so input settles
		// after load.
		wait_a_while++;
		
		if (wait_a_while== 22) {
			for(int i=1;i<21;i++) {
			string s = "joyaxis0" + i;
			xpos = Input.GetAxis (s);
			oldxpos[i] = xpos;
			}
			
		}
		
		if (wait_a_while> 22) {

            for (int m = 20; m >= 1; m--)   {

                string s = "joyaxis0" + m;
				xpos = Input.GetAxis (s);
			
				float dxpos = oldxpos[m]-xpos;
			
				if (dxpos<0) { dxpos = -dxpos; }
			
				// Changes under 0.01 count as noise and changes of 0.95 or more as jumps, so
				// neither adds to travel.
				if ( (dxpos>0.01)&&(dxpos<0.95)) {
					dx[m]= dx[m]+ dxpos;
                }
			
			oldxpos[m]= xpos;

			string k = "Text" + m;
						GameObject.Find(k).transform.localPosition= new Vector3(-210 + (m * 20), -210 + (xpos * 40), 0);
			if(m!= objekt_max_axisnummer) {
				// Axes pushed hard (above 0.9, or below -0.9 after some travel) are drawn lighter;
				// the axis chosen last keeps its green.
				if ((xpos > 0.9) || ((xpos < -0.9) && (dx[m] > 0.2))) {
				GameObject.Find(k).GetComponent<UnityEngine.UI.Text>().color = new Color32(111,111,111,255);
				} else {
				GameObject.Find(k).GetComponent<UnityEngine.UI.Text>().color = new Color32(66,66,66,255);
				}
			}
			
        }
		}
		
		
		if (paus>0) {paus--;}
		if (paus== 1) {
			
			Application.LoadLevel(0);
		}
	}
	
	
	public void ClickButton() {
		
		GameObject.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = bild[spaknummer + 1];
		
		xpos_max= 0f;
		bool found = false;

        for (int i = 20; i >= 1; i--)  {
            string s = "joyaxis0" + i;
			xpos = Input.GetAxis (s);
			
			inverterat = false;
			if (xpos<0) {
				xpos = -xpos;
				inverterat = true;
				
			}
			
			// With >=, a lower-numbered axis wins ties; clearing dx for every axis means the next
			// stick needs fresh movement.
			if ((xpos>= xpos_max) && (dx[i]> 0.2) ) {
				found = true;
				xpos_max = xpos;
				objekt_xpos_max = xpos;
				objekt_max_axisnummer = i;
				
				if (inverterat) {
					objekt_xpos_invertera = 1;
				} else {
					objekt_xpos_invertera = 0;
				}
				
			}

            dx[i] = 0f;

        }

		// When no axis qualified, nothing is saved and the picture goes back to the same stick.
		if (!found) { GameObject.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = bild[spaknummer]; return; }

        PlayerPrefs.SetInt (joystick_spak_namn[spaknummer], objekt_max_axisnummer);
		PlayerPrefs.SetInt (joystick_spak_namn[spaknummer] + "_invertera", objekt_xpos_invertera);
		
		int multiplicera;
		// Reach is saved in hundredths with a floor of 50, so an axis peaking at 0.4 is stored as
		// 50, and addforce then divides it by 0.5, doubling it.
		multiplicera= (int)(objekt_xpos_max * 100);
		if (multiplicera<=50) {multiplicera = 50;}
		PlayerPrefs.SetInt (joystick_spak_namn[spaknummer] + "_multiplicera", multiplicera);
		
		string s1 = "Text" + objekt_max_axisnummer;
		GameObject.Find(s1).GetComponent<UnityEngine.UI.Text>().color = new Color32(44, 99, 44, 255);
		
		spaknummer++;
		
		// Update counts paus down and loads the level when it reaches 1.
		if (spaknummer >= 4) {
			GameObject.Find("Button").SetActive(false);
                        paus = 60;
                }

	}

}
