/*
 * Flies a rigidbody under thrust and torque each physics step, using settings that Start reads
 * once from PlayerPrefs integers divided by 100, and stick input from one of three sources chosen
 * by the keyboardinput preference. FixedUpdate reads the race flag in PlayerPrefs: value 1 runs
 * race, which drives a countdown of lamps and sounds, checks for a false start and then starts the
 * clock, and value 3 resets the gate lights. OnTriggerEnter advances through the gates that
 * detectgates found. Hard collisions, lying flat and dropping too low call die, which silences the
 * motors, plays a crash sound and starts a countdown after which FixedUpdate reloads the scene.
 */
using UnityEngine;

public class addforce : MonoBehaviour {

	   float throttlerate;
	   float yawrate;
	   float cyclicrate;
	   float selflevelling;
	   float cameraangle;
	   float camerafov;

	float mass;
	float drag;
	float angulardrag;
	float gravity;
	float yaw;
	float pitch;
	float aileron;

	public CNAbstractController MovementJoystick; 	// Import the variable of type	
	/// <summary>
	/// Touch sticks, read only when keyb_input is 1; mode_touch decides which of the two gives
	/// throttle and which gives pitch.
	/// </summary>
	public CNAbstractController MovementJoystickright;
													
													// CNAbstractController from CNControls
	string lefthoriz;
	string leftvert;
	string righthoriz;
	string rightvert;
    /// <summary>
    /// Set to 1 when the axis must be negated; read only on the keyb_input 0 path.
    /// </summary>
    int lefthoriz_inverse;
    int leftvert_inverse;
    int righthoriz_inverse;
    int rightvert_inverse;
    /// <summary>
    /// Full-scale travel in hundredths: the raw axis is divided by mul/100, so an axis stored as 80
    /// turns a reading of 0.8 into 1 before clamping.
    /// </summary>
    int lefthoriz_mul;
    int leftvert_mul;
    int righthoriz_mul;
    int rightvert_mul;
	
	/// <summary>
	/// PlayerPrefs key stems, in the same order kontrollscript saves them; indexes 0 to 3 map in
	/// order to lefthoriz, leftvert, righthoriz and rightvert.
	/// </summary>
	string[] joystick_spak_namn = new string[]{ "lefthoriz", "leftvert", "righthoriz", "rightvert" };

    int i;

    /// <summary>
    /// Nonzero while the crash countdown runs; die sets it to 100 and FixedUpdate counts it down,
    /// so a second die call in the meantime does nothing.
    /// </summary>
    int diecounter;
    int counter;
    /// <summary>
    /// Advanced once per physics step by race, which times the whole countdown by it.
    /// </summary>
    int racingcounter;
    int currenttime;
    int lasttime;
    GameObject timerobject;
    float racingtimer;
    Vector3 start_position;

    /// <summary>
    /// Indexed from 1: slot 0 stays unused, and detectgates fills slots 1 to numgates.
    /// </summary>
    GameObject[] gate= new GameObject[30];
    GameObject[] gatelight = new GameObject[30];

    int numgates;
    /// <summary>
    /// 1-based index of the gate that must be passed next.
    /// </summary>
    int currentgate;

    float throttle;

    int keyb_input;

