/*
 * Runs the main menu: it builds button labels and dimming from PlayerPrefs, applies demo limits,
 * quality and volume, and shows the mapped joystick axes on two preview sticks. Start reads all
 * settings once. Update records the screen resolution at frame 100, eases the quality spinner
 * toward its target and moves the preview sticks. ClickButton switches on the button id: it loads
 * scenes, or flips a stored setting and then calls the matching update_ method to refresh its
 * label. The axis names and "_invertera" keys are the ones written by kontrollscript_buttons.
 */
using UnityEngine;

public class menu_guimanagerscript : MonoBehaviour {

	/// <summary>
	/// Swapped onto a map button just before that map's scene is loaded.
	/// </summary>
	[SerializeField] public Sprite loadingbild = new Sprite();
	
	public Sprite logoimage;
	
	public Sprite helpscreenimage;
	public Sprite helpscreenimage_xbox;
	
	public Sprite helpscreenimage_android;

	public Sprite button_island_fullversiononly;
	public Sprite button_meadow_fullversiononly;
	public Sprite button_playground_fullversiononly;

	public bool demoversion;

	private string[] joystick_spak_namn = new string[]{"lefthoriz","leftvert", "righthoriz", "rightvert"};

	/// <summary>
	/// kvalitetadd counts quality clicks without wrapping; kvalitet is that count modulo 6, and the
	/// spinner turns 60 degrees per step.
	/// </summary>
	private int kvalitet;
	private int kvalitetadd;
	private float spinner_gradtal;

	private int keyb_input;
	private int throttle_zero;
	
	private int mode_touch;

	/// <summary>
	/// Frame counter. Reaching 100 triggers the resolution capture, and the resolution buttons only
	/// work after that. Start sets it to 99 when a resolution is already saved, so the capture runs
	/// on the first Update.
	/// </summary>
	private int counter = 0;

	private bool helpscreen = false;
	
	/// <summary>
	/// Scratch value for reading axis numbers in Start.
	/// </summary>
	private int i;
	
	string lefthoriz;
	string leftvert;
	string righthoriz;
	string rightvert;
	
	int lefthoriz_inverse;
	int leftvert_inverse;
	int righthoriz_inverse;
	int rightvert_inverse;

	/// <summary>
	/// Stored values are 0 for USB controller, 1 for touch and 2 for keyboard. Options that do not
	/// apply to the current input are dimmed to alpha 0.3, matching the kb checks in ClickButton.
	/// </summary>
	private void update_inputbutton(){

		keyb_input = PlayerPrefs.GetInt("keyboardinput",1);
		
		if(keyb_input==0)
		{
			GameObject.Find("button_inputselect").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "Input:\r\nUSB Controller";
			GameObject.Find("button_setup").GetComponent<CanvasGroup>().alpha = 1;
			GameObject.Find("button_throttlezeroselect").GetComponent<CanvasGroup>().alpha = 1;
			GameObject.Find("button_deadzone").GetComponent<CanvasGroup>().alpha = 1;
			GameObject.Find("button_mode_touch").GetComponent<CanvasGroup>().alpha = 0.3f;
		}
		
		if(keyb_input==1)
		{
			GameObject.Find("button_inputselect").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "Input:\r\nTouchscreen controls";
			GameObject.Find("button_setup").GetComponent<CanvasGroup>().alpha = 0.3f;
			GameObject.Find("button_throttlezeroselect").GetComponent<CanvasGroup>().alpha = 0.3f;
			GameObject.Find("button_deadzone").GetComponent<CanvasGroup>().alpha = 0.3f;
			GameObject.Find("button_mode_touch").GetComponent<CanvasGroup>().alpha = 1f;
		}
		
		if(keyb_input==2)
		{
			GameObject.Find("button_inputselect").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "Input: Keyboard\r\n(Not recommended)";
			GameObject.Find("button_setup").GetComponent<CanvasGroup>().alpha = 0.3f;
			GameObject.Find("button_throttlezeroselect").GetComponent<CanvasGroup>().alpha = 0.3f;
			GameObject.Find("button_deadzone").GetComponent<CanvasGroup>().alpha = 0.3f;
			GameObject.Find("button_mode_touch").GetComponent<CanvasGroup>().alpha = 0.3f;
		}
		
	}
	
