/*
 * Lets the player assign a physical joystick axis to each of four stick functions in turn and
 * saves each choice to PlayerPrefs. Update polls axes 1 to 20, whose names are "joyaxis0" followed
 * by the number. After a warm-up of 19 frames it adds up how far each axis has moved in dx, moves
 * each "Button i" up and down with its axis, and brightens labels of axes pushed near an end.
 * ClickButton then takes the most deflected axis that has moved enough ("ok"), or the axis whose
 * number is the button id. It stores the axis, an invert flag and a scale under the current
 * stick's name. After the fourth stick, a countdown in Update reloads scene 0.
 */
using UnityEngine;
using System;

public class kontrollscript_buttons : MonoBehaviour {
	
	/// <summary>
	/// Index of the stick being assigned, into joystick_spak_namn and buttontext;
	/// bild[spaknummer+1] is the picture for the next stick, which is why bild holds five sprites.
	/// </summary>
	private int spaknummer = 0;
	/// <summary>
	/// Frame countdown started at 60 after the last stick; while it runs, clicks are ignored and
	/// Update does nothing after the axis polling.
	/// </summary>
	private int paus = 0;
	private float xpos;
	
	private float xpos_max;
	private float objekt_xpos_max;
	private int objekt_max_axisnummer;
	private bool inverterat;
	private int objekt_xpos_invertera;
	
	public string[] joystick_spak_namn = new string[]{"lefthoriz","leftvert", "righthoriz", "rightvert"};
	private string[] buttontext = new string[]{"yaw","thr","roll","pit"};

	public Sprite[] bild = new Sprite[5];

	/// <summary>
	/// Sized 21 so axes can be indexed 1 to 20 directly; index 0 is not touched by the polling
	/// loops.
	/// </summary>
	private float[] oldxpos = new float[21];
	private float[] dx = new float[21];

	private int wait_a_while = 0;
	
	void Start () {
		
		GameObject.Find("Textlinje 1").transform.localPosition = new Vector3(-270,-162,0);
		GameObject.Find("Textlinje 2").transform.localPosition = new Vector3(-270,-250,0);
		GameObject.Find("Textlinje 3").transform.localPosition = new Vector3(-270,-206,0);
	
	}
	
	
	
	void Update () {

		wait_a_while ++;
		
		// Records a starting value for every axis one frame before tracking begins, so the first
		// delta is not measured from 0.
		if(wait_a_while == 19)
		{
			for (int i=20; i>=1; i--)
			{
				string axisname = "joyaxis0"+i;
				xpos = Input.GetAxis(axisname);
				oldxpos[i] = xpos;
			}
		}
		
		if(wait_a_while > 19)
		{
			for (int i=20; i>=1; i--)
			{
				string axisname = "joyaxis0"+i;
				xpos = Input.GetAxis(axisname);
				
				float dxpos = oldxpos[i] - xpos;
				
				if(dxpos<0)
				{
					dxpos = -dxpos;
				}
				
				// Only steps between 0.01 and 0.95 count as movement, which drops jitter and large
				// jumps; a step from 0.0 to 0.5 adds 0.5, a jump from -1 to 1 (2.0) adds nothing.
				if(dxpos > 0.01 && dxpos < 0.95)
				{
					dx[i] = dx[i] + dxpos;
				}
				
				oldxpos[i] = xpos;
				
				string objektet = "Button "+i;
				
				// For example, i=1 sits at x=-254 and i=20 at x=240, each spaced 26 apart; y moves
				// 40 units either way from -200 with the axis value.
				GameObject.Find(objektet).transform.localPosition = new Vector3(-280+i*26,-200+xpos*40,0);
				
				// Skips the axis last assigned, so its green label set in ClickButton is not
				// overwritten.
				if(i!=objekt_max_axisnummer)
				{
					// The positive end lights on value alone, but the negative end also needs more
					// than 0.2 of accumulated movement.
					if(xpos > 0.9 || (xpos < -0.9 && dx[i] > 0.2))
					{
						GameObject.Find(objektet).transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().color = new Color32(222,222,222,255);
					}
					else
					{
						GameObject.Find(objektet).transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().color = new Color32(111,111,111,255);
					}
				}
			}
		}
		
		if(paus > 0)
		{
			paus--;
			
			if(paus == 1)
			{
				// Fires when the countdown reaches 1, 59 frames after it was set to 60.
				Application.LoadLevel(0);
			}
			
			return;
		}
	
	}
	