    /// <summary>
    /// Caches settings, configures the rigidbody, camera and gravity, maps the joystick axes and
    /// finds the gates, all before the first FixedUpdate uses them.
    /// </summary>
    void Start () {

        // Each setting is kept as an integer in hundredths, so the default throttlerate of 6000
        // becomes 60.
        throttlerate = PlayerPrefs.GetInt("throttlerate", 6000) / 100f;
        yawrate = PlayerPrefs.GetInt("yawrate", 200) / 100f;
        cyclicrate = PlayerPrefs.GetInt("cyclicrate", 400) / 100f;
        selflevelling = PlayerPrefs.GetInt("selflevelling", 20) / 100f;

        // Becomes the camera's local X Euler angle below; the default 336 degrees equals -24.
        cameraangle = PlayerPrefs.GetInt("cameraangle", 33600)/ 100f;
        camerafov = PlayerPrefs.GetInt("cameraFOV", 6000) / 100f;

        mass = PlayerPrefs.GetInt("mass",80) / 100f;
        drag = PlayerPrefs.GetInt("drag", 70) / 100f;
        angulardrag = PlayerPrefs.GetInt("angulardrag", 600) / 100f;
        gravity = PlayerPrefs.GetInt("gravity", 3000) / 100f;

        
        // massa och motstånd i luften (drag) och andra drag (angular drag)

        GetComponent<Rigidbody>().mass = mass; 
		GetComponent<Rigidbody>().drag = drag;
		GetComponent<Rigidbody>().angularDrag = angulardrag;

        // kamera:

        GameObject.Find("CameraFPV").GetComponent<Camera>().fieldOfView = camerafov;

        Vector3 v;
        v = GameObject.Find("CameraFPV").GetComponent<Camera>().transform.localEulerAngles;
        v.x = cameraangle;
        GameObject.Find("CameraFPV").GetComponent<Camera>().transform.localEulerAngles = v;
        
        // Sets gravity for the whole scene, not only this body; the default 3000 gives 30 units
        // per second squared downward.
        Physics.gravity = new Vector3(0, -gravity, 0);

        // Caps spin at 15 rad/s in flight; die raises the cap to 99 so a wreck can tumble.
        GetComponent<Rigidbody>().maxAngularVelocity = 15;

        // Input source: 0 reads the mapped joystick axes, 1 reads the touch sticks, 2 reads W/S
        // and named axes; only 1 keeps the touch-control camera active.
        keyb_input = PlayerPrefs.GetInt("keyboardinput", 1); 
        
        if (keyb_input == 1) {
            GameObject.Find("CNControlCamera").SetActive(true);
        } else {
            GameObject.Find("CNControlCamera").SetActive(false);
        }
        

        // Both motor sounds start muted and get their volume from throttle in FixedUpdate; the
        // second starts 0.3 s later.
        GetComponents<AudioSource> () [0].volume = 0;
		GetComponents<AudioSource> () [1].volume = 0;

        GetComponents<AudioSource> () [0].Play ();
		GetComponents<AudioSource> () [1].PlayDelayed (0.3f);

		// The stored axis number is appended to the name as is, so 1 gives joyaxis01 and 12 gives
		// joyaxis012; the defaults are axes 1, 2, 4 and 5.
		i = PlayerPrefs.GetInt (joystick_spak_namn[0], 1);
		lefthoriz = "joyaxis0" + i;
		
		i = PlayerPrefs.GetInt (joystick_spak_namn[1], 2);
		leftvert = "joyaxis0" + i;
		
		i = PlayerPrefs.GetInt (joystick_spak_namn[2], 4);
		righthoriz = "joyaxis0" + i;
		
		i = PlayerPrefs.GetInt (joystick_spak_namn[3], 5);
		rightvert = "joyaxis0" + i;

        // With a default of 1, every joystick axis is negated unless setup saved 0.
        lefthoriz_inverse = PlayerPrefs.GetInt(joystick_spak_namn[0] + "_invertera", 1);
        leftvert_inverse = PlayerPrefs.GetInt(joystick_spak_namn[1] + "_invertera", 1);
        righthoriz_inverse = PlayerPrefs.GetInt(joystick_spak_namn[2] + "_invertera", 1);
        rightvert_inverse = PlayerPrefs.GetInt(joystick_spak_namn[3] + "_invertera", 1);

        lefthoriz_mul = PlayerPrefs.GetInt(joystick_spak_namn[0] + "_multiplicera", 100);
        leftvert_mul = PlayerPrefs.GetInt(joystick_spak_namn[1] + "_multiplicera", 100);
        righthoriz_mul = PlayerPrefs.GetInt(joystick_spak_namn[2] + "_multiplicera", 100);
        rightvert_mul = PlayerPrefs.GetInt(joystick_spak_namn[3] + "_multiplicera", 100);
        

        // Gates must be found before race can light gate 1.
        detectgates();

        // The start-light panels stay hidden until a race begins.
        GameObject.Find("Lampa 1").GetComponent<CanvasGroup>().alpha = 0;
        GameObject.Find("Lampa 2").GetComponent<CanvasGroup>().alpha = 0;
        GameObject.Find("Lampa 3").GetComponent<CanvasGroup>().alpha = 0;
        GameObject.Find("Lampa 4").GetComponent<CanvasGroup>().alpha = 0;
        GameObject.Find("Lampa 5").GetComponent<CanvasGroup>().alpha = 0;

        timerobject = GameObject.Find("Timer");

    }

