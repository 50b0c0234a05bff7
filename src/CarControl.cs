/*
 * Drives the player's bus with Unity wheel physics and turns its contacts into game events. Start
 * picks the spawn point, the bus tuning and the visible steering controls, and requests the first
 * parking spot. Each FixedUpdate reads the static input flags on Steer and RightLeftControl and
 * writes torque and steer angles to the four WheelColliders. Trigger callbacks on a "BusStand"
 * measure alignment, distance and movement to decide when parking is done. ParkingComplete,
 * collisions and a tipped-over check write progress, coins and scores into the shared UserPrefs
 * and PlayPref state and load the matching SubMenus prefab.
 */
using System;
using UnityEngine;

/// <summary>
/// Expects a Rigidbody on the same object, along with four WheelColliders and four wheel mesh
/// transforms assigned in the inspector.
/// </summary>
[Serializable] public class CarControl : MonoBehaviour {
	/// <summary>
	/// The two rear colliders get all motor and brake torque. The two front colliders only steer.
	/// </summary>
	public WheelCollider rearWheel1;
	public WheelCollider rearWheel2;
	public WheelCollider frontWheel1;
	public WheelCollider frontWheel2;
	/// <summary>
	/// Visual wheel meshes. FixedUpdate copies the front steer angle onto them and spins all four
	/// to match their collider's rpm.
	/// </summary>
	public  Transform wheelFL;
	public  Transform wheelFR;
	public  Transform wheelRL;
	public  Transform wheelRR;

	/// <summary>
	/// Current steering limit in degrees. FixedUpdate recomputes it every step from the input mode
	/// and clamps the front steer angle to plus or minus this value.
	/// </summary>
	private int steer_max = 30;
	/// <summary>
	/// Full steering lock in degrees. It scales the wheel and tilt inputs and is the fixed limit
	/// for the button mode.
	/// </summary>
	private int STEER_Constant = 30;
	
	/// <summary>
	/// Inspector defaults only: Start always overwrites motor_max, brake_max and steerSpeed from
	/// the per-bus table.
	/// </summary>
	public int motor_max = 25; //Acceleration
    public int brake_max = 80; //Braking

    /// <summary>
    /// Degrees per second that the front wheels turn toward full lock, or back toward straight when
    /// there is no steering input.
    /// </summary>
    public int steerSpeed = 40;

	public bool SettingsScreen;
	public bool CrashedScreen;
	public bool ParkingStatFlag;

	/// <summary>
	/// Steering direction for this step: -1 left, 0 none, 1 right.
	/// </summary>
	private int steer;
	/// <summary>
	/// Set from the pedal buttons each step. At most one of the two is 1.
	/// </summary>
	public int forward,back;
	private bool brakeRelease;
	
	//Properties
	private int motor;
	private int brake;
	private bool reverse;
	/// <summary>
	/// Squared speed truncated to an int, so it reads 0 for any speed under 1 unit per second.
	/// </summary>
	private int speed;

	public  float preX;
	public  float postX;
	public bool moveCamera;
	
	public float explosionStrength = 500f;
	public bool isTrigger;
	
	public Transform parkingLot;
	public Vector3 preCarPostion;

	bool isBtnWorking = true;
	/// <summary>
	/// Static, so all CarControl instances share the object found by the most recent Start.
	/// </summary>
	[System.NonSerializedAttribute]
	public static GameObject soundManagerScript;

	public LevelSpawing levelSpawing;
	public SmoothFollow myScript;
	
	/// <summary>
	/// Only ever set to true in this component, so each CarControl instance counts one free-driving
	/// park at most.
	/// </summary>
	bool isParkingCompeleteFreeDriving;
	
	/// <summary>
	/// True while a park-status indicator exists. Cleared whenever that indicator is destroyed or
	/// UserPrefs.isParkingIndicator asks for a reset.
	/// </summary>
	bool isParkingLotIndicator;
	

	bool ParkingCompleteFlag = true;
	
	
	//******** Free Driving ***********
	 public int preFineThisLevel;
	//************************
	// Use this for initialization
	public void  Start ()
	{
		 // Found by name, so the scene must contain an object called "SoundManager" before any
		 // crash or parking sound can play.
		 soundManagerScript = GameObject.Find("SoundManager");


		levelSpawing = Camera.main.gameObject.GetComponent("LevelSpawing") as LevelSpawing;
		myScript = Camera.main.gameObject.GetComponent("SmoothFollow") as SmoothFollow;


		// Must be set before the first FixedUpdate, because physics input is applied only in
		// GameStarted or FreeDrivingStart.
		PlayPref.gameState = PlayPref.GameStatus.GameStarted;

		// Free driving and level play use different spawn routines for the parking target on the
		// shared LevelSpawing component.
		if(UserPrefs.isFreeDrivingMode)
			{
		
			levelSpawing.onTriggerParkingPositionFreeMode();


			}
		else
			{
				levelSpawing.onTriggerParkingPosition();

			}
		

		//          Free Driving 
		preFineThisLevel = 0;
		isParkingLotIndicator = false;
		// Resets time scale in case a pause or menu left it at another value.
		Time.timeScale = 1;
		// Places the bus before any physics step runs. See carPosition for how episode and level
		// choose the spot.
		carPosition();
		reverse = false;
		steer = 0;
		forward = 0;
		back = 0;
		motor = 0;
		brake = 0;
		isTrigger = false;

		
        // Moves the center of mass to the rigidbody's local origin instead of the value Unity
        // derives from the colliders.
        rigidbody.centerOfMass = new Vector3(0, 0, 0);
			
		
	
		// Per-bus tuning. For example, bus 6 gets motor 26, brake 80 and steer speed 40. Any index
		// outside 0 to 6 falls to the same values as bus 0.
		switch (UserPrefs.currentBus)
		{
		case 0:	
			motor_max = 20; //Acceleration
			brake_max = 50; //Braking
			steerSpeed = 30; //Steering Speed
			
			
			break;
			
			
		case 1:	
			motor_max = 21; //Acceleration
			brake_max = 54; //Braking
			steerSpeed = 32; //Steering Speed
			
			
			break;
			
			
		case 2:	
			motor_max = 22; //Acceleration
			brake_max = 61; //Braking
			steerSpeed = 37; //Steering Speed
			
			
			break;
			
			
		case 3:	
			motor_max = 23; //Acceleration
			brake_max = 58; //Braking
			steerSpeed = 33; //Steering Speed
			
			
			break;
			
		case 4:	
			motor_max = 24; //Acceleration
			brake_max = 68; //Braking
			steerSpeed = 38; //Steering Speed
			
			
			break;
			
			
		case 5:	
			motor_max = 25; //Acceleration
			brake_max = 73; //Braking
			steerSpeed = 34; //Steering Speed
			
			
			break;
			
		case 6:	
			motor_max = 26; //Acceleration
			brake_max = 80; //Braking
			steerSpeed = 40; //Steering Speed
			
			
			break;
			
			
			
		default:
			motor_max = 20; //Acceleration
			brake_max = 50; //Braking
			steerSpeed = 30; //Steering Speed
			
			break;
		}
		
		// Runs last so the on-screen steering matches the stored input mode and camera view.
		changeControl();

	}
	
	// Called once per physics step
	public void FixedUpdate ()
		{
				// Another script requests an indicator reset through this flag. It is consumed
				// here so the reset happens once.
				if(UserPrefs.isParkingIndicator)
				{
					
					isParkingLotIndicator = false;
					UserPrefs.isParkingIndicator = false;
		
				}
		
	
	//========== Free Driving =================
	if(PlayPref.gameState == PlayPref.GameStatus.FreeDrivingStart || PlayPref.gameState == PlayPref.GameStatus.GameStarted)
	{
	
		// Only logs the request and clears the flag. Input and torque handling follow only while
		// the game state is GameStarted or FreeDrivingStart.
		if(UserPrefs.isCarPhysicsNeedToRemoved)
		{
		
			Debug.Log("Last Car Physics removed method Called");	
			UserPrefs.isCarPhysicsNeedToRemoved = false;
		}
	
 
		// If both pedals report pressed, back wins because its check comes second and overwrites
		// forward.
		if(Steer.forward)
		{	 
		isBtnWorking = true;
	     forward = 1;
	     back =0;
		
			
		}
		
		if(Steer.back)
		{
		isBtnWorking = true;
	     forward = 0;
	     back =1;
		}
		
		// With neither pedal held, both values drop to 0, so the bus coasts.
		if(!Steer.back && !Steer.forward)
		{
		  
	        forward = 0;
	        back =0;
	        
	       
		}
		
		
		// Mode 0 scales the limit by how far the wheel is turned. For example, Steer.timer at half
		// of maxMovementTimer gives 30 * 0.5 = 15 degrees, truncated to an int. Mode 1 uses the
		// tilt clamped to plus or minus 0.7. Any other mode uses the full 30.
		if(UserPrefs.accelerometerFactor == 0)
		steer_max = (int)(Steer.timer * STEER_Constant / Steer.maxMovementTimer);
		
		
		else if(UserPrefs.accelerometerFactor == 1)
		steer_max = (int)((Steer.maxMovementTimer / 1.2f) * Mathf.Clamp(Input.acceleration.x, -0.7f, 0.7f)*STEER_Constant);
		
		else
        steer_max = STEER_Constant;
        
        
        // A left turn gives a negative timer or tilt, so the sign is dropped here and the limit
        // stays a positive magnitude.
        if(steer_max < 0)
		steer_max = steer_max * -1;
		
		
		// Squared magnitude avoids a square root. Only the zero test below uses it.
		speed = (int)rigidbody.velocity.sqrMagnitude;
		
		
		// In tilt mode, readings within plus or minus 0.001 count as level and give no steering.
		// Any larger tilt steers fully in its sign's direction, and the magnitude only affects
		// steer_max.
		if(UserPrefs.accelerometerFactor == 1)
		{
		if(Input.acceleration.x < -0.001f ||(!(Input.acceleration.x <= 0.001f)))
		{
  
			if(Input.acceleration.x < 0)
			{
			steer = -1;
			}
			else if(Input.acceleration.x > 0)
			{
			steer = 1;
			}
		}
		else
		{
			steer = 0;
		}
		}
		
		
		else if(UserPrefs.accelerometerFactor == 2)
		{
			// Button mode: only the sign of RightLeftControl.move matters.
			if(RightLeftControl.move != 0)
			{
			
			if(RightLeftControl.move < 0)
			{
				steer = -1;
			}
			
			else if(RightLeftControl.move > 0)
			{
				steer = 1;
			}
			
			}
			
    
			
			else
			{
			steer = 0;
			}
		}

		
		else
		{
		// Wheel mode: the sign of Steer.timer gives the direction, and its size went into
		// steer_max above.
		if(Steer.timer != 0)
		{
		
		if(Steer.timer < 0)
		{
		steer = -1;
		}
		else if(Steer.timer > 0)
		{
		steer = 1;
		}
		}
		
		else 
		{
		steer = 0;

		}
		}
		
		
		// Set when the bus is effectively stopped with no pedal held. Any nonzero brake below
		// clears it again.
		if(speed == 0 && forward == 0 && back == 0 )
		{
			brakeRelease = true;
		}
			
		// The brake button overrides both pedals for braking and applies full brake torque.
		if(Steer.brake)
		{
			brake = 1;	
		}
		else 
		{
			
			// In reverse, the back pedal drives backward (negative torque) and the forward pedal
			// becomes the brake. Out of reverse it is the other way round.
			if(Steer.reverse)
			{
				motor = -1 * back;
			    brake = forward;	
			}
			else
			{
				motor = forward;
				brake = back;	
			}
			if(brake > 0)
			{
				brakeRelease = false;	
			}
		}
	
		
		
		// Torque is the per-bus maximum times -1, 0 or 1. For example, bus 0 with forward held
		// gives 20 on each rear wheel, and braking gives 50.
		rearWheel1.motorTorque = motor_max * motor;
		rearWheel2.motorTorque = motor_max * motor;
	
		rearWheel1.brakeTorque = brake_max * brake;
		rearWheel2.brakeTorque = brake_max * brake;
		
			// With no input, the wheels return to center at steerSpeed degrees per second. With a
			// step of 0.02 s and steerSpeed 30, that is 0.6 degrees per step. Once the angle is
			// within one step of zero it snaps to zero instead of overshooting.
			if(steer == 0 && frontWheel1.steerAngle != 0)
			{
				if(Mathf.Abs(frontWheel1.steerAngle) > steerSpeed * Time.deltaTime)
				{
					if(frontWheel1.steerAngle > 0)
					frontWheel1.steerAngle -= steerSpeed * Time.deltaTime;
					else
					frontWheel1.steerAngle += steerSpeed * Time.deltaTime;
				}
				else
				{
					frontWheel1.steerAngle = 0;	
				}	
			}
			else
			{
				// Turning adds steerSpeed * deltaTime per step in the input's direction, then
				// clamps to plus or minus steer_max. A shrinking steer_max can therefore pull the
				// wheels back at once.
				frontWheel1.steerAngle += steer * steerSpeed * Time.deltaTime;
				
				if(frontWheel1.steerAngle > steer_max)
				frontWheel1.steerAngle = steer_max;	
				
				if(frontWheel1.steerAngle < -1 * steer_max)
				frontWheel1.steerAngle = -1 * steer_max;
	
			}
			 // Both front wheels always share one angle.
			 frontWheel2.steerAngle = frontWheel1.steerAngle;
	
	
		// Only the y Euler angle is replaced, so the mesh's other rotations are kept.
		Vector3 anglesFL = wheelFL.localEulerAngles;
		anglesFL.y = frontWheel1.steerAngle;
		wheelFL.localEulerAngles = anglesFL; 
		Vector3 anglesFR = wheelFR.localEulerAngles;
		anglesFR.y = frontWheel2.steerAngle;
		wheelFR.localEulerAngles = anglesFR; 
		
		
	    // rpm * 6 converts revolutions per minute to degrees per second (360 / 60). For example,
	    // 100 rpm over 0.02 s turns the mesh 12 degrees.
	    wheelFR.Rotate(0, 0, -(frontWheel1.rpm *6 * Time.deltaTime));
		wheelFL.Rotate(0, 0, -(frontWheel2.rpm *6 * Time.deltaTime));

	    wheelRR.Rotate(0, 0, -(rearWheel1.rpm *6 * Time.deltaTime));
	    wheelRL.Rotate(0, 0, -(rearWheel2.rpm *6 * Time.deltaTime));
	}
		
		
		
		// Runs in every game state, outside the input block above.
		float pitchAngle = gameObject.transform.eulerAngles.x;
	     // eulerAngles.x lies in 0 to 360. A pitch within 10 degrees of 90 or 270 means the bus is
	     // standing on its nose or tail, which is treated as a crash.
	     if(((pitchAngle > 80 ) && (pitchAngle < 100)) || ((pitchAngle > 260 ) && (pitchAngle < 280 )))
	     {
	     		
		 // The AllPauseGame check makes this run once: the state set below stops it on later
		 // steps.
		 if(PlayPref.gameState != PlayPref.GameStatus.AllPauseGame)
		 {
		  StartCoroutine(((SoundManager)soundManagerScript.GetComponent(typeof(SoundManager))).busCrashedSound());

		 // As in a collision, a free-driving session ends here, so the parked count is saved first.
		 if(UserPrefs.isFreeDrivingMode)
		 	setFreeModeHighScore();
		 Instantiate(Resources.Load("SubMenus/Crashed"));
		 PlayPref.gameState = PlayPref.GameStatus.AllPauseGame;
	     myScript = Camera.main.gameObject.GetComponent("SmoothFollow") as SmoothFollow;
	
	// Freezing the bus's rigidbody stops physics from moving the crashed bus further.
	GameObject.FindGameObjectWithTag("Bus").rigidbody.isKinematic = true;

		 }
	     	
	     }
	
	}
	
	/// <summary>
	/// Runs on every physics step while the bus overlaps a trigger. Only "BusStand" triggers are
	/// handled.
	/// </summary>
	public void OnTriggerStay(Collider collisionInfo)
	{
	
		
		if(collisionInfo.transform.tag == "BusStand" )
		{
		  // Yaw values are already 0 to 360, so their difference falls in 0 to 360. Both bands
		  // below accept the bus sitting at right angles to the stand, from either side.
		  float poleAngle = Mathf.Abs(collisionInfo.transform.eulerAngles.y);
		  float carAngle = Mathf.Abs(gameObject.transform.eulerAngles.y);
		  float angle = Mathf.Abs(poleAngle - carAngle);

		  if((angle > 80) && (angle < 100) || ((angle > 260 ) && (angle < 280 )))
		  {
		  
		    // The ParkStatus prefab is created once per entry into a valid alignment and removed
		    // by tag when alignment or the trigger is lost.
		    if( ParkingStatFlag == false )
			  {
			    ParkingStatFlag = true;
			    Instantiate(Resources.Load("SubMenus/ParkStatus"));
			  }
			   	
		      // The stand-to-bus distance is normalised by 3.8 units. For example, 0.95 units
		      // gives 0.25, so the loading value is 0.75. It goes negative beyond 3.8 units.
		      float distance = Vector3.Distance(collisionInfo.transform.position,gameObject.transform.position);
		      float normalisedDistance = distance / 3.8f;
			  UserPrefs.parkingLotLoadingValue = 1 - normalisedDistance;
		      
		      // Parking needs a normalised distance under 0.26, about 0.99 units, and movement
		      // under 0.005 units since the previous stay callback.
		      if(normalisedDistance < 0.26f)
			  {
		        // Distance moved since the last callback. The first callback compares against
		        // whatever preCarPostion already held.
		        float realSpeed = Vector3.Distance(preCarPostion,gameObject.transform.position);
		        if(realSpeed < 0.005f)
		        {
		         isParkingLotIndicator = true;
                 ParkingComplete();
		        }
		      }
		      // Stored after the check, so the next callback measures one step of movement.
		      preCarPostion = gameObject.transform.position;
			  	
		  }
		  else
		  {
		  	 // Alignment was lost while the status display was up, so it is removed and its assets
		  	 // are unloaded.
		  	 if(ParkingStatFlag == true)
			  {
				Destroy(GameObject.FindGameObjectWithTag("ParkStatus"));
				Resources.UnloadUnusedAssets();
				ParkingStatFlag =false;
			  }
		  	

		  }
			

		
		}
		
		
		
	}
	
	
	/// <summary>
	/// Leaving the stand removes the status display with the same cleanup as losing alignment.
	/// </summary>
	public void OnTriggerExit(Collider collisionInfo)
	{
	
		if(collisionInfo.transform.tag == "BusStand")
		{
				  if(ParkingStatFlag == true)
				  {
					  Destroy(GameObject.FindGameObjectWithTag("ParkStatus"));
					  Resources.UnloadUnusedAssets();
					  ParkingStatFlag =false;
				  }
				
		}
	}
	
	/// <summary>
	/// Any collision except the three floor tags ends the run as a crash.
	/// </summary>
	public void OnCollisionEnter (Collision collisionInfo)
	{
		if(collisionInfo.transform.tag == "Floor1" || collisionInfo.transform.tag == "Floor2" || collisionInfo.transform.tag == "Floor3")
		{
		return;	
		}
		// Skipped once the game is in AllPauseGame, so a second collision after a crash or level
		// end does nothing.
		if(PlayPref.gameState != PlayPref.GameStatus.AllPauseGame)
		{

		 // In free driving, a crash ends the session, so the indicator is removed and the parked
		 // count is saved as a possible high score.
		 if(UserPrefs.isFreeDrivingMode )
		 {

		 	 if(isParkingLotIndicator)
                {
                  Destroy(GameObject.FindGameObjectWithTag("ParkStatus"));
                  isParkingLotIndicator = false;
                }
		 	   			  
		 	     setFreeModeHighScore();
		 }
		 
		  StartCoroutine(((SoundManager)soundManagerScript.GetComponent(typeof(SoundManager))).busCrashedSound());
                // Freezes the rigidbody of the object tagged "Bus", which need not be this one.
                GameObject.FindGameObjectWithTag("Bus").rigidbody.isKinematic = true;
		        Instantiate(Resources.Load("SubMenus/Crashed"));

						

		PlayPref.gameState = PlayPref.GameStatus.AllPauseGame;
		}
	}
			

	
	/// <summary>
	/// Called from OnTriggerStay on every step the parked conditions hold, so both branches guard
	/// against repeating their rewards.
	/// </summary>
	public void ParkingComplete()
	{
         if( isParkingLotIndicator )
            {
              Destroy(GameObject.FindGameObjectWithTag("ParkStatus"));
              isParkingLotIndicator =false;
            }
		     
		  // Resets the parking progress value that OnTriggerStay writes.
		  UserPrefs.parkingLotLoadingValue = 0;
			// Free driving: spawn the next target, hand the tags over from this bus, and move the
			// camera. Level play instead finishes the level once.
			if(UserPrefs.isFreeDrivingMode ) 
			{	
				
				
				LevelSpawing levelSpawingScript = Camera.main.gameObject.GetComponent("LevelSpawing") as LevelSpawing;
				levelSpawingScript.onTriggerParkingPositionFreeMode();
				
				// Renames this bus's tagged parts so later tag lookups find the next bus's parts
				// instead of this one's.
				changeTagOfPreEmptyCar();
				
				SmoothFollow myCameraScript = Camera.main.gameObject.GetComponent("SmoothFollow") as SmoothFollow;
				myCameraScript.onTriggerCarPositionFreeDriving();
	
				
				// Counting, coins, sound and time bonus run once per instance. Later calls while
				// still parked only log.
				if(!isParkingCompeleteFreeDriving)
				{	
					Debug.Log("<<<<<CarParked>>>>>");
					UserPrefs.noOfParkedCars++;
				 	isParkingCompeleteFreeDriving = true;
				 	// Added after the increment, so the first park pays 2 coins and the fifth pays
				 	// 6.
				 	UserPrefs.totalCoins += UserPrefs.noOfParkedCars + 1;
					

				 ((SoundManager)soundManagerScript.GetComponent(typeof(SoundManager))).parkingCompleteSound();
				 	
				 //******************* Free Driving *********
				 	if(UserPrefs.timeToAddAfterThisPark > 10)
					{
				 		// Time added per park shrinks by timeToRemove only while it is above 10.
				 		// It can end below 10 if the step overshoots.
				 		UserPrefs.timeToAddAfterThisPark = UserPrefs.timeToAddAfterThisPark - UserPrefs.timeToRemove;
					}
				 UserPrefs.isTimeNeedToAdd = true;
					
			  	//********************************************
			  		
			  	AchievementsCompleted();

					UserPrefs.Save();

			  	}
			  	else
			  	{
			  		Debug.Log("<<<<<CarParkedTest>>>>>");
			  	}
			  	
			  		Debug.Log("UserPrefs.noOfParkedCars" + UserPrefs.noOfParkedCars);
			 }
	   else
	   {
		// The GameStarted check plus the switch to LevelComplete ensures level rewards are granted
		// only once.
		if(PlayPref.gameState == PlayPref.GameStatus.GameStarted){
		PlayPref.gameState = PlayPref.GameStatus.LevelComplete;
		   ParkingCompleteFlag = false;
			
            int coins = 0;
			
			// Star thresholds use integer division. For example, a level time of 120 gives 60 and
			// 30: currentLevelTime 70 earns 3 stars and 20 coins, 40 earns 2 and 10, and 20 earns
			// 1 and 5.
			int threeStarTime = UserPrefs.levelsTimeArray[UserPrefs.currentLevel] / 2;	
			if(threeStarTime < UserPrefs.currentLevelTime)
			{
			 UserPrefs.currentLevelStars = 3;
				coins = 20;
			}
			else
			{
				int twoStarTime = threeStarTime / 2;
				if(twoStarTime < UserPrefs.currentLevelTime)
				{
					coins = 10;
					UserPrefs.currentLevelStars = 2;
				}
				else
				{
					coins = 5;
					UserPrefs.currentLevelStars = 1;
				}
			}
			
			UserPrefs.totalCoins += coins;

			// Unlocks the next level only when this level is the highest unlocked one. Replaying
			// earlier levels unlocks nothing.
			if((UserPrefs.currentLevel + 1) == UserPrefs.unlockedLevels)
			UserPrefs.unlockedLevels = UserPrefs.unlockedLevels + 1;


			// Keeps the best star count per level. A worse replay leaves it unchanged.
			if(UserPrefs.currentLevelStars > UserPrefs.starsArray[UserPrefs.currentLevel])
			{
				UserPrefs.starsArray[UserPrefs.currentLevel] =  UserPrefs.currentLevelStars;
			}

			UserPrefs.Save();
			
			StartCoroutine(((SoundManager)soundManagerScript.GetComponent(typeof(SoundManager))).levelCompleteSound());
			
			// A rating prompt takes priority over an ad. It appears when playCounter mod 4 is 3
			// and the player has not rated yet.
			if((UserPrefs.playCounter % 4 == 3) && !(UserPrefs.isRated))
			{
				UserPrefs.isRated = true;
				PlayPref.preGameState = PlayPref.GameStatus.LevelComplete;
				UserPrefs.playCounter = 0;
				Instantiate(Resources.Load("SubMenus/RateUs"));
			}
			
		   else if((UserPrefs.interstitialAdCount % 3) == 2 && // add counter
					!UserPrefs.unlockAllCheck && //if the all the levels are unlocked no ad will show
					!UserPrefs.isIgnoreAds)//if the user has purchased the ad free item no ad will show.
			{
				// The ad counter resets only when an ad is shown.
				UserPrefs.interstitialAdCount =0;
				Debug.Log("++++ <<< Show Interstital Ad>>>> +++++"); 
		      	MoPubAndroid.showInterstitalAd();               
		      	Instantiate(Resources.Load("SubMenus/LevelComplete"));
			}
			else
			{
				Instantiate(Resources.Load("SubMenus/LevelComplete"));
			}
		  // The bus is frozen after the menus are created so it stays on the spot.
		  GameObject.FindGameObjectWithTag("Bus").rigidbody.isKinematic = true;
		   AchievementsCompleted();
	     }
		}
	
	}
	
	
	/// <summary>
	/// Achievements are checked by exact equality, so each one fires only on the park or level
	/// completion that hits its threshold. The else-if chains report at most one per call.
	/// </summary>
	public void AchievementsCompleted()
	{
		        	 //if the game is *FREE DRIVING* the GreatPark achievements are covered here
				if(UserPrefs.isFreeDrivingMode)
				 {      //Great Park Achievements at 5, 10, 20 and 40 :)
					 
					// Free-driving thresholds are 5, 10, 20 and 40 parks. Episodes other than 1
					// and 2 report nothing.
					if(UserPrefs.currentEpisode == 1)
					{
						
						 //5 Buses Park At A Museum :)
						   if(UserPrefs.noOfParkedCars == 5 && !UserPrefs.ispark5BusesinMuseum)
						   {
						   	
						    ((AchievementHandlerManager)GameObject.FindGameObjectWithTag("AchievementHandlerManager").GetComponent(typeof(AchievementHandlerManager))).ReportNewAchievement(UserPrefs.park5BusesinMuseum,100);
						   
						   }
						   
						   //10 Buses Park At A Museum :)
							else if (UserPrefs.noOfParkedCars == 10 && !UserPrefs.ispark10BusesinMuseum)
							{
								((AchievementHandlerManager)GameObject.FindGameObjectWithTag("AchievementHandlerManager").GetComponent(typeof(AchievementHandlerManager))).ReportNewAchievement(UserPrefs.park10BusesinMuseum,100);
							}
							
						   //20 Buses Park At A Museum :)
							else if (UserPrefs.noOfParkedCars == 20 && !UserPrefs.ispark20BusesinMuseum)
							{
								((AchievementHandlerManager)GameObject.FindGameObjectWithTag("AchievementHandlerManager").GetComponent(typeof(AchievementHandlerManager))).ReportNewAchievement(UserPrefs.park20BusesinMuseum,100);
							}
							
						   //40 Buses Park At A Museum :)
							else if (UserPrefs.noOfParkedCars == 40 && !UserPrefs.ispark40BusesinMuseum)
							{
								((AchievementHandlerManager)GameObject.FindGameObjectWithTag("AchievementHandlerManager").GetComponent(typeof(AchievementHandlerManager))).ReportNewAchievement(UserPrefs.park40BusesinMuseum,100);
							}
					  	
					}
					else if(UserPrefs.currentEpisode == 2)
					{
						     //5 Buses Park At A School :)
						   if(UserPrefs.noOfParkedCars == 5 && !UserPrefs.ispark5BusesinSchool){
						   	
						    ((AchievementHandlerManager)GameObject.FindGameObjectWithTag("AchievementHandlerManager").GetComponent(typeof(AchievementHandlerManager))).ReportNewAchievement(UserPrefs.park5BusesinSchool,100);
						
						   }
						   
						   //10 Buses Park At A School :)
							else if (UserPrefs.noOfParkedCars == 10 && !UserPrefs.ispark10BusesinSchool){
						   	
						    ((AchievementHandlerManager)GameObject.FindGameObjectWithTag("AchievementHandlerManager").GetComponent(typeof(AchievementHandlerManager))).ReportNewAchievement(UserPrefs.park10BusesinSchool,100);

						   }
							
						   //20 Buses Park At A School :)
							else if (UserPrefs.noOfParkedCars == 20 && !UserPrefs.ispark20BusesinSchool){
						   	
						    ((AchievementHandlerManager)GameObject.FindGameObjectWithTag("AchievementHandlerManager").GetComponent(typeof(AchievementHandlerManager))).ReportNewAchievement(UserPrefs.park20BusesinSchool,100);

						   }
							
						   //40 Buses Park At A School :)
							else if (UserPrefs.noOfParkedCars == 40 && UserPrefs.ispark40BusesinSchool == false){
						   	
						    ((AchievementHandlerManager)GameObject.FindGameObjectWithTag("AchievementHandlerManager").GetComponent(typeof(AchievementHandlerManager))).ReportNewAchievement(UserPrefs.park40BusesinSchool,100);
					
						   }

					}
					
					
					
				}
				
				//if the game is normal game ( not free driving ) this achievements are handled here
				else
				{
						// Counts levels with at least one star, not the total number of stars.
						int numStars = 0;
						
						for (int i = 0; i < UserPrefs.starsArray.Length; i++) 
						{
							
							if(UserPrefs.starsArray[i] > 0 )
							
							numStars++;
							
						}
						
						// Level-play thresholds are 3, 10, 25 and 50 completed levels.
						if(numStars == 3 && !UserPrefs.isHonker)
						{
							((AchievementHandlerManager)GameObject.FindGameObjectWithTag("AchievementHandlerManager").GetComponent(typeof(AchievementHandlerManager))).ReportNewAchievement(UserPrefs.honker,100);
						}
			
						else if(numStars == 10 && !UserPrefs.islasher)
						{
							((AchievementHandlerManager)GameObject.FindGameObjectWithTag("AchievementHandlerManager").GetComponent(typeof(AchievementHandlerManager))).ReportNewAchievement(UserPrefs.lasher,100);
						}
			
			
						else if(numStars == 25 && !UserPrefs.ischauffeur)
						{
							((AchievementHandlerManager)GameObject.FindGameObjectWithTag("AchievementHandlerManager").GetComponent(typeof(AchievementHandlerManager))).ReportNewAchievement(UserPrefs.chauffeur,100);
	
						}
			
						else if(numStars == 50 && !UserPrefs.ismotorist)
						{
							((AchievementHandlerManager)GameObject.FindGameObjectWithTag("AchievementHandlerManager").GetComponent(typeof(AchievementHandlerManager))).ReportNewAchievement(UserPrefs.motorist,100);

						}
					
				}
				

	}
					//======================= Free Driving =================
	public void changeControl()
	{
		// Factor 0 is the wheel, 1 is tilt with no on-screen steering, and 2 is left/right
		// buttons. The eye view (HUD.EYE) uses the front-view set of controls.
		if(UserPrefs.accelerometerFactor == 0)
		{
			// Each branch toggles the renderers of three tagged objects. A missing tag returns
			// null and throws when its renderer is accessed.
			if(UserPrefs.currentCameraControl != HUD.EYE)
			{
				GameObject.FindWithTag("Steering").renderer.enabled = true;
			    GameObject.FindGameObjectWithTag("LeftTurnSteering").renderer.enabled = false;
		        GameObject.FindGameObjectWithTag("RightTurnSteering").renderer.enabled = false;
			}
			else
			{
				GameObject.FindWithTag("FrontSteering").renderer.enabled = true;
			    GameObject.FindGameObjectWithTag("FrontLeftTurnSteering").renderer.enabled = false;
		        GameObject.FindGameObjectWithTag("FrontRightTurnSteering").renderer.enabled = false;
			}
		
		
		
		}
		else if(UserPrefs.accelerometerFactor == 1)
		{
		   if(UserPrefs.currentCameraControl != HUD.EYE)
			{
				 GameObject.FindWithTag("Steering").renderer.enabled = false;
			     GameObject.FindGameObjectWithTag("LeftTurnSteering").renderer.enabled = false;
		         GameObject.FindGameObjectWithTag("RightTurnSteering").renderer.enabled = false;
			}
			else
			{
				 GameObject.FindWithTag("FrontSteering").renderer.enabled = false;
			     GameObject.FindGameObjectWithTag("FrontLeftTurnSteering").renderer.enabled = false;
		         GameObject.FindGameObjectWithTag("FrontRightTurnSteering").renderer.enabled = false;
			}
		}
	    else if(UserPrefs.accelerometerFactor == 2)
		{
			if(UserPrefs.currentCameraControl != HUD.EYE)
			{	
				 GameObject.FindWithTag("Steering").renderer.enabled = false;
			     GameObject.FindGameObjectWithTag("LeftTurnSteering").renderer.enabled = true;
		         GameObject.FindGameObjectWithTag("RightTurnSteering").renderer.enabled = true;
			}
			else
			{
				 GameObject.FindWithTag("FrontSteering").renderer.enabled = false;
			     GameObject.FindGameObjectWithTag("FrontLeftTurnSteering").renderer.enabled = true;
		         GameObject.FindGameObjectWithTag("FrontRightTurnSteering").renderer.enabled = true;
			}
		}
	}
	
	
	/// <summary>
	/// Only the objects holding each tag at call time are renamed, so this must run once per
	/// finished bus before the next one's parts take those tags.
	/// </summary>
	public void changeTagOfPreEmptyCar()
	{		
		GameObject.FindGameObjectWithTag("BusBody").tag = "ParkingCompleted";
		GameObject.FindGameObjectWithTag("FrontCamera").tag = "OldFrontCamera";
		GameObject.FindGameObjectWithTag("FrontCameraBackLeft").tag = "OldBackLeftCamera";
		GameObject.FindGameObjectWithTag("FrontCameraBackRight").tag ="OldBackRightCamera";
		GameObject.FindGameObjectWithTag("FrontAccelerator").tag = "OldAcceleration";
		GameObject.FindGameObjectWithTag("FrontBrake").tag = "OldBrake";
		GameObject.FindGameObjectWithTag("FrontGearBase").tag = "OldGear";
		GameObject.FindGameObjectWithTag("FrontSteering").tag = "OldSteering";
		GameObject.FindGameObjectWithTag("FrontLeftTurnSteering").tag = "OldLeftTurnSteering";
		GameObject.FindGameObjectWithTag("FrontRightTurnSteering").tag = "OldRightTurnSteering";		
	}
	
	public void setFreeModeHighScore()
	{
		// The stored best and the leaderboard are updated only when the parked count beats the
		// current episode's record.
		if(UserPrefs.currentEpisode == 1 && UserPrefs.noOfParkedCars > UserPrefs.episodeOneHighScore)
			{
			   	
			    UserPrefs.episodeOneHighScore = UserPrefs.noOfParkedCars;
				
				 ((AchievementHandlerManager)GameObject.FindGameObjectWithTag("AchievementHandlerManager").GetComponent(typeof(AchievementHandlerManager))).reportScore(UserPrefs.musuemLeaderBoard,UserPrefs.noOfParkedCars);
			    
			} 
			else if(UserPrefs.currentEpisode == 2 && UserPrefs.noOfParkedCars > UserPrefs.episodeTwoHighScore)
			{
				

				 UserPrefs.episodeTwoHighScore = UserPrefs.noOfParkedCars;
				 
				 ((AchievementHandlerManager)GameObject.FindGameObjectWithTag("AchievementHandlerManager").GetComponent(typeof(AchievementHandlerManager))).reportScore(UserPrefs.schoolLeaderBoard,UserPrefs.noOfParkedCars);
			
			}
		
			// Saves even when no record was broken.
			UserPrefs.Save();
	}
	
	/// <summary>
	/// Acts on whichever object is tagged "Bus". It makes that body kinematic and then destroys its
	/// CarControl component.
	/// </summary>
	public void lastCar()
	{
		Debug.Log("Last Car Physics removed method Called");	
		Debug.Log("ISKinemetics True");
		CarControl carScript = GameObject.FindGameObjectWithTag("Bus").GetComponent("CarControl") as CarControl;
		GameObject.FindGameObjectWithTag("Bus").rigidbody.isKinematic = true;
		
		Destroy(carScript);
	}
	
	// Est Direction of Bus position 
	public void carPosition()
	{	
		
		// Free driving has one fixed spawn per episode. Level play looks up the spawn by level.
		if(UserPrefs.isFreeDrivingMode)
		{
			if(UserPrefs.currentEpisode == 1)
			{
							gameObject.transform.position = new Vector3(0, 0.52f, 1.5f);
							// Rotate adds to the current rotation rather than setting it, so a
							// zero rotation keeps the spawned orientation.
							gameObject.transform.Rotate(0,0,0);	
			}
			else if(UserPrefs.currentEpisode == 2)
			{
						gameObject.transform.position = new Vector3(10, 0.52f, -15.5f);
						gameObject.transform.Rotate(0,180,0);	
			}
		}
		else if(UserPrefs.currentEpisode == 1)
		{
			Episode1BusPosition();
		
		}
		else if(UserPrefs.currentEpisode == 2)
		{
			Episode2BusPosition();
		}

	} 
	

//**************************** Episode 1 *************************

	public void Episode1BusPosition()
	{

			// Episode 1 covers levels 0 to 23. A level outside that range leaves the bus where it
			// was placed.
			if(UserPrefs.currentLevel == 0) 
			{
				//==========Level 1 ============
					gameObject.transform.position = new Vector3(0.8f, 0.52f, 1.05f);
					gameObject.transform.Rotate(0,180,0);
			}
			else if(UserPrefs.currentLevel == 1 )
	 		{
				//==========Level 2 ============
					gameObject.transform.position = new Vector3(10, 0.5f, 1.5f);
					gameObject.transform.Rotate(0,180,0);
			}
			else if(UserPrefs.currentLevel == 2 )
		        {
				//======= Level 3 =====
					gameObject.transform.position = new Vector3(0, 0.5f, 1.5f);
					gameObject.transform.Rotate(0,0,0);
			}
			
			else if(UserPrefs.currentLevel == 3 )
		        {
				//======= Level 4 =====
					gameObject.transform.position = new Vector3(0, 0.5f, 1.5f);
					gameObject.transform.Rotate(0,180,0);
			}
			
			
			else if(UserPrefs.currentLevel == 4 )
		        {
				//======= Level 5 =====
					gameObject.transform.position = new Vector3(6, 0.5f, -13.5f);
					gameObject.transform.Rotate(0,90,0);
			}
			
			
			else if(UserPrefs.currentLevel == 5 )
		        {
				//======= Level 6 =====
					gameObject.transform.position = new Vector3(6, 0.5f, -13.5f);
					gameObject.transform.Rotate(0,90,0);
			}
			
			
			else if(UserPrefs.currentLevel == 6 )
		        {
				//======= Level 7 =====
					gameObject.transform.position = new Vector3(23, 0.5f, 9);
					gameObject.transform.Rotate(0,90,0);
				
			}
			
			
			else if(UserPrefs.currentLevel == 7 ) 
					{
				//======= Level 8 =====
					gameObject.transform.position = new Vector3(-3, 0.5f, 1.5f);
					gameObject.transform.Rotate(0,0,0);
				
			}
			
			
			
			else if(UserPrefs.currentLevel == 8 ) 
					{
				//======= Level 9 =====
					gameObject.transform.position = new Vector3(-18, 0.5f, 1.5f);
					gameObject.transform.Rotate(0,0,0);
				
			}
			
			
			else if(UserPrefs.currentLevel == 9 ) 
					{
				//======= Level 10 =====
					gameObject.transform.position = new Vector3(-3, 0.5f, 1.5f);
					gameObject.transform.Rotate(0,0,0);
				
			}
			
			
			else if(UserPrefs.currentLevel == 10 ) 
					{
				//======= Level 11 =====
					gameObject.transform.position = new Vector3(-3, 0.5f, 1.5f);
					gameObject.transform.Rotate(0,0,0);
				
			}
			
		
			else if(UserPrefs.currentLevel == 11 ) 
					{
				//======= Level 12 =====
					gameObject.transform.position = new Vector3(5.842882f, 0.5f, -9.5f);
					gameObject.transform.Rotate(0,90,0);
				
			}
			
			
			else if(UserPrefs.currentLevel == 12 ) 
					{
				//======= Level 13 =====
					gameObject.transform.position = new Vector3(0, 0.5f, 1.5f);
					gameObject.transform.Rotate(0,0,0);
				
			}
			
			
			else if(UserPrefs.currentLevel == 13 ) 
					{
				//======= Level 14 =====
					gameObject.transform.position = new Vector3(-19, 0.5f, -11);
					gameObject.transform.Rotate(0,-60,0);
				
			}
			
			
			else if(UserPrefs.currentLevel == 14 ) 
					{
				//======= Level 15 =====
					gameObject.transform.position = new Vector3(0, 0.5f, 10.5f);
					gameObject.transform.Rotate(0,180,0);
				
			}
			
			else if(UserPrefs.currentLevel == 15 ) 
					{
				//======= Level 16 =====
					gameObject.transform.position = new Vector3(25, 0.5f, -3.5f);
					gameObject.transform.Rotate(0,180,0);
				
			}
			
			else if(UserPrefs.currentLevel == 16 ) 
					{
				//======= Level 17 =====
					gameObject.transform.position = new Vector3(-1.724996f, 0.5f, -10.1f);
					gameObject.transform.Rotate(0,0,0);
				
			}
			
			else if(UserPrefs.currentLevel == 17 ) 
					{
				//======= Level 18 =====
					gameObject.transform.position = new Vector3(-1.724996f, 0.5f, -10.1f);
					gameObject.transform.Rotate(0,0,0);
				
			}
			
			else if(UserPrefs.currentLevel == 18 ) 
					{
				//======= Level 19 =====
					gameObject.transform.position = new Vector3(-4, 0.5f, 15);
					gameObject.transform.Rotate(0,90,0);
				
			}
			
			else if(UserPrefs.currentLevel == 19 ) 
					{
				//======= Level 20 =====
					gameObject.transform.position = new Vector3(-15, 0.5f, 13);
					gameObject.transform.Rotate(0,0,0);
				
			}
			
			else if(UserPrefs.currentLevel == 20 ) 
					{
				//======= Level 21 =====
					gameObject.transform.position = new Vector3(24.49198f, 0.5f, 7.7f);
					gameObject.transform.Rotate(0,270,0);
				
			}
			
			else if(UserPrefs.currentLevel == 21 ) 
					{
				//======= Level 22 =====
					gameObject.transform.position = new Vector3(10, 0.5f, 11);
					gameObject.transform.Rotate(0,90,0);
				
			}
			
			else if(UserPrefs.currentLevel == 22 ) 
					{
				//======= Level 23 =====
					gameObject.transform.position = new Vector3(6, 0.5f, -13.5f);
					gameObject.transform.Rotate(0,90,0);
				
			}
			
			else if(UserPrefs.currentLevel == 23 ) 
					{
				//======= Level 24 =====
					gameObject.transform.position = new Vector3(21.36051f, 0.5f, 1.33f);
					gameObject.transform.Rotate(0,0,0);
				
			}
	}
	
	
//*************** Episode 2 *********************************************
	
	public void Episode2BusPosition()
		{
			// Episode 2 uses level indices 24 to 47, continuing after episode 1. Any other level
			// leaves the bus unmoved.
			if(UserPrefs.currentLevel == 24 ) 
				{
				gameObject.transform.position = new Vector3(17, 0.51f, -10);
				gameObject.transform.Rotate(0,180,0);
				
			}
		else if(UserPrefs.currentLevel == 25 ) 
				{
				gameObject.transform.position = new Vector3(5, 0.51f, -9);
				gameObject.transform.Rotate(0,270,0);
				
			}
			
		else if(UserPrefs.currentLevel == 26 ) 
				{
				gameObject.transform.position = new Vector3(7, 0.51f, 3);
				gameObject.transform.Rotate(0,0,0);
				
			}
			
			else if(UserPrefs.currentLevel == 27) 
				{
				gameObject.transform.position = new Vector3(9.5f, 0.51f, -0.3f);
				gameObject.transform.Rotate(0,180,0);
				
			}
			
			
			
			else if(UserPrefs.currentLevel == 28) 
				{
				gameObject.transform.position = new Vector3(7, 0.51f, -10);
				gameObject.transform.Rotate(0,0,0);
				
			}
			
			else if(UserPrefs.currentLevel == 29) 
				{
				gameObject.transform.position = new Vector3(0.5f, 0.51f, 5);
				gameObject.transform.Rotate(0,90,0);
				
			}
			
			else if(UserPrefs.currentLevel == 30) 
				{
				gameObject.transform.position = new Vector3(18, 0.5f, 5);
				gameObject.transform.Rotate(0,180,0);
				
			}
			
			
			
			else if(UserPrefs.currentLevel == 31) 
				{
				gameObject.transform.position = new Vector3(5.5f, 0.5f, -9);
				gameObject.transform.Rotate(0,270,0);
				
			}
			
			else if(UserPrefs.currentLevel == 32) 
				{
				gameObject.transform.position = new Vector3(5.5f, 0.5f, -9);
				gameObject.transform.Rotate(0,270,0);
				
			}
			
			
			else if(UserPrefs.currentLevel == 33) 
				{
				gameObject.transform.position = new Vector3(7, 0.5f, -10.5f);
				gameObject.transform.Rotate(0,0,0);
				
			}
			
			
			else if(UserPrefs.currentLevel == 34) 
				{
				gameObject.transform.position = new Vector3(12.4f, 0.5f, 9);
				gameObject.transform.Rotate(0,90,0);
				
			}
			
			else if(UserPrefs.currentLevel == 35) 
				{
				gameObject.transform.position = new Vector3(9, 0.5f, 6);
				gameObject.transform.Rotate(0,0,0);
				
			}
			
			else if(UserPrefs.currentLevel == 36) 
				{
				gameObject.transform.position = new Vector3(6, 0.5f, -13.5f);
				gameObject.transform.Rotate(0,0,0);
				
			}
			
			else if(UserPrefs.currentLevel == 37) 
				{
				gameObject.transform.position = new Vector3(6, 0.5f, -13.5f);
				gameObject.transform.Rotate(0,0,0);
				
			}
			
			else if(UserPrefs.currentLevel == 38) 
				{
				gameObject.transform.position = new Vector3(6, 0.5f, -13.5f);
				gameObject.transform.Rotate(0,0,0);
				
			}
			
			else if(UserPrefs.currentLevel == 39) 
				{
				gameObject.transform.position = new Vector3(5.5f, 0.5f, -14);
				gameObject.transform.Rotate(0,270,0);
				
			}
			
			else if(UserPrefs.currentLevel == 40) 
				{
				gameObject.transform.position = new Vector3(5.5f, 0.5f, -14);
				gameObject.transform.Rotate(0,270,0);
				
			}
			
			else if(UserPrefs.currentLevel == 41) 
				{
				gameObject.transform.position = new Vector3(5.5f, 0.5f, -14);
				gameObject.transform.Rotate(0,270,0);
				
			}
			
			else if(UserPrefs.currentLevel == 42) 
				{
				gameObject.transform.position = new Vector3(5.5f, 0.5f, -14);
				gameObject.transform.Rotate(0,270,0);
				
			}
			
			else if(UserPrefs.currentLevel == 43) 
				{
				gameObject.transform.position = new Vector3(5.5f, 0.5f, -14);
				gameObject.transform.Rotate(0,270,0);
				
			}
			
			else if(UserPrefs.currentLevel == 44) 
				{
				gameObject.transform.position = new Vector3(5.5f, 0.5f, -14);
				gameObject.transform.Rotate(0,270,0);
				
			}
			
			else if(UserPrefs.currentLevel == 45) 
				{
				gameObject.transform.position = new Vector3(5.5f, 0.5f, -14);
				gameObject.transform.Rotate(0,270,0);
				
			}
			
			else if(UserPrefs.currentLevel == 46) 
				{
				gameObject.transform.position = new Vector3(5.5f, 0.5f, -14);
				gameObject.transform.Rotate(0,270,0);
				
			}
			
			else if(UserPrefs.currentLevel == 47) 
				{
				gameObject.transform.position = new Vector3(5.5f, 0.5f, -14);
				gameObject.transform.Rotate(0,270,0);
				
			}
	}
	
}
