/*
 * Builds small scenes of game objects and steps the host's frame loop to check the truck game's
 * scripts by their effects. MakeHud stores the level, wires two trucks, a placeholder drive,
 * buttons, pedals and clips into a new HUD, then runs one frame. The HUD tests touch and click
 * those buttons and compare the drive, its position and the logged audio calls. The other tests
 * run the drive, the tow wheels and the animation helpers on their own for set times and check
 * transforms and active flags.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The truck game's scripts: the HUD, the drive, the tow wheels and the animation helpers.
/// </summary>
public class TruckTests : SceneTest
{
	/// <summary>
	/// The drive sits on a child named "TruckFront", and the tests look it up by that name, so that
	/// name and this layout must stay as they are.
	/// </summary>
	GameObject MakeTruck (string name, float x)
	{
		GameObject truck = Make (name, null, x, 0, 20);
		truck.AddComponent<AudioSource> ();
		GameObject front = Make ("TruckFront", truck);
		front.AddComponent<DriveScript_OilTAnker> ();
		Make ("Head Lights", front);
		return truck;
	}

	GameObject Pedal (string name, float x)
	{
		GameObject pedal = Solid (name, x, -4);
		pedal.AddComponent<SpriteRenderer> ();
		return pedal;
	}

	HudCameraScript MakeHud (int level, Camera camera)
	{
		// The level is written before the HUD exists: level 4 leads to the car truck and level 2
		// to the oil truck.
		PlayerPrefs.SetInt ("level", level);
		HudCameraScript hud = Make ("HUD").AddComponent<HudCameraScript> ();
		hud.HudCamera = camera;
		hud.Truck_oil = MakeTruck ("Oil Truck", -5);
		hud.Truck_car = MakeTruck ("Car Truck", 5);
		// One placeholder drive fills driveScript, Oil and Car. The tests expect the frame below
		// to swap driveScript for the drive under the level's truck.
		hud.driveScript = hud.Oil = hud.Car = Make ("Inspector Drive").AddComponent<DriveScript_OilTAnker> ();
		hud.startButton = Solid ("Start", -6, -4);
		hud.hornButton = Solid ("Horn", -3, -4);
		hud.gearButton = Pedal ("Gear", 0);
		hud.raceButton = Pedal ("Race", 3);
		hud.breakButton = Pedal ("Break", 6);
		hud.startButtonHelp = Make ("Start Help");
		hud.hornClip = new AudioClip { name = "horn" };
		hud.breakClip = new AudioClip { name = "brake" };
		hud.busStartClip = new AudioClip { name = "engine start" };
		hud.busSoundClip = new AudioClip { name = "engine" };
		Host.Frame ();
		return hud;
	}

	[Fact]
	public void HudStartsTheLevelsTruckAndWorksItsPedals ()
	{
		Camera camera = MakeCamera ();
		HudCameraScript hud = MakeHud (4, camera);
		DriveScript drive = hud.Truck_car.transform.FindChild ("TruckFront").GetComponent<DriveScript> ();
		Assert.Same (drive, hud.driveScript);

		// Only the chosen truck's engineStart becomes 1, and its audio source both loops the
		// engine clip and plays the start clip once.
		Click (At (camera, hud.startButton), At (camera, hud.startButton));
		Assert.Equal (1, drive.engineStart);
		Assert.Equal (0, hud.Truck_oil.transform.FindChild ("TruckFront").GetComponent<DriveScript> ().engineStart);
		Assert.True (Logged ("Car Truck audio: Play engine, looped") && Logged ("Car Truck audio: PlayOneShot engine start"));

		// A gear tap comes first; the race touch that follows sets accelerator to 1, turns raceOn
		// on and hides the start help.
		TouchAt (camera, hud.gearButton, TouchPhase.Began);
		TouchAt (camera, hud.gearButton, TouchPhase.Ended);
		TouchAt (camera, hud.raceButton, TouchPhase.Began);
		Assert.Equal (1, drive.accelerator);
		Assert.True (drive.raceOn);
		Assert.False (hud.startButtonHelp.activeSelf);
		// A second gear release, given 1 as its last argument, leaves raceOn set.
		TouchAt (camera, hud.gearButton, TouchPhase.Ended, 1);
		Assert.True (drive.raceOn);
		TouchAt (camera, hud.breakButton, TouchPhase.Began);
		Assert.True (Logged ("Car Truck audio: PlayOneShot brake"));
		// With the brake down, a whole frame passes without the truck moving along z.
		float z = drive.transform.position.z;
		Host.Frame ();
		Assert.Equal (z, drive.transform.position.z);
		TouchAt (camera, hud.raceButton, TouchPhase.Ended);
		Assert.Equal (0, drive.accelerator);
		Assert.False (drive.raceOn);
		// With raceOn and accelerator set by hand, the next frame moves the truck past its braked
		// position.
		drive.raceOn = true;
		drive.accelerator = 1;
		Host.Frame ();
		Assert.True (drive.transform.position.z > z);
		TouchAt (camera, hud.raceButton, TouchPhase.Began);
		// A race touch that ends over an unrelated object, not the button, still clears raceOn.
		TouchAt (camera, Make ("Empty Screen"), TouchPhase.Ended);
		Assert.False (drive.raceOn);

		Assert.False (Logged ("PlayOneShot horn"));
		Click (At (camera, hud.hornButton), At (camera, hud.hornButton));
		Assert.True (Logged ("Car Truck audio: PlayOneShot horn"));
	}

	[Fact]
	public void HudTakesTheOilTruckOnTheOtherLevels ()
	{
		HudCameraScript hud = MakeHud (2, MakeCamera ());
		Assert.Same (hud.Truck_oil.transform.FindChild ("TruckFront").GetComponent<DriveScript> (), hud.driveScript);
	}

	[Fact]
	public void DriveMovesTheTruckWhileItsEngineRunsAndStopsOnTheBrake ()
	{
		// The drive stays still while engineStart is 0, even with raceOn and accelerator set. It
		// moves once the engine runs, holds under applyBreak and moves again within one frame of
		// releaseBreak.
		GameObject truck = Make ("Truck");
		DriveScript drive = truck.AddComponent<DriveScript_OilTAnker> ();
		drive.raceOn = true;
		drive.accelerator = 1;
		Host.Run (0.5f);
		Assert.Equal (0, truck.transform.position.z);
		drive.engineStart = 1;
		Host.Run (0.5f);
		float z = truck.transform.position.z;
		Assert.True (z > 0);
		drive.applyBreak ();
		Host.Run (0.5f);
		Assert.Equal (z, truck.transform.position.z);
		drive.releaseBreak ();
		Host.Frame ();
		Assert.True (truck.transform.position.z > z);
	}

	[Fact]
	public void TowWheelsTurnAtHudSpeedOneAndTheTowAnimationsForFiveAndAHalfSeconds ()
	{
		// At hudSpeed 0 neither wheel turns. At hudSpeed 1, 0.1 s turns the SUV tyre to 25 degrees
		// on x and the towed tyre to -25 on z.
		VehicleControl control = Make ("Tow Truck").AddComponent<VehicleControl> ();
		GameObject suv = Make ("Suv Tyre"), towed = Make ("Towed Tyre"), animated = Make ("Animated Tyre");
		suv.AddComponent<TowingTyre_Suv> ().drive_Controller = control;
		towed.AddComponent<Towing_Object_Tyre> ().drive_Controller = control;
		animated.AddComponent<TowAnimationRotateTyres> ();
		Host.Run (0.1f);
		Assert.Equal (0, suv.transform.rotation.eulerAngles.x);
		Assert.Equal (0, towed.transform.rotation.eulerAngles.z);
		control.hudSpeed = 1;
		Host.Run (0.1f);
		Assert.Equal (25, suv.transform.rotation.eulerAngles.x);
		Assert.Equal (-25, towed.transform.rotation.eulerAngles.z);
		// Counting the earlier 0.2 s, the animated tyre has turned negative by 5.4 s and turns
		// further by 5.6 s. It then holds still through 6.6 s.
		Host.Run (5.2f);
		float turned = animated.transform.rotation.eulerAngles.z;
		Assert.True (turned < 0);
		Host.Run (0.2f);
		Assert.True (animated.transform.rotation.eulerAngles.z < turned);
		turned = animated.transform.rotation.eulerAngles.z;
		Host.Run (1);
		Assert.Equal (turned, animated.transform.rotation.eulerAngles.z);
	}

	[Fact]
	public void AnimationHelpersFollowTheirClips ()
	{
		// The clip lasts 1 s. At 0.9 s the flag is still hidden and the clip's parent still shown,
		// and by 1.1 s the two have swapped.
		GameObject holder = Make ("Flag Holder"), clip = Make ("Flag Clip", holder), flag = Make ("Flag");
		flag.SetActive (false);
		clip.AddComponent<Animation> ().AddClip (new AnimationClip { length = 1 }, "wave");
		clip.AddComponent<FlugAnimationChek> ().flug = flag;
		clip.animation.Play ();
		Host.Run (0.9f);
		Assert.False (flag.activeSelf);
		Assert.True (holder.activeSelf);
		Host.Run (0.2f);
		Assert.True (flag.activeSelf);
		Assert.False (holder.activeSelf);

		// Sending "PlayAnimation" to the door makes its Animation play the "open" clip.
		GameObject door = Make ("door");
		door.AddComponent<Animation> ().AddClip (new AnimationClip (), "open");
		door.AddComponent<DoorAnimation> ();
		door.SendMessage ("PlayAnimation");
		Assert.True (Logged ("door animation: Play open"));
	}
}