    // dö och starta om scenen

    void die()
    {
        // A race in progress ends as crashed, and clearing the flag stops FixedUpdate from calling
        // race.
        if (PlayerPrefs.GetInt("race", 0)== 1) {

            timerobject.GetComponent<UnityEngine.UI.Text>().text ="Crashed";

        }

        PlayerPrefs.SetInt("race", 0);

        // Guarded so repeated collisions during the countdown don't replay the crash sound or
        // restart the timer.
        if (diecounter== 0 )
        {
            GetComponents<AudioSource>() [0].volume= 0;
		    GetComponents<AudioSource>() [1].volume= 0;

            GetComponents<AudioSource>() [2].Play();

            // FixedUpdate reloads the level when this reaches 1, after 99 physics steps.
            diecounter = 100;

            // The higher spin cap and near-zero drag let the wreck tumble and slide until the
            // reload.
            GetComponent<Rigidbody>().maxAngularVelocity = 99;

            GetComponent<Rigidbody>().drag = 0.1f;
            GetComponent<Rigidbody>().angularDrag = 0.1f;

        }
     }

    // dö om du krockar hårt

    void OnCollisionEnter(Collision collision)
    {

        // transform.up.y is the cosine of the tilt from upright: at 0.8 or more (within about 37
        // degrees) a horizontal impact speed of up to 14 is survived, otherwise only 7.
        float py = transform.up.y;
        float min_g = 7;
        if( py >= 0.8f)
        {
            min_g = 14;
        }

        // Only the horizontal parts of the relative velocity count, so a hard vertical landing
        // never kills; x = -10 while tilted gives 10 > 7 and dies, but upright it survives.
        float x = collision.relativeVelocity.x;
        if (x<0) { x = -x; }

        float z = collision.relativeVelocity.z;
        if (z < 0) { z = -z; }

        if ( x > min_g || z > min_g)
        {
            die();
        }
    }


    // dö om du lägger dig platt

    void OnCollisionStay(Collision collision)
    {
            // Any contact while on its side or upside down kills; this runs on every step of
            // contact, and die ignores the repeats.
            float py = transform.up.y;
        if( py <= 0.0f)
        {
            die();
        }
    }


    // zonen runt centrum för resp checkpoint
    void OnTriggerEnter(Collider trigger)
    {
        // Gates count only while the race flag is 1.
        if (PlayerPrefs.GetInt("race", 0) == 0) { return; }       // not racing

        // Only the current gate's trigger counts, so gates must be flown in order; entering any
        // other does nothing.
        if ( trigger.gameObject== gate[currentgate])  {

                    gatelight[currentgate].SetActive(false);

                    // At the last gate, the time since the start is shown in fixed-point format
                    // and the race flag is cleared.
                    if (currentgate == numgates) {

                        GameObject.Find("Lampa_ljud").GetComponents<AudioSource>() [4].Play();

                        timerobject.GetComponent<UnityEngine.UI.Text>().text = "Time:"+(Time.time- racingtimer).ToString("F")+"s";
                        GameObject.Find("Racebutton").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "Timed Race";
                        
                        PlayerPrefs.SetInt("race", 0);

                    } else {

                        GameObject.Find("Lampa_ljud").GetComponents<AudioSource>() [3].Play();

                        // Advance, then light the next gate; currentgate never passes numgates
                        // because the last gate takes the other branch.
                        currentgate++;

                        gatelight[currentgate].SetActive(true);

                    }
        }
        
    }




