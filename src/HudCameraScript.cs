/*
 * Drives the touch and mouse HUD for a truck. Start reads the saved level to pick one of two
 * trucks, finds its headlights and drive script, and adds audio sources to it. Each frame, touches
 * and the mouse are raycast from the HUD camera against button colliders. A touch beginning on
 * race or brake presses a pedal and records that finger. A touch ending cycles the gear and
 * releases the pedals. A mouse release on start starts the engine, and a mouse press on the horn
 * sounds it.
 */
using UnityEngine;

public class HudCameraScript : MonoBehaviour {

	public Camera HudCamera;
	public GameObject hornButton;
	public GameObject lightButton;
	public GameObject cameraButton;
	public GameObject startButtonHelp;
	public GameObject startButton;
	public GameObject raceButton;
	public GameObject breakButton;
	public GameObject gearButton;
	public GameObject insideView;
	public GameObject outsideView;
	public GameObject hudObj;
	/// <summary>
	/// Gear value. Each gear tap cycles it 0 to 1 to -1 and back to 0, and a race press copies it
	/// into the accelerator.
	/// </summary>
	public float direction;
	/// <summary>
	/// Only the mouse branches check this flag; touch handling runs either way.
	/// </summary>
	public bool isPause;


	public static float outsideCamHeight = 2.0f;

	//Trucks
	GameObject Truck;
	public GameObject Truck_oil;
	public GameObject Truck_car;



	//Lights
	public GameObject TruckLights1;
	public GameObject SelectedTruckLights;

	//Cameras
	public GameObject OutSideCamera;
	public GameObject InSideCamera1;
	public GameObject InSideCamera2;
	public GameObject InSideCamera3;
	public GameObject InSideCamera4;

	//audio
	public AudioClip hornClip;
	public AudioClip breakClip;
	public AudioClip busStartClip;
	public AudioClip busSoundClip;
	public AudioClip crashSoundClip;
	public AudioClip lightSoundClip;
	AudioSource mAudioSource;
	AudioSource mAudioSource1;
	AudioSource mAudioSource2;

	public DriveScript_OilTAnker driveScript;
	//Oil object
	public DriveScript_OilTAnker Oil;
	public DriveScript_OilTAnker Car;

	RaycastHit hit;
	Ray myRay;
	Ray ray;
	Touch touch;
	// The finger that last pressed race or brake; only its release lets go of the pedals.
	int pedalFinger;
	
	//Buttons Sprites
	public Sprite race1;
	public Sprite break1;
	public Sprite engine1;
	public Sprite gear1;
	public Sprite gear2;
	public Sprite gear3;

	public Sprite race;
	public Sprite Break;