	private void update_mode_touch_button()
	{
		
		// Defaults to mode 2, and any stored value other than 2 is shown as mode 1.
		mode_touch = PlayerPrefs.GetInt("mode_touch",2);
		
		if(mode_touch==2)
		{
			GameObject.Find("button_mode_touch").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "Touch\r\nMode 2";
		}
		else
		{
			GameObject.Find("button_mode_touch").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "Touch\r\nMode 1";
		}
	}
	
	private void update_throttlezerobutton()
	{

		// Defaults to 0, shown as throttle zero at center.
		throttle_zero = PlayerPrefs.GetInt("throttlezero",0);
		
		if(throttle_zero==1)
		{
			GameObject.Find("button_throttlezeroselect").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "Throttle\r\nzero at\r\nbottom";
		}
		else
		{
			GameObject.Find("button_throttlezeroselect").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "Throttle\r\nzero at\r\ncenter";
		}

	}

	private void update_deadzonebutton(){
		// Defaults to 1, dead zone on.
		int deadz = PlayerPrefs.GetInt("deadzone",1);
		
		
		if(deadz==1)
		{
			GameObject.Find("button_deadzone").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "Dead\r\nzone\r\nis on";
		}
		else
		{
			GameObject.Find("button_deadzone").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "Dead\r\nzone\r\nis off";
		}
		
	}
	
	
	void Start () {
	
		// 6666 marks "no resolution recorded"; quitting writes it back so the next launch records
		// it again.
		if(PlayerPrefs.GetInt("resolutionx",6666) != 6666){
			counter = 99;
		}

		// The demo overwrites these tuning values on every start, undoing any earlier custom
		// settings.
		if(demoversion)
		{
			PlayerPrefs.SetInt("throttlerate",6000);
			PlayerPrefs.SetInt("yawrate",200);
			PlayerPrefs.SetInt("cyclicrate",400);
			PlayerPrefs.SetInt("selflevelling",20);
			PlayerPrefs.SetInt("cameraangle",33600);
			PlayerPrefs.SetInt("cameraFOV",6000);
			PlayerPrefs.SetInt("mass",80);
			PlayerPrefs.SetInt("drag",70);
			PlayerPrefs.SetInt("angulardrag",600);
			PlayerPrefs.SetInt("gravity",3000);
		}
		
		if(demoversion)
		{
			GameObject.Find("button_island").GetComponent<UnityEngine.UI.Image>().sprite = button_island_fullversiononly;
			GameObject.Find("button_meadow").GetComponent<UnityEngine.UI.Image>().sprite = button_meadow_fullversiononly;
			GameObject.Find("button_playground").GetComponent<UnityEngine.UI.Image>().sprite = button_playground_fullversiononly;
			GameObject.Find("button_settings").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "Custom settings\r\nFull version only";
			GameObject.Find("button_settings").GetComponent<CanvasGroup>().alpha = 0.3f;
		}
		
		PlayerPrefs.SetInt("race",0);
		// Restores normal time in case the scene was entered while time was paused or slowed.
		Time.timeScale = 1.0F;
		
		// Stored volume runs from 0 to 100, so 100 gives full listener volume 1.0.
		AudioListener.volume = PlayerPrefs.GetInt("soundvolume",100)/100f;
		kvalitetadd = PlayerPrefs.GetInt("quality",0);
		
		// The spinner starts exactly at its target, so it does not animate on entry; the +120
		// below is a fixed display offset.
		spinner_gradtal = kvalitetadd * 60;
		kvalitet = kvalitetadd % 6;
		QualitySettings.SetQualityLevel(kvalitet,true);
		GameObject.Find("quality_spinner").GetComponent<UnityEngine.UI.Image>().transform.rotation = Quaternion.Euler(0,0,spinner_gradtal+120);
	
		update_inputbutton();
		update_throttlezerobutton();
		update_deadzonebutton();
		
		update_mode_touch_button();

		// Default axes are 1, 2, 4 and 5, and each invert flag defaults to 1.
		i = PlayerPrefs.GetInt(joystick_spak_namn[0],1); lefthoriz = "joyaxis0"+i;
		i = PlayerPrefs.GetInt(joystick_spak_namn[1],2); leftvert = "joyaxis0"+i;
		i = PlayerPrefs.GetInt(joystick_spak_namn[2],4); righthoriz = "joyaxis0"+i;
		i = PlayerPrefs.GetInt(joystick_spak_namn[3],5); rightvert = "joyaxis0"+i;
		
		lefthoriz_inverse = PlayerPrefs.GetInt(joystick_spak_namn[0]+"_invertera",1);
		leftvert_inverse = PlayerPrefs.GetInt(joystick_spak_namn[1]+"_invertera",1);
		righthoriz_inverse = PlayerPrefs.GetInt(joystick_spak_namn[2]+"_invertera",1);
		rightvert_inverse = PlayerPrefs.GetInt(joystick_spak_namn[3]+"_invertera",1);
		
		GameObject.Find("Slidervolume").GetComponent<UnityEngine.UI.Slider>().value = PlayerPrefs.GetInt("soundvolume",100);

	}