    /// <summary>
    /// Runs once per FixedUpdate while the flag is 1. Beeps sound at steps 1, 30 and 60, and the
    /// lamps step along every 30 steps; at 90, GO! sets the start time and lights gate 1, and at
    /// 151 the lamps are dimmed.
    /// </summary>
    void race()
    {
        
        racingcounter++;

        // The display changes only when the whole second changes, and only after step 150, so GO!
        // stays visible for about 60 steps.
        currenttime = (int)(Time.time - racingtimer) ;

        if ( (racingcounter> 150)&&(currenttime!= lasttime)) { timerobject.GetComponent<UnityEngine.UI.Text>().text = currenttime.ToString(); }
        lasttime = (int)(Time.time - racingtimer);

        // From step 152 on, the countdown and false-start checks are skipped.
        if (racingcounter> 151) { return; }


        if (racingcounter == 1) { 
            GameObject.Find("Racebutton").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text = "Abort Race";
            
            timerobject.GetComponent<UnityEngine.UI.Text>().text = "Get ready";
            GameObject.Find("Lampa 1").GetComponent<CanvasGroup>().alpha = 0.2f;
            GameObject.Find("Lampa 2").GetComponent<CanvasGroup>().alpha = 0.2f;
            GameObject.Find("Lampa 3").GetComponent<CanvasGroup>().alpha = 0.2f;
            GameObject.Find("Lampa 4").GetComponent<CanvasGroup>().alpha = 0.2f;
            GameObject.Find("Lampa 5").GetComponent<CanvasGroup>().alpha = 0.2f;
        }

        if (racingcounter == 151) {
            GameObject.Find("Lampa 1").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("Lampa 2").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("Lampa 3").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("Lampa 4").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("Lampa 5").GetComponent<CanvasGroup>().alpha = 0;

            lasttime = 0;
        }

        if (( racingcounter==1)||(racingcounter==30)||(racingcounter==60)) { GameObject.Find("Lampa_ljud").GetComponents<AudioSource>()[0].Play(); }
		if (racingcounter == 90) { 
            timerobject.GetComponent<UnityEngine.UI.Text>().text = "GO!";
            GameObject.Find("Lampa_ljud").GetComponents<AudioSource>()[1].Play(); 
        }

        // Each lamp is full only strictly between two multiples of 30; at exactly 30, 60 and 90 no
        // branch runs and the previous state holds.
        if (racingcounter > 0){ if (racingcounter < 30) { GameObject.Find("Lampa 1").GetComponent<CanvasGroup>().alpha = 1f; }}
		if (racingcounter > 30){ if (racingcounter < 60) { 
            GameObject.Find("Lampa 1").GetComponent<CanvasGroup>().alpha = 0.2f;
            GameObject.Find("Lampa 2").GetComponent<CanvasGroup>().alpha = 1f;
        }}
		if (racingcounter > 60){ if (racingcounter < 90) { 
            GameObject.Find("Lampa 2").GetComponent<CanvasGroup>().alpha = 0.2f;
            GameObject.Find("Lampa 3").GetComponent<CanvasGroup>().alpha = 1f;
        }}
		if (racingcounter > 90) { if (racingcounter < 120) {
			GameObject.Find ("Lampa 3").GetComponent<CanvasGroup> ().alpha = 0.2f;
			GameObject.Find ("Lampa 4").GetComponent<CanvasGroup> ().alpha = 1f;
		} }

        // race start

        if (racingcounter == 90) {
            racingtimer = Time.time;

            currentgate = 1;
          
            gatelight[currentgate].SetActive(true);

        }

        // kolla falskstart 

        if (racingcounter == 1 ) { start_position = GetComponent<Rigidbody>().transform.position; }

        Vector3 p = GetComponent<Rigidbody>().transform.position;

        if ( racingcounter< 90) {
        
            if( (start_position- p).magnitude > 0.8)
            {
                timerobject.GetComponent<UnityEngine.UI.Text>().text = "False start";

                GameObject.Find("Lampa_ljud").GetComponents<AudioSource>()[2].Play();      
                GameObject.Find("Lampa 1").GetComponent<CanvasGroup>().alpha= 0.2f;
                GameObject.Find("Lampa 2").GetComponent<CanvasGroup>().alpha = 0.2f;
                GameObject.Find("Lampa 3").GetComponent<CanvasGroup>().alpha = 0.2f;
                GameObject.Find("Lampa 4").GetComponent<CanvasGroup>().alpha = 0.2f;
                GameObject.Find("Lampa 5").GetComponent<CanvasGroup>().alpha = 1f;
                
                // Clearing the flag stops further race calls, so the false-start message stays
                // shown.
                PlayerPrefs.SetInt("race", 0);
            }
        }
    }

    

