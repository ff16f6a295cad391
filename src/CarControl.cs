/*
 * Drives one car in a Unity physics scene, either from the player or as a bot. Start decides
 * whether this car is the player's by comparing carIndex with the saved "carIndex" preference,
 * lays out the on-screen controls for that player, and sets up tyre friction. Each frame, Update
 * handles pausing, reads input and checks damage. Each physics step, FixedUpdate sets the bot's
 * input, then runs ShiftGears (which also sums drive-wheel rpm), then CalculateStiffness (which
 * turns that sum into carSpeedKPH), and then applies steering, torque and brakes to the wheel
 * colliders. Because of this order, ShiftGears reads carSpeedKPH from the previous step, while the
 * methods after it see this step's value.
 */
using UnityEngine;

public class CarControl : MonoBehaviour {
  public GUITexture buttonUp;
 public GUITexture buttonDown; 
 public GUITexture buttonLeft;
 public GUITexture buttonRight;
 public GUITexture healthBar;
 public GUITexture healthBarColor = new GUITexture ();
 public GUITexture buttonPause;
 public GUITexture pausedMenu;
 public GUITexture pauseExitButton;
 public GUITexture pausePlayButton;
 public GUITexture pauseRestartButton;
	public int carIndex;
	public bool human;
	public GameObject playerPlace;
	public GameObject sparks;
	/// <summary>
	/// A wheel may sit in more than one array: drive wheels get motor torque, steer wheels get a
	/// steer angle, and all wheels get the brake rules in SetValuesToColliders.
	/// </summary>
	public WheelCollider[] wColDrive;
	public WheelCollider[] wColSteer;
	public WheelCollider[] wColAll;
	public float sqrVelx;
	public float sqrvelz;
	public float maxEngineTorque=500;
	public float minEngineTorque=250;
	/// <summary>
	/// Indexed by currentGear, which ShiftGears keeps within 0..Length-1; the same ratio turns
	/// wheel rpm into engineRPM and engineTorque into wheel torque.
	/// </summary>
	public float[] gearRatio;
	public int currentGear;
	public float maxEngineRPM=5000;
	public float minEngineRPM=2850;
	/// <summary>
	/// Low end of the torque curve: below it the engine sound pitch is fixed at 0.3 and the torque
	/// is minEngineTorque.
	/// </summary>
	public float xxEngineRPM=700;
	public float engineTorque;
	public float startRPM;
	public float engineRPM;
	/// <summary>
	/// Signed speed taken from drive-wheel rpm rather than from the rigidbody; it is negative while
	/// reversing.
	/// </summary>
	private float carSpeedKPH;
	public float maxSteer=40;
	public float minSteer=10;
	public float steer;
	/// <summary>
	/// Ranges from -1 to 1 and comes from the input axes, the touch zones or the bot logic; it is
	/// multiplied by steer to give the wheel steer angle.
	/// </summary>
	public float inputSteer;
	/// <summary>
	/// Ranges from -1 to 1: positive drives forward or brakes a reversing car, negative brakes a
	/// forward-moving car or reverses.
	/// </summary>
	public float inputTorque;
	public float maxBrake=5000;
	public float minBrake=50;
	public Vector2 Acc;
	public  Transform COM;
	public Transform PoV;
	/// <summary>
	/// Waypoints for NavigateTowardsWaypoint, or other cars for derbyBotsAI, which reads each
	/// target's CarControl component.
	/// </summary>
	public GameObject[] target;
	private int currentWaypoint=0;
	public Vector3 RelativeWaypointPosition;
	/// <summary>
	/// Static, so every CarControl instance adds to and reads the same count.
	/// </summary>
	public static int lap;
	/// <summary>
	/// Holds the sum of drive-wheel rpm, not an average; readers divide it by wheelDriveCount.
	/// </summary>
	private float averageWheelRPM = 0.0f;
    private int wheelDriveCount = 0;
    private WheelFrictionCurve wfcF;
    private WheelFrictionCurve wfcS;
    public float testSQRVel;
	public bool randomTargets=true;
	public float frictionForwardExtremumValue=300;
	public float frictionForwardMinValue=100;
	public float frictionSidewaysExtremumValue=300;
	public float frictionSidewaysMinValue=100;	
    private bool isBrakeRelease;
	private float startTimeRPM;
	public float deltaRPM=0.005f;
	private float deltaTimeForRPM=0.0005f;
	public float shiftDelay=0.01f;
	/// <summary>
	/// Seconds after a shift before a shift in the other direction is allowed again.
	/// </summary>
	private float deltaTimeShift=1.0f;
	private bool isNeutral;
	private bool isOverRPM;
	private bool canShiftUp=true;
	private bool canShiftDown=true;
	private float startTimeShiftUp;
	private float startTimeShiftDown;
	private float startTimeShiftDelay;
	public float startSpeedKPH;
	/// <summary>
	/// Below 200 the car smokes; below 0 it burns and stops responding.
	/// </summary>
	public float hitPoints=1000;
	public bool isAlife=true;
	public Vector3 contPointCoord;
	public GameObject fire;
    public GameObject smoke;
	public bool isPaused = false;
	public Vector3 point;
	public bool isStop;
	public bool isRear;
	public float stopCount=3;
	public float stopTime;
	public float rearCount=3;
	private float rearTime;
	// Use this for initialization
	void Start () {
AdmobAd.Instance().LoadInterstitialAd(true);
		// Defaults to 0 when nothing is saved, so the car with carIndex 0 becomes the player's.
		if (!PlayerPrefs.HasKey ("carIndex")) {
						PlayerPrefs.SetInt ("carIndex", 0);
				}
	if(PlayerPrefs.GetInt("carIndex")==carIndex)
	{
		human=true;
	}
	else
		human=false;
	if (human) {
						// Buttons are squares Screen.width/5 wide with a Screen.width/50 margin.
						// Integer division applies because Screen.width is an int.
						buttonUp.pixelInset = new Rect (Screen.width / 2 - Screen.width / 5 - Screen.width / 50, -Screen.height / 2 + Screen.width / 5 + Screen.width / 50, Screen.width / 5, Screen.width / 5);
						buttonDown.pixelInset = new Rect (Screen.width / 2 - Screen.width / 5 - Screen.width / 50, -Screen.height / 2 + Screen.width / 50, Screen.width / 5, Screen.width / 5);
						buttonLeft.pixelInset = new Rect (-Screen.width / 2 + Screen.width / 50, -Screen.height / 2 + Screen.width / 50, Screen.width / 5, Screen.width / 5);
						buttonRight.pixelInset = new Rect (-Screen.width / 2 + Screen.width / 50 + Screen.width / 5, -Screen.height / 2 + Screen.width / 50, Screen.width / 5, Screen.width / 5);
						buttonPause.pixelInset = new Rect (Screen.width / 2 -100, Screen.height / 2 -100, 100, 100);
						Vector3 point = healthBar.transform.position;
						point.z = -1f;
						healthBar.transform.position = point;
						healthBar.pixelInset = new Rect (Screen.width / 2 - 400, Screen.height / 2 - 60, 290, 50);
						healthBarColor.pixelInset = new Rect (Screen.width / 2 - 380, Screen.height / 2 - 50, 1, 30);
						// A zero-size rect at the centre keeps each pause item invisible until the
						// menu opens.
						pausedMenu.pixelInset = new Rect (Screen.width / 2, Screen.height / 2, 0, 0);
						pausePlayButton.pixelInset = new Rect (Screen.width / 2, Screen.height / 2, 0, 0);
						pauseRestartButton.pixelInset = new Rect (Screen.width / 2, Screen.height / 2, 0, 0);					
						pauseExitButton.pixelInset = new Rect (Screen.width / 2, Screen.height / 2, 0, 0);
				}
		rigidbody.centerOfMass = COM.localPosition;
		Screen.sleepTimeout=0;
		SetupWheelFrictionCurve();
		startRPM=minEngineRPM;
		startSpeedKPH=0;
	if(target.Length>0)
	{
	// Bots start at a random target so they don't all head for the same one.
	if(!human)
			currentWaypoint=Random.Range(0,target.Length);
	}
	}
	// Update is called once per frame
	void Update () {
		PauseMenu ();
		GetInput ();
		ifAlife ();
	}

