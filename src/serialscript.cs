/*
 * Creates a random serial once and keeps it in PlayerPrefs. When the typed number matches a value
 * computed from that serial, it stores the number as "code" and loads scene 0.
 */
using UnityEngine;

public class serialscript : MonoBehaviour {

	private int serial;
	private int code;


	void Start () {
	
		serial = PlayerPrefs.GetInt("serial",-1);
		
		if(serial == -1){
			// Random.Range with ints excludes its upper bound, so serials run from 30201 to
			// 1030200.
			serial = Random.Range(0,1000000) + 30201;
			PlayerPrefs.SetInt("serial",serial);
		}
		
		GameObject.Find("Texten").GetComponent<UnityEngine.UI.Text>().text = "serial: "+serial;
	}

	public void OnEnterserial(){
	
		string answerstring = GameObject.Find("InputField").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text; 

		// Text that does not parse leaves code at 0.
		int.TryParse(answerstring, out code);
		
		if(code==(serial+341)*3+1061)
		{	
			PlayerPrefs.SetInt("code",code);
		
			Application.LoadLevel(0);
		}
	
	}
	
	void Update () {
		
		
		if (Input.GetKeyDown("escape")){
			Application.Quit();
		}
	}
}