    // SÖK UPP ALLA CHECKPOINTS

    void detectgates()
    {
        // Looks up Gate 1, Gate 2 and so on until a name is missing. With Gate 1 to 3 present, the
        // lookup of Gate 4 returns null, numgates ends at 5, and the subtraction gives 3. With no
        // gates the result is 0, and FixedUpdate then refuses to race.
        numgates= 1;

        do {
            gate[numgates] = GameObject.Find("Gate " + numgates);
            numgates++;
        } while ( gate[numgates-1]!=null );
        numgates = numgates - 2;

        for (int i = 1; i <= numgates; i++)  {

            // Each gate's first child is its light, kept off until the gate becomes current.
            gatelight[i] = gate[i].transform.GetChild(0).gameObject;

            gatelight[i].SetActive(false);
        }

    }

    void FixedUpdate () {


        // Value 3 aborts the race: the button text and flag reset and every gate light goes off.
        if (PlayerPrefs.GetInt("race", 0) == 3) {
            // avakta av user

            GameObject.Find("Racebutton").transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text ="Timed Race";
            
            PlayerPrefs.SetInt("race", 0);
            for (int i = 1; i <= numgates; i++) {
                gatelight[i].SetActive(false);
            }

        }

        // Any flag value other than 1, or a scene without gates, is forced back to 0.
        if (PlayerPrefs.GetInt("race", 0) == 1 && numgates > 0) {
                race();
        } else {
                PlayerPrefs.SetInt("race", 0);
        }

        

        // om du dör, vänta en liten stund och sedan laddas nivån om

        if (diecounter>0)
        {

            diecounter--;
            throttle = 0;

            if(diecounter==1)
            {
                Application.LoadLevel(Application.loadedLevel);
            }   

            return;

        }

        // Forces are scaled by the step length times 60, so a 0.02 s physics step gives a factor
        // of 1.2.
        float dt = Time.deltaTime * 60;
        
        int stabilizer = PlayerPrefs.GetInt("stabilizer",0);
        int rates = PlayerPrefs.GetInt("rates", 0);

        // rates 0 gives 0.5, which is replaced by 0.25; rates 1 gives 1 and rates 2 gives 1.5.
        float rates_multiplier = (rates + 1) / 2.0f;
        if(rates_multiplier==0.5) { rates_multiplier = 0.25f; }   // snäppa ut den låga uppåt något
        Debug.Log(rates_multiplier);

        if ( keyb_input == 0)  {
            // The first 10 joystick steps keep throttle at zero, so a stick resting off-centre at
            // load can't start the motors.
            if (counter < 10) {
				throttle = 0; counter++; // motverka oavsiktlig motorstart
            } else {

                // JOYSTICK THROTTLE START
                throttle = Input.GetAxis(leftvert) / (leftvert_mul / 100f);

                if (throttle > 1) { throttle = 1; }
                if (throttle < -1) { throttle = -1; }

                if (leftvert_inverse == 1) { throttle = -throttle; }

                // throttlezero 1 maps the stick's -1..1 range to 0..1, so centre gives 0.5;
                // otherwise the lower half of travel gives 0.
                int throttlezero = PlayerPrefs.GetInt("throttlezero", 0);
                if (throttlezero == 1) { throttle = (throttle / 2f) + 0.5f; }      // MANUAL
                else { if (throttle <= 0) { throttle = 0; } } // AUTO

                // JOYSTICK THROTTLE SLUTAR

            }
        }
        if (keyb_input == 1) { 
		
		      // mode_touch 2 takes throttle from MovementJoystick and pitch from
		      // MovementJoystickright; any other value swaps them.
		      if ( PlayerPrefs.GetInt("mode_touch", 2) == 2 )     {	
        	
        		    throttle = MovementJoystick.GetAxis("Vertical");	

            }	else	{

        		    throttle = MovementJoystickright.GetAxis("Vertical");

        	}

            if (throttle > 1) { throttle = 1; }
            if (throttle < -1) { throttle = -1; }

            // Touch throttle is always mapped from -1..1 to 0..1, so a centred stick gives half
            // throttle.
            throttle = (throttle / 2.0f) + 0.5f; // motsvarar t.h. spak manual

		}
        

		if (keyb_input == 2) {
				
				// Keyboard throttle carries over between steps: W and S ramp it by 0.02 per
				// physics step, about 50 steps from zero to full.
				if (Input.GetKey(KeyCode.W)) {
            		if (throttle<1) { throttle = throttle + 0.02f; }
					}

        		if (Input.GetKey(KeyCode.S)) {
            		if (throttle > 0)  { throttle = throttle - 0.02f; }
					}

			}

        // Thrust acts along the body's up axis and is cut above height 100; throttle 1,
        // throttlerate 60 and factor 1.2 give 72 per step.
        if ( GetComponent<Rigidbody>().transform.position.y < 100f ) {
        	GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * throttle * throttlerate * dt);
        }