	public void ClickButton(string buttonID) {
		
		if(paus > 0)
		{
			return;
		}
		
		// Shows the next stick's picture before the choice is known; it is put back below if no
		// axis qualifies.
		GameObject.Find ("Image").GetComponent<UnityEngine.UI.Image>().sprite = bild[spaknummer+1];
	
		if(buttonID == "ok")
		{
			xpos_max = 0;
			bool found = false;
			
			for (int i=20; i>=1; i--)
			{
				
				string axisname = "joyaxis0"+i;
				xpos = Input.GetAxis(axisname);
				
				inverterat = false;
				if(xpos < 0)
				{
					xpos = -xpos;
					inverterat = true;
				}
				
				// Uses >= and a loop running from 20 down to 1, so on a tie the lower axis number
				// wins. An axis at rest still qualifies if it has moved more than 0.2 since the
				// last reset.
				if(xpos >= xpos_max && dx[i] > 0.2)
				{
					found = true;
					xpos_max = xpos;
					objekt_xpos_max = xpos;
					objekt_max_axisnummer = i;
					
					if(inverterat)
					{
						objekt_xpos_invertera = 1;
					}
					else
					{
						objekt_xpos_invertera = 0;
					}
				}
				// Clears movement for every axis, so the next stick needs fresh movement.
				dx[i] = 0;
			}
			
			// When no axis moved more than 0.2, nothing is saved and the picture goes back to the same stick.
			if(!found)
			{
				GameObject.Find ("Image").GetComponent<UnityEngine.UI.Image>().sprite = bild[spaknummer];
				return;
			}
		}

		if(buttonID != "ok")
		{
			
			int axisnummer = 0;
			// A non-numeric id leaves axisnummer at 0.
			Int32.TryParse(buttonID, out axisnummer);

			objekt_max_axisnummer = axisnummer;
			
			string axisname = "joyaxis0"+objekt_max_axisnummer;
			xpos = Input.GetAxis(axisname);
			
			inverterat = false;
			if(xpos < 0)
			{
				xpos = -xpos;
				inverterat = true;
			}
			
			if(inverterat)
			{
				objekt_xpos_invertera = 1;
			}
			else
			{
				objekt_xpos_invertera = 0;
			}
			
			objekt_xpos_max = xpos;
		}
		
		PlayerPrefs.SetInt(joystick_spak_namn[spaknummer],objekt_max_axisnummer);
		PlayerPrefs.SetInt(joystick_spak_namn[spaknummer]+"_invertera",objekt_xpos_invertera);

		// Deflection becomes a percentage with a floor: 0.87 is stored as 87, while 0.3 gives 30
		// and is raised to 50, so the value lies between 50 and 100.
		int multiplicera = (int)(objekt_xpos_max * 100);
		if(multiplicera <= 50)
		{
			multiplicera = 50;
		}
		PlayerPrefs.SetInt(joystick_spak_namn[spaknummer]+"_multiplicera",multiplicera);
		
		string axisobj = "Button "+objekt_max_axisnummer;
		
		// Green marks the axis as taken, and its label shows the stick function.
		GameObject.Find(axisobj).transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().color = new Color32(55,155,55,255);
		GameObject.Find(axisobj).transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = buttontext[spaknummer];
		
		spaknummer++;
		
		if(spaknummer >= 4)
		{
			GameObject.Find("Button_ok").SetActive(false);
			paus = 60;
		}
	}
}