	public void setvolume(){
		// The slider value is truncated to a whole number before it is stored, and the listener
		// volume is then read back from it.
		PlayerPrefs.SetInt("soundvolume",(int)GameObject.Find("Slidervolume").GetComponent<UnityEngine.UI.Slider>().value);
		AudioListener.volume = PlayerPrefs.GetInt("soundvolume",100)/100f;
	}

	void Update () {
	
		counter ++;
		if(counter == 100){
			
			// The current screen size is saved only when nothing is stored yet, so a later
			// low-resolution switch is not recorded as the native size.
			int saved_resx = PlayerPrefs.GetInt("resolutionx",6666);
			if(saved_resx == 6666){
				PlayerPrefs.SetInt("resolutionx",Screen.width);
				PlayerPrefs.SetInt("resolutiony",Screen.height);
			}
			
			int resx = PlayerPrefs.GetInt("resolutionx",1280);
			int resy = PlayerPrefs.GetInt("resolutiony",800);
			GameObject.Find("highrez_text").GetComponent<UnityEngine.UI.Text>().text = resx.ToString()+"\r\nx\r\n"+resy.ToString();
			// The low option is half of each side, for example 1280x800 becomes 640x400.
			resx = resx/2;
			resy = resy/2;
			GameObject.Find("lowrez_text").GetComponent<UnityEngine.UI.Text>().text = resx.ToString()+"\r\nx\r\n"+resy.ToString();
			
		}
		
		// Each frame closes 1/11 of the remaining gap. Going from 0 to 60, the first frame moves
		// about 5.45 degrees, and the rest shrinks by a factor of 10/11 per frame.
		float gradtal = kvalitetadd * 60;
		float delta = ((gradtal - spinner_gradtal))/11;
		spinner_gradtal = spinner_gradtal + delta;
		
		
		GameObject.Find("quality_spinner").GetComponent<UnityEngine.UI.Image>().transform.rotation = Quaternion.Euler(0,0,spinner_gradtal+120);
		
	
		float lv = Input.GetAxis(leftvert);
		// kontrollscript_buttons stores 1 when the axis was held on its negative side during
		// assignment, so a flag of 1 flips the reading.
		if(leftvert_inverse == 1)
		{
			lv = -lv;
		}
		
		float lh = Input.GetAxis(lefthoriz);
		if(lefthoriz_inverse == 1)
		{
			lh = -lh;
		}
		
		float rv = Input.GetAxis(rightvert);
		if(rightvert_inverse == 1)
		{
			rv = -rv;
		}
		
		float rh = Input.GetAxis(righthoriz);
		if(righthoriz_inverse == 1)
		{
			rh = -rh;
		}
	
		// Each preview stick moves up to 4 units around a fixed center, (-20.5, 62.2) on the left
		// and (8.5, 51.2) on the right; horizontal values are negated.
		Vector3 vec_v = new Vector3(-lh*4-20.5f, lv*4+62.2f, 0);
		Vector3 vec_h = new Vector3(-rh*4+8.5f, rv*4+51.2f, 0);
		
		GameObject.Find("joy_stick_left").GetComponent<UnityEngine.UI.Image>().transform.localPosition = vec_v;
		GameObject.Find("joy_stick_right").GetComponent<UnityEngine.UI.Image>().transform.localPosition = vec_h;
		
	}