	// Use this for initialization
	void Start () {
		// Reads the lowercase "level" key. Levels 4, 6 and 8 pick the car truck; 1, 3, 10 and any
		// other level the oil truck.
		if(PlayerPrefs.GetInt("level") == 1)
		{
			Truck = Truck_oil;
		}
		else if(PlayerPrefs.GetInt("level") == 3)
		{
			Truck = Truck_oil;
		}
		else if(PlayerPrefs.GetInt("level") == 4)
		{
			Truck = Truck_car;
		}
		else if(PlayerPrefs.GetInt("level") == 6)
		{
			Truck = Truck_car;
		}
		else if(PlayerPrefs.GetInt("level") == 8)
		{
			Truck = Truck_car;
		}

		else
		{
			Truck = Truck_oil;
		}
		// These writes reach the inspector-assigned driveScript and both trucks' scripts before
		// driveScript is replaced below.
		driveScript.engineStart=1;
		Oil.engineStart=1; 
		Car.engineStart=1; 
		
		SelectedTruckLights = Truck.transform.FindChild("TruckFront").FindChild("Head Lights").gameObject;


		// Adds two extra sources: horn one-shots go to mAudioSource2, and crash, light, start and
		// brake one-shots go to mAudioSource.
		mAudioSource2 = Truck.AddComponent<AudioSource> ();
		mAudioSource = Truck.AddComponent<AudioSource> ();
		
		// Replaces the inspector reference with the chosen truck's script, so all later pedal,
		// brake and engine calls go to that truck.
		driveScript = Truck.transform.FindChild ("TruckFront").GetComponent<DriveScript_OilTAnker> ();
		if (driveScript != null) 
		{
			Debug.Log ("Drive script working");
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// The touch field keeps the touch being handled, and the begin and end handlers read its
		// fingerId.
		for (int i = 0; i < Input.touchCount; i++) {
			touch  = Input.GetTouch(i);
			
			ray = HudCamera.ScreenPointToRay(touch.position);
			
			if( Physics.Raycast(ray,out hit))
			{	
				if(touch.phase == TouchPhase.Began)
				{
					touchBegainFunctions(hit);
				}
				
			}
			// An ending touch is handled whether or not it lands on a collider.
			if(touch.phase == TouchPhase.Ended)
			{
				// After a missed raycast, hit has a null collider, which touchEndFunctions checks
				// before testing the gear button.
				touchEndFunctions(hit);
			}
			
		}
		// The mouse path reuses the same hit field after all touches have been handled.
		myRay = HudCamera.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (myRay, out hit)) {
			
			if(Input.GetMouseButtonUp(0))
			{
				if(!isPause)
					BtnFunctions(hit);
				
			}
			if(Input.GetMouseButtonDown(0))
			{
				if(!isPause)
				{
					// The horn answers only a mouse press; touch-begin does not test the horn
					// button.
					if(hit.collider.gameObject == hornButton.gameObject){
						playHorn();
					}
				}
				
			}
			
		}
	}
	void touchBegainFunctions(RaycastHit mhit)
	{
		if (mhit.collider.gameObject == raceButton.gameObject) {
			
			// The help is shown while the engine is off, but the pedal is still applied below.
			if(driveScript.engineStart==0){
				startButtonHelp.SetActive(true);
			}
			else{
				startButtonHelp.SetActive(false);
			}
			pedalFinger = touch.fingerId;
			raceButton.GetComponent<SpriteRenderer>().sprite = race1;
			// Throttle follows the gear: reverse (-1) gives accelerator -1, and neutral (0) gives
			// zero throttle even with raceOn set.
			driveScript.accelerator = direction;
			driveScript.raceOn = true;
			Debug.Log("Racing on, drive Script accelaerator "+driveScript.accelerator);
			
		}
		if (mhit.collider.gameObject == breakButton.gameObject) {
			
			pedalFinger = touch.fingerId;
			breakButton.GetComponent<SpriteRenderer>().sprite = break1;
			
			playBreakSound();
			driveScript.applyBreak();
			
		}
	}
	void touchEndFunctions(RaycastHit mhit)
	{
		// This reads the hit field, which holds the same value that was passed in.
		if(hit.collider != null && hit.collider.gameObject == gearButton.gameObject ){
			// The else-if chain makes each tap move exactly one step. A direction outside 0, 1 and
			// -1 leaves the gear unchanged.
			if(direction == 0){
				gearButton.GetComponent<SpriteRenderer>().sprite = gear1;
				direction = 1;
			}
			else if(direction == 1){
				gearButton.GetComponent<SpriteRenderer>().sprite = gear3;
				direction = -1;
			}
			else if(direction == -1){
				gearButton.GetComponent<SpriteRenderer>().sprite = gear2;
				direction = 0;
			}
		}
		// The pedal finger's release, wherever it lands, resets both pedal sprites, zeroes the
		// throttle and releases the brake.
		if(touch.fingerId == pedalFinger){
			raceButton.GetComponent<SpriteRenderer>().sprite = race;
			breakButton.GetComponent<SpriteRenderer>().sprite = Break;
			
			driveScript.accelerator = 0;
			driveScript.raceOn = false;
			driveScript.releaseBreak();
		}
	}
	
	
	/// <summary>
	/// Only the start button acts on mouse release.
	/// </summary>
	void BtnFunctions(RaycastHit mhit)
	{
		if(mhit.collider.gameObject == startButton.gameObject ){
			startFunction();
		}
	}
	/// <summary>
	/// The horn has its own source, so stopHorn's Stop on mAudioSource2 leaves crash, brake and
	/// start sounds on mAudioSource playing.
	/// </summary>
	public void playHorn()
	{
		mAudioSource2.PlayOneShot (hornClip);
	}
	
	public void playCrashSound()
	{
		mAudioSource.PlayOneShot (crashSoundClip);
		
	}
	
	public void playLightSound()
	{
		mAudioSource.PlayOneShot (lightSoundClip);
		
	}
	
	public void stopHorn()
	{
		mAudioSource2.Stop ();
	}
	public void playBusStart()
	{
		// Loops the engine clip on the truck's audio and layers the start one-shot on top.
		Truck.audio.clip = busSoundClip;
		Truck.audio.loop = true;
		Truck.audio.Play();
		mAudioSource.PlayOneShot(busStartClip);
	}
	
	
	public void playBreakSound()
	{
		mAudioSource.PlayOneShot (breakClip);
	}
	
	public void playBusSound()
	{
		Truck.audio.Play();
	}
	public void stopBusSound(){
		Truck.audio.Stop ();
	}
	
	
	void startFunction()
	{
		// Once engineStart is 1, the next race press hides the start help.
		driveScript.engineStart = 1;
		playBusStart ();
	}
}