        if (keyb_input == 0)  { 
            yaw = -Input.GetAxis(lefthoriz)/(lefthoriz_mul/100f);
            
            if(yaw > 1) { yaw = 1; }
            if(yaw < -1) { yaw = -1; }

            if (lefthoriz_inverse == 1){ yaw = -yaw; }
            // With deadzone on (the default), joystick values within ±0.08 of centre become zero.
            if (PlayerPrefs.GetInt("deadzone",1) == 1 && yaw > -0.08 && yaw < 0.08) { yaw = 0; }

        }
    	if (keyb_input == 1) { 
        yaw = MovementJoystick.GetAxis("Horizontal");

        if (yaw > 1) { yaw = 1; }
        if (yaw < -1) { yaw = -1; }
        }
		if (keyb_input == 2) {
            yaw = Input.GetAxis("LeftHorizontal");
            }

        GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up * yaw * yawrate * rates_multiplier * dt);

        
		if (keyb_input == 0) { 
			pitch = Input.GetAxis(rightvert) / (rightvert_mul / 100f);
			
            if(pitch > 1) { pitch = 1; }
            if(pitch < -1) { pitch = -1; }
			
            if (rightvert_inverse == 1){ pitch = -pitch; }
            if (PlayerPrefs.GetInt("deadzone",1) == 1 && pitch > -0.08 && pitch < 0.08) { pitch = 0; }
		}
		
		if (keyb_input == 1) { 
			
			if ( PlayerPrefs.GetInt("mode_touch", 2) == 2 )     {	

				pitch = MovementJoystickright.GetAxis("Vertical");	

			}	else	{

				pitch = MovementJoystick.GetAxis("Vertical");				

			}

			if(pitch > 1) { pitch = 1; }
            if(pitch < -1) { pitch = -1; }
		}
		
        if (keyb_input == 2) {
            pitch = Input.GetAxis("RightVertical");
        }
        
        if (keyb_input == 0) { 
		aileron = Input.GetAxis(righthoriz) / (righthoriz_mul / 100f);

        if(aileron > 1) { aileron = 1; }
        if(aileron < -1) { aileron = -1; }

        if (righthoriz_inverse == 1){ aileron = -aileron; }
        if (PlayerPrefs.GetInt("deadzone",1) == 1 && aileron > -0.08 && aileron < 0.08) { aileron = 0; }
		}
		
		if (keyb_input == 1) {
			aileron = -MovementJoystickright.GetAxis("Horizontal");

			if(aileron > 1) { aileron = 1; }
        	 if(aileron < -1) { aileron = -1; }
		}
		
		if (keyb_input == 2) {
            aileron = -Input.GetAxis("RightHorizontal");
        }


        // Without the stabilizer, pitch and roll gain is fixed at 0.22. With it, gain is 0.4 times
        // the absolute input, so torque grows with the square of deflection: half stick gives 0.1
        // and full stick 0.4.
        float pitch_gain = 0.22f;
        float aileron_gain = 0.22f;

        if(stabilizer != 0) {
            pitch_gain = pitch * 0.4f;
            aileron_gain = aileron * 0.4f;
            if(pitch_gain < 0) { pitch_gain = -pitch_gain; }
            if(aileron_gain < 0) { aileron_gain = -aileron_gain; }
        }

        GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * pitch * pitch_gain * cyclicrate * rates_multiplier * dt);
        GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * aileron * aileron_gain * cyclicrate * rates_multiplier * dt);

		
        // SELFLEVEL //

        if(stabilizer == 0) {
            if(transform.localEulerAngles.z > 180.0f) {
                if (transform.localEulerAngles.z < 358.0f) {
                    // At z = 340 (20 degrees the other way) the factor is (360-340+2)/30 ≈ 0.73,
                    // applied as positive torque.
                    float tilt_factor = (360.0f - transform.localEulerAngles.z + 2.0f) / 30.0f;
                    GetComponent<Rigidbody>().AddRelativeTorque(0,0,selflevelling * tilt_factor * dt);
                }
            }
            
            if( transform.localEulerAngles.z > 2.0f) {
                if(transform.localEulerAngles.z < 180.0f) {
                    float tilt_factor = (transform.localEulerAngles.z+2.0f)/30.0f;
                    GetComponent<Rigidbody>().AddRelativeTorque(0,0,-selflevelling * tilt_factor * dt);
                }
            }

            if (transform.localEulerAngles.x > 180.0f) {
                if (transform.localEulerAngles.x < 358.0f)  {
                    float tilt_factor = (360.0f - transform.localEulerAngles.x + 2.0f) / 30.0f;
                    GetComponent<Rigidbody>().AddRelativeTorque(selflevelling * tilt_factor * dt,0,0);
                }
            }

            if (transform.localEulerAngles.x > 2.0f)   {
                if (transform.localEulerAngles.x < 180.0f)  {
                    float tilt_factor = (transform.localEulerAngles.x+2.0f)/30.0f;
                    GetComponent<Rigidbody>().AddRelativeTorque(-selflevelling * tilt_factor * dt,0,0);
                }
            }
        }

        // Dropping below height -1 counts as a crash.
        if ( GetComponent<Rigidbody>().transform.position.y < -1f ) {
        	die(); // Dö i spel om du flyr för lågt
        }

        // SELFLEVEL SLUT

        
        float throttle_volume= 0f;
        // Motor volume starts only above 10% throttle.
        if( throttle> 0.1f) { throttle_volume = throttle-0.1f; }
        
        float add_pitch_0= 0f;
        float add_pitch_1= 0f;

        // Yaw raises the pitch of one motor sound by 0.2 per unit: the first for positive yaw, the
        // second for negative.
        if(yaw>0)  {
            add_pitch_0 = yaw*0.2f;
        }
        else
        {
            add_pitch_1 = -yaw*0.2f;
        }

        // Pitch input shapes the first sound and roll the second: temp = 0.5 + 0.2×|input| scales
        // the throttle part, and 0.2×|input| adds volume on its own. Throttle 1 with no input
        // gives volume 0.9×0.5 = 0.45 and pitch 0.6×0.5+0.6 = 0.9.
        float temp = pitch * 0.4f;
        if ( temp < 0) { temp = -temp; }
        float abs_deflection= temp;
        temp = temp * 0.5f + 0.5f;
        
        GetComponents<AudioSource>() [0].volume = throttle_volume * temp+ abs_deflection/2;
        GetComponents<AudioSource>() [0].pitch = throttle * 0.6f * temp + 0.6f + add_pitch_0;        // added/subtracted Pitch

        temp = aileron * 0.4f;
        if ( temp < 0) { temp = -temp; }
        abs_deflection= temp;
        temp = temp * 0.5f + 0.5f;

        GetComponents<AudioSource>() [1].volume = throttle_volume * temp+ abs_deflection/2;
        GetComponents<AudioSource>() [1].pitch = throttle * 0.6f * temp + 0.6f + add_pitch_1;        // added/subtracted Pitch

	}
	
}