	void  FixedUpdate (){
		// Overwrites inputSteer and inputTorque for bots before ShiftGears and the collider update
		// use them.
		if(!randomTargets)
		NavigateTowardsWaypoint ();
		else
		derbyBotsAI ();
		ShiftGears ();
		CalculateStiffness ();
		SetPoVOrientation ();
		SetValuesToColliders ();
	}
	public void PauseMenu(){
	if(human)
	if (Input.GetKeyDown (KeyCode.Escape)) {
						if (!isPaused) {
								// Time.timeScale 0 stops FixedUpdate, so the car freezes, while
								// Update keeps running so the menu can still be closed.
								Time.timeScale = 0;
								Vector3 point = pausedMenu.transform.position;
								point.z = -1f;
								pausedMenu.transform.position = point;
								pausedMenu.pixelInset = new Rect (-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
								pausePlayButton.pixelInset = new Rect (-100, -Screen.height / 2 + 50, 100, 100);
								pauseRestartButton.pixelInset = new Rect (100, -Screen.height / 2 + 50, 100, 100);					
								pauseExitButton.pixelInset = new Rect (Screen.width / 2 - 120, Screen.height / 2 - 270, 100, 100);
								isPaused = true;
						} else if (isPaused) {
								Time.timeScale = 1;
								pausedMenu.pixelInset = new Rect (Screen.width / 2, Screen.height / 2, 0, 0);
								pausePlayButton.pixelInset = new Rect (Screen.width / 2, Screen.height / 2, 0, 0);
								pauseRestartButton.pixelInset = new Rect (Screen.width / 2, Screen.height / 2, 0, 0);					
								pauseExitButton.pixelInset = new Rect (Screen.width / 2, Screen.height / 2, 0, 0);
								isPaused = false;
						}
				}
}
	public void OnCollisionEnter (Collision col){
		if (col.relativeVelocity.magnitude>2) {

			// Only the last contact survives the loop; both contPointCoord and point end up
			// holding it.
			foreach (ContactPoint point in col.contacts) {
			
			contPointCoord=transform.InverseTransformPoint(point.point);		
			this.point=point.point;
			}		

			if(contPointCoord.y>-0.4f)
			{

			// Damage depends on where along the car the hit lands. For example, a contact at local
			// z = -2 costs |-2-2|×10 = 40 points, while one at z = 2 costs nothing.
			hitPoints=hitPoints-Mathf.Abs(contPointCoord.z-2)*10;
			// point here is the field set in the loop, not the loop variable.
			Instantiate(sparks,point,transform.rotation);
			}
			
		}
	if(human){
		// Bar width grows as health drops: 1000 hit points gives 0 pixels, 500 gives 100, and 0
		// gives 200.
		healthBarColor.pixelInset = new Rect (Screen.width / 2 - 380, Screen.height / 2 - 50, Mathf.Round(200-hitPoints/5), 30);
		}
	}
	public void ifAlife(){
		if (hitPoints<0) {		
			if(isAlife){
				if(!human){
				// Runs only on the step the car dies, because isAlife turns false right after, so
				// a bot lowers the place count once.
				playerPlace.GetComponent<playerPlaceScript>().place--;
				}
			}
			isAlife=false;
			fire.SetActive (true);
			smoke.SetActive(false);
			// Pins hitPoints at -1, so this branch runs again every frame but never repeats the
			// place change.
			hitPoints=-1;
		}
		else if (hitPoints<200) {
			smoke.SetActive(true);
		
		}
	}
	public void SetValuesToColliders(){
		if (isAlife) {
						foreach (WheelCollider wCol in wColSteer) {
								wCol.steerAngle = steer * inputSteer;
						}
						foreach (WheelCollider wCol in wColDrive) {
								// Torque is split evenly across the drive wheels. For example,
								// engineTorque 375, ratio 2 and input 1 on two wheels gives 375
								// per wheel.
								wCol.motorTorque = engineTorque * gearRatio [currentGear] * inputTorque / wColDrive.Length;
								wCol.brakeTorque = minBrake;
								// Locks a wheel that spins past the engine limit. With
								// maxEngineRPM 5000 and ratio 2.5, the limit is 5000/2.5 + 500 =
								// 2500 wheel rpm.
								if (wCol.rpm > maxEngineRPM / gearRatio [currentGear] + 500) {
										wCol.brakeTorque = 1e+09f;						
								} else {
										wCol.brakeTorque = minBrake;	
								}
						}
						// Runs after the drive-wheel loop, so for a wheel in both arrays its brake
						// torque ends up as set here whenever input is nonzero.
						foreach (WheelCollider wCol in wColAll) {						
								// Reverse input while moving forward brakes; once speed is no
								// longer positive, the brake releases so the negative motor torque
								// can reverse the car.
								if (inputTorque < 0) {
										if (carSpeedKPH > 0) {
												wCol.motorTorque = 0;
												wCol.brakeTorque = maxBrake;
												isBrakeRelease = true;
										} else {
												wCol.brakeTorque = 0;
										}
								}					
								if (inputTorque > 0) {
										if (carSpeedKPH < 0) {
												wCol.motorTorque = 0;
												wCol.brakeTorque = maxBrake;
										} else {
												wCol.brakeTorque = 0;
												isBrakeRelease = false;
										}
								}
								if (inputTorque == 0) {
										wCol.brakeTorque = minBrake;
										if (isBrakeRelease) {
					
												isBrakeRelease = false;
										}
								}
						}	
				} else {
						// A dead car holds every wheel with maxBrake.
						foreach (WheelCollider wCol in wColAll) {						
								wCol.brakeTorque = maxBrake;
						}
				}
	}
	public void SetPoVOrientation(){
		// Turns the point-of-view object round while reversing.
		if (carSpeedKPH < 0) {
						PoV.transform.localRotation = Quaternion.Euler (0, 180, 0);
				}else{
			PoV.transform.localRotation = Quaternion.Euler (0, 0, 0);
		}
	}
	public void GetInput(){

		if (isAlife) {
			
			
			if(human){
				inputTorque = Input.GetAxis("Vertical");
				inputSteer=Input.GetAxis("Horizontal");
				// On Android, keyboard axes are dropped and each touch is tested against screen
				// zones. One finger can steer while another drives.
				if(Application.platform==RuntimePlatform.Android)
				{
					inputSteer=0;
					inputTorque=0;
					if(Input.touchCount>0)
					{
						for(int i=0;i<Input.touchCount;i++)
						{
							Touch touch = Input.touches[i];							
							Acc=Input.GetTouch(i).position; 
							if(!isPaused){
								// Zones mirror the button layout. On a 1000-pixel-wide screen,
								// left is x<220, right is 240<x<440, brake is x>760 with y<220,
								// and throttle is x>760 with 240<y<440.
								if(Acc.x<Screen.width/5+Screen.width/50 && Acc.y<Screen.width/5+Screen.width/50){
									inputSteer=-1;
								}
								if(Acc.x>Screen.width/5+Screen.width/50*2 && Acc.x<Screen.width/5*2+Screen.width/50*2 && Acc.y<Screen.width/5+Screen.width/50){
									inputSteer=1;
								}
								
								if(Acc.x>Screen.width-(Screen.width/5+Screen.width/50*2) && Acc.y<Screen.width/5+Screen.width/50){
									inputTorque=-1;
								}
								if(Acc.x>Screen.width-(Screen.width/5+Screen.width/50*2) && Acc.y>Screen.width/5+Screen.width/50*2 && Acc.y<Screen.width/5*2+Screen.width/50*2){
									inputTorque=1;					
								}
								// Only the touch's first frame counts, so a held finger doesn't
								// toggle pause repeatedly.
								if(touch.phase==TouchPhase.Began)
								if(buttonPause.HitTest(touch.position))
									if(!isPaused){
										Time.timeScale = 0;
										Vector3 point = pausedMenu.transform.position;
										point.z = -1f;
										pausedMenu.transform.position = point;
										pausedMenu.pixelInset = new Rect (-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
										pausePlayButton.pixelInset = new Rect (-100, -Screen.height / 2 + 50, 100, 100);
										pauseRestartButton.pixelInset = new Rect (100, -Screen.height / 2 + 50, 100, 100);					
										pauseExitButton.pixelInset = new Rect (Screen.width / 2 - 120, Screen.height / 2 - 270, 100, 100);
										isPaused = true;
									}
							}else if(isPaused){
								if(touch.phase==TouchPhase.Began)
								if(pausePlayButton.HitTest(touch.position)){
										Time.timeScale = 1;
										pausedMenu.pixelInset = new Rect (Screen.width / 2, Screen.height / 2, 0, 0);
										pausePlayButton.pixelInset = new Rect (Screen.width / 2, Screen.height / 2, 0, 0);
										pauseRestartButton.pixelInset = new Rect (Screen.width / 2, Screen.height / 2, 0, 0);					
										pauseExitButton.pixelInset = new Rect (Screen.width / 2, Screen.height / 2, 0, 0);
										isPaused = false;
								}
								if(touch.phase==TouchPhase.Began)
									if(pauseExitButton.HitTest(touch.position)){
										Time.timeScale = 1;
									AdmobAd.Instance().ShowInterstitialAd();
									// Time scale is restored first so the next scene doesn't start
									// frozen.
									Application.LoadLevelAsync("garage");
									}
								if(touch.phase==TouchPhase.Began)
									if(pauseRestartButton.HitTest(touch.position)){
										Time.timeScale = 1;
									AdmobAd.Instance().ShowInterstitialAd();
									Application.LoadLevelAsync("loading");
									}
							}
						}
					}
				}
				
			}
		} else {
			// A dead car gets no input, whether it is the player's or a bot.
			inputSteer = 0;
			inputTorque = 0;
		}

	}
	public void CalculateStiffness(){
		Vector3 LocalVel = transform.InverseTransformDirection (rigidbody.velocity);			
        // Speed comes from the drive wheels' average RPM this step, multiplied by the tyre
        // circumference. For example, with a wheel RPM of 500 and a radius of 0.4: 500 ×
        // 0.4 × 2 × 3.14 × 60 / 1000 ≈ 75.4 km/h. It is negative when the wheels turn backwards.
        carSpeedKPH = averageWheelRPM/wheelDriveCount*wColDrive[0].radius*2f*3.14f*60/1000;
		sqrVelx = LocalVel.x * LocalVel.x;
		sqrvelz = LocalVel.z * LocalVel.z;
		// Steering narrows with speed. At 60 km/h, steer is 40 - 20 = 20; at 120 km/h it would be
		// 0 and is raised to minSteer.
		if(Mathf.Abs(carSpeedKPH)>10)
		steer = maxSteer - Mathf.Abs(carSpeedKPH/3);		
		else 
		steer=maxSteer;
		if(steer < minSteer)
		steer=minSteer;

		// A nearly stopped car with no input gets very high sideways grip so it doesn't slide.
		if (Mathf.Abs(carSpeedKPH) < 5 && inputTorque == 0) {
						wfcS.extremumValue = 1500;
						wfcS.asymptoteValue = 750;
				} else {
						// Sideways grip drops with the square of the local sideways velocity. At
						// 10 m/s, 300 - 100 gives an extremum of 200 and 150 - 50 gives an
						// asymptote of 100.
						wfcS.extremumValue = Mathf.Clamp (frictionSidewaysExtremumValue - sqrVelx, 0, frictionSidewaysExtremumValue);
						wfcS.asymptoteValue = Mathf.Clamp (frictionSidewaysExtremumValue / 2 - sqrVelx / 2, 0, (frictionSidewaysExtremumValue / 2));

				}	
		if (Mathf.Abs (sqrvelz) < 1 && inputTorque == 0) {
				wfcF.extremumValue = 2500;
				wfcF.asymptoteValue = 1250;
		} else {
				// Forward grip drops with three times the squared forward speed, never below the
				// minimum. At 5 m/s, 300 - 75 gives 225 and 150 - 37.5 gives 112.5.
				wfcF.extremumValue = Mathf.Clamp (frictionForwardExtremumValue - sqrvelz * 3.0f, frictionForwardMinValue, frictionForwardExtremumValue);
				wfcF.asymptoteValue = Mathf.Clamp ((frictionForwardExtremumValue) / 2 - sqrvelz * 3 / 2, frictionForwardMinValue/2, frictionForwardExtremumValue / 2);
		
		}

				if (wfcS.extremumValue < frictionSidewaysMinValue)
						wfcS.extremumValue = frictionSidewaysMinValue;
		
				if (wfcS.asymptoteValue < frictionSidewaysMinValue / 2)
						wfcS.asymptoteValue = frictionSidewaysMinValue / 2;

		// Wheels that are only in wColAll keep whatever friction they already had.
		foreach (WheelCollider wCol in wColDrive) {
			wCol.forwardFriction = wfcF;
						wCol.sidewaysFriction = wfcS;
		}
		foreach (WheelCollider wCol in wColSteer) {
			wCol.sidewaysFriction = wfcS;
			wCol.forwardFriction = wfcF;
		}
	}
	/// <summary>
	/// Sets the slip points and stiffness, which nothing else changes; CalculateStiffness rewrites
	/// only the values each step.
	/// </summary>
	public void SetupWheelFrictionCurve ()
	{
		
		wfcF = new WheelFrictionCurve ();
		wfcF.extremumSlip = 1f;
		wfcF.extremumValue = 300;
		wfcF.asymptoteSlip = 2f;
		wfcF.asymptoteValue = 150;
		wfcF.stiffness = 0.99f;		
		wfcS = new WheelFrictionCurve ();
		wfcS.extremumSlip = 1f;
		wfcS.extremumValue = 300;
		wfcS.asymptoteSlip = 2f;
		wfcS.asymptoteValue = 150;
		wfcS.stiffness = 1f;
		
	}
	public void ShiftGears(){
		averageWheelRPM = 0.0f;
				wheelDriveCount = 0;
				foreach (WheelCollider wheel in wColDrive) {
						averageWheelRPM += wheel.rpm;
						wheelDriveCount++;
				}
		// Needs at least one drive wheel, since the sum is divided by the wheel count.
		engineRPM = averageWheelRPM / wheelDriveCount * gearRatio [currentGear];
		if(Mathf.Abs(engineRPM)<xxEngineRPM){
			// Pitch follows rpm as a fraction of the limit, so 2500 of 5000 gives 0.5.
			audio.pitch=0.3f;
		}else
		audio.pitch= Mathf.Abs(engineRPM/maxEngineRPM);
		// An upshift starts a short neutral and blocks downshifting for deltaTimeShift seconds,
		// which stops the gears from bouncing.
		if (engineRPM > maxEngineRPM) {
			if(currentGear<gearRatio.Length-1){
				if(canShiftUp){
					currentGear++;
					isNeutral=true;
					canShiftDown=false;
					startTimeShiftDown=Time.time;
					startTimeShiftDelay=Time.time;
				}
			}else{
				// In top gear past the limit, torque is cut and the method returns early, so the
				// shift timers are not updated on this step.
				engineTorque=0.01f;				
				isOverRPM=true;
				return;
			}
		}
		else if (engineRPM < minEngineRPM) {
			isOverRPM=false;
			if(currentGear>0 && canShiftDown){
				currentGear--;
				isNeutral=true;
				canShiftUp=false;
				startTimeShiftUp=Time.time;
				startTimeShiftDelay=Time.time;
				engineTorque=0.01f;
			}
		}
		if (engineRPM>xxEngineRPM&&Mathf.Abs(engineRPM)<maxEngineRPM) {
			isOverRPM=false;
			if(!isNeutral){
					// Torque rises linearly from minEngineTorque at xxEngineRPM to maxEngineTorque
					// at maxEngineRPM. At 2850 rpm: 250 × 2150/4300 + 250 = 375.
					engineTorque=(maxEngineTorque-minEngineTorque)*(engineRPM-xxEngineRPM)/(maxEngineRPM-xxEngineRPM)+minEngineTorque;
						startRPM=startRPM+(engineRPM-startRPM);
						isOverRPM=false;
				}else{
					engineTorque=0.01f;
					startRPM=engineRPM;
				}	
			}else if(engineRPM<xxEngineRPM){
				engineTorque=minEngineTorque;
			}else{
				engineTorque=minEngineTorque;
			}
		// Caps reverse speed at about 40 km/h.
		if (carSpeedKPH<-40)
		{
			engineTorque=0f;
		}
		// Re-enables shifting once deltaTimeShift has passed since the opposite shift, and ends
		// neutral after shiftDelay.
		if(Time.time>startTimeShiftUp+deltaTimeShift){
			canShiftUp=true;
		}
		if(Time.time>startTimeShiftDown+deltaTimeShift){
			canShiftDown=true;
		}
		if(Time.time>startTimeShiftDelay+shiftDelay){
			isNeutral=false;		
		}
		// Catches overspeed in either direction, including just after an upshift.
		if (Mathf.Abs(engineRPM) > maxEngineRPM) {
						engineTorque = 0.01f;			
				} 
		startRPM=engineRPM;
	}
	/// <summary>
	/// Targets the waypoint at the car's own height, so height differences don't affect steering.
	/// </summary>
	private void NavigateTowardsWaypoint ()
	{
		if (target.Length > 0) {
		RelativeWaypointPosition = transform.InverseTransformPoint (target[currentWaypoint].transform.position.x, transform.position.y, target[currentWaypoint].transform.position.z);
			if (!human) {
				// This ratio is the sine of the bearing to the target. A waypoint at local (3, 0,
				// 4) gives 3/5 = 0.6.
				inputSteer = RelativeWaypointPosition.x / RelativeWaypointPosition.magnitude;
				if (Mathf.Abs (inputSteer) < 1) {
					inputTorque = 1;
				} else {
					inputTorque = 0;
				}
			}
		
		// Coming within one unit advances the route; wrapping past the last waypoint counts a lap.
		if (RelativeWaypointPosition.magnitude < 1)
			{
				currentWaypoint++;
				
				if (currentWaypoint >= target.Length)
				{
					currentWaypoint = 0;
						lap++;
				}
			}	
		}
	}
	private void derbyBotsAI ()
	{
		if (target.Length > 0) {
			// While reversing, the bot keeps the reverse input set below instead of steering at
			// its target.
			if(!isRear){
				RelativeWaypointPosition = transform.InverseTransformPoint (target[currentWaypoint].transform.position.x, transform.position.y, target[currentWaypoint].transform.position.z);
			if (!human) {
				inputSteer = RelativeWaypointPosition.x / RelativeWaypointPosition.magnitude;
				if (Mathf.Abs (inputSteer) < 1) {
					inputTorque = 1;
				} else {
					inputTorque = 0;
				}
			}
			}
			if (RelativeWaypointPosition.magnitude <5)
			{
				// Picks a new random car and rerolls up to eight times if it is dead, so a dead
				// target can still be chosen.
				currentWaypoint = Random.Range(0,target.Length);
				if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife){
					currentWaypoint = Random.Range(0,target.Length);
				}
				if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife){
					currentWaypoint = Random.Range(0,target.Length);
				}
				if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife){
					currentWaypoint = Random.Range(0,target.Length);
				}
				if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife){
					currentWaypoint = Random.Range(0,target.Length);
				}
				if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife){
					currentWaypoint = Random.Range(0,target.Length);
				}
				if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife){
					currentWaypoint = Random.Range(0,target.Length);
				}
				if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife){
					currentWaypoint = Random.Range(0,target.Length);
				}
				if(!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife){
					currentWaypoint = Random.Range(0,target.Length);
				}
			}
		}
		// A squared forward speed under 15 (about 3.9 m/s) counts as stuck. After stopCount
		// seconds stuck, the bot reverses for rearCount seconds.
		if (sqrvelz < 15) {
			if(!isStop){
				isStop=true;
				stopTime=Time.time;
			}else if(Time.time-stopTime>stopCount&&!isRear){
				inputTorque=-1;
				// The int overload of Random.Range excludes the maximum, so this yields only -1 or
				// 0.
				inputSteer=Random.Range(-1,1);
				isRear=true;
				rearTime=Time.time;
			}
		}else{
				stopTime=Time.time;
				isStop=false;
		}
		if(isRear){
			if(Time.time-rearTime>rearCount){
				isRear=false;
				isStop=false;
			}
		}
	}

}