	public void ClickButton(string buttonID) {
		
		// Each map button loads its own scene index, and in the demo version the island, meadow
		// and playground buttons do nothing.
		if(buttonID == "desert"){
			GameObject.Find("button_desert").GetComponent<UnityEngine.UI.Image>().sprite = loadingbild;
			Application.LoadLevel(3);
		}
		
		
		if(buttonID == "island" && !demoversion){
			GameObject.Find("button_island").GetComponent<UnityEngine.UI.Image>().sprite = loadingbild;
			Application.LoadLevel(4);
		}
		if(buttonID == "meadow" && !demoversion){
			GameObject.Find("button_meadow").GetComponent<UnityEngine.UI.Image>().sprite = loadingbild;
			Application.LoadLevel(5);
		}
		if(buttonID == "playground" && !demoversion){
			GameObject.Find("button_playground").GetComponent<UnityEngine.UI.Image>().sprite = loadingbild;
			Application.LoadLevel(6);
		}
		
		if(buttonID == "inputselect")
		{
			keyb_input = PlayerPrefs.GetInt("keyboardinput",1);
			// Cycles only between 0 and 1; a stored 2 becomes 0 on the next click because 3
			// exceeds 1.
			keyb_input ++;
			if(keyb_input > 1)
			{
				keyb_input = 0;
			}
			PlayerPrefs.SetInt("keyboardinput",keyb_input);
			update_inputbutton();
		}

		// Read after any input toggle, so the setup and controller options below respond only in
		// USB mode, and touch mode only in touch mode.
		int kb = PlayerPrefs.GetInt("keyboardinput",1);
		
		if(buttonID == "setup" && kb == 0)
		{
			Application.LoadLevel(1);
		}
		
		if(buttonID == "throttlezeroselect" && kb == 0)
		{

			throttle_zero = PlayerPrefs.GetInt("throttlezero",0);
			
			if(throttle_zero == 1)
			{
				throttle_zero = 0;
			}
			else
			{
				throttle_zero = 1;
			}
			
			PlayerPrefs.SetInt("throttlezero",throttle_zero);
			update_throttlezerobutton();
		}

		if(buttonID == "deadzone" && kb == 0)
		{
			int deadz = PlayerPrefs.GetInt("deadzone",1);
			if(deadz == 1)
			{
				deadz = 0;
			}
			else
			{
				deadz = 1;
			}
			PlayerPrefs.SetInt("deadzone",deadz);
			update_deadzonebutton();
		}
		

		if(buttonID == "mode_touch" && kb == 1)
		{
			
			mode_touch = PlayerPrefs.GetInt("mode_touch",2);
			
			if(mode_touch == 2)
			{
				mode_touch = 1;
			}
			else
			{
				mode_touch = 2;
			}
			
			PlayerPrefs.SetInt("mode_touch",mode_touch);
			update_mode_touch_button();
		}
		
		if(buttonID == "settings" && !demoversion)
		{
			Application.LoadLevel(2);
		}

		// The counter keeps growing while the stored level wraps. From 5 the next click stores 0,
		// but the spinner's target becomes 360 degrees, so it keeps turning forward instead of
		// spinning back.
		if(buttonID == "quality_spinner"){
			kvalitetadd ++;
			kvalitet = kvalitetadd % 6;
			PlayerPrefs.SetInt("quality",kvalitet);
			QualitySettings.SetQualityLevel(kvalitet,true);
		}

		if(buttonID == "help"){
		
			helpscreen = !helpscreen;
			
			if(helpscreen)
			{
				GameObject.Find ("Image").GetComponent<UnityEngine.UI.Image>().sprite = helpscreenimage_android;
			}
			else
			{
				GameObject.Find ("Image").GetComponent<UnityEngine.UI.Image>().sprite = logoimage;
			}
		}

		if(buttonID == "lowrez"){
			// Requires counter past 100, after the resolution keys have been recorded.
			if(counter > 100){
				Screen.SetResolution(PlayerPrefs.GetInt("resolutionx",1280)/2,PlayerPrefs.GetInt("resolutiony",800)/2,true);
			}
		}

		if(buttonID == "highrez"){
			if(counter > 100){
				Screen.SetResolution(PlayerPrefs.GetInt("resolutionx",1280),PlayerPrefs.GetInt("resolutiony",800),true);
			}
		}

		if(buttonID == "quit"){
			PlayerPrefs.SetInt("resolutionx",6666);
			Application.Quit();
		}
		
	}
}
