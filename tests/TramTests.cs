using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The tram game's scene: levels, throttle, cameras, stops, crashes, traffic, objectives and
/// environment.
/// </summary>
public class TramTests : SceneTest
{
	/// <summary>
	/// Filled by MakeTram and read by MakeStop and MakeGamePlay, so MakeTram must run first;
	/// MakeGamePlay calls it itself.
	/// </summary>
	GameObject tram, slider, driveCamera, stopCamera, strip;
	GameObject[] passengers;

	// The tram (with its doors), the throttle, both cameras and the objective strip.
	void MakeTram (float z)
	{
		tram = Solid ("Tram", 0, 0, z);
		tram.tag = "tram";
		tram.AddComponent<hoMove> ();
		foreach (string door in new[] { "door", "door2" })
			Make (door, tram).AddComponent<Animation> ().AddClip (new AnimationClip { length = 1 }, "open");
		slider = Make ("Slider");
		slider.AddComponent<Slider> ();
		driveCamera = Make ("Drive Camera");
		stopCamera = Make ("Stop Camera");
		stopCamera.SetActive (false);
		strip = Make ("Strip");
		strip.AddComponent<Animation> ();
		Make ("Strip Text", strip).AddComponent<TextMesh> ();
		passengers = new[] { Make ("Passenger"), Make ("Passenger") };
		foreach (GameObject passenger in passengers) {
			passenger.AddComponent<hoMove> ().enabled = false;
			passenger.SetActive (false);
		}
	}

	PickDropManager MakeStop (string name, float z)
	{
		// A unit trigger box at z. It overlaps the unit tram box at z 0 only while their z values
		// differ by less than 1, so a stop at z 0 fires on the first frame.
		GameObject stop = Solid (name, 0, 0, z, true);
		Make ("Marker", stop);
		PickDropManager pickDrop = stop.AddComponent<PickDropManager> ();
		pickDrop.Tram = tram;
		pickDrop.childs = passengers;
		pickDrop.Slider_Obj = slider;
		pickDrop.OldCam = driveCamera;
		pickDrop.NewCam = stopCamera;
		pickDrop.ObjectiveStrip = strip;
		pickDrop.ObjectiveText = "Stop at " + name;
		return pickDrop;
	}

	GamePlay MakeGamePlay ()
	{
		MakeTram (0);
		GamePlay gamePlay = Make ("GamePlay").AddComponent<GamePlay> ();
		gamePlay.Tram = tram;
		gamePlay.Sliderr = slider;
		gamePlay.SpeedoMeter = Make ("Speedometer").AddComponent<Text> ();
		gamePlay.Bar = Make ("Bar");
		gamePlay.TramSound = Make ("Tram Sound");
		gamePlay.cameras = new[] { driveCamera, stopCamera, Make ("Third Camera") };
		return gamePlay;
	}

	[Fact]
	public void LevelManagersTurnOnOnlyTheStoredLevel ()
	{
		PlayerPrefs.SetInt ("level", 2);
		GameObject manager = Make ("LevelManager");
		manager.AddComponent<LevelManager> ().timer_ = Make ("Timer");
		GameObject one = Make ("Level 1", manager), two = Make ("Level 2", manager);
		GameObject[] levelNo = { Make ("Level A"), Make ("Level B") };
		Make ("LevelsManager").AddComponent<LevelsManager> ().LevelNo = levelNo;
		Host.Frame ();
		// With level 2 stored, the second child and LevelNo [1] are on, and the first of each is
		// off.
		Assert.False (one.activeSelf);
		Assert.True (two.activeSelf);
		Assert.False (levelNo [0].activeSelf);
		Assert.True (levelNo [1].activeSelf);
	}

	[Fact]
	public void ThrottleSetsSpeedSoundSpeedometerAndBar ()
	{
		GamePlay gamePlay = MakeGamePlay ();
		Host.Frame ();
		// Throttle maps to speed in steps: 0.39 gives 3, 0.4 and 0.69 give 6, and 0.71 and 1 give
		// 10. The sound is on for any throttle above 0.
		float[] throttles = { 0, 0.39f, 0.4f, 0.69f, 0.71f, 1 };
		float[] speeds = { 0, 3, 6, 6, 10, 10 };
		for (int i = 0; i < throttles.Length; i++) {
			slider.GetComponent<Slider> ().value = throttles [i];
			Host.Frame ();
			Assert.Equal (speeds [i], tram.GetComponent<hoMove> ().speed);
			Assert.Equal (throttles [i] > 0, gamePlay.TramSound.activeSelf);
		}
		slider.GetComponent<Slider> ().value = 0.51f;
		float z = tram.transform.position.z;
		Host.Frame ();
		// At 0.51 the speedometer reads 62, the bar's x scale equals the throttle, and the tram
		// has moved forward along z.
		Assert.Equal ("62", gamePlay.SpeedoMeter.text);
		Assert.Equal (0.51f, gamePlay.Bar.transform.localScale.x);
		Assert.True (tram.transform.position.z > z);
	}

	[Fact]
	public void CameraSwitchTurnsOnEachCameraInTurnAndBackToTheFirst ()
	{
		GamePlay gamePlay = MakeGamePlay ();
		Host.Frame ();
		// With every camera off, successive switches turn on camera 0, then 1, then 2, then wrap
		// to 0, with one camera on at a time.
		driveCamera.SetActive (false);
		gamePlay.cameras [2].SetActive (false);
		foreach (int on in new[] { 0, 1, 2, 0 }) {
			gamePlay.CameraSwitch ();
			for (int i = 0; i < 3; i++) Assert.Equal (i == on, gamePlay.cameras [i].activeSelf);
		}
	}

	[Fact]
	public void StoppingInsideAStopRunsTheStopAndTurnsOnTheNext ()
	{
		MakeTram (0);
		PickDropManager stop = MakeStop ("Stop 1", 0), next = MakeStop ("Stop 2", 20);
		stop.NextObjective = next.gameObject;
		next.PreviousObjective = stop.gameObject;
		next.gameObject.SetActive (false);
		// The tram and the stop share z 0, so the stop runs at once. The doors open, the
		// passengers appear, the stop camera replaces the drive camera, and the slider and the
		// stop's marker go off.
		Host.Run (0.1f);
		Assert.True (Logged ("door animation: Play open") && Logged ("door2 animation: Play open"));
		Assert.True (passengers [0].activeSelf && passengers [1].GetComponent<hoMove> ().enabled);
		Assert.True (stopCamera.activeSelf);
		Assert.False (driveCamera.activeSelf || slider.activeSelf || stop.transform.GetChild (0).gameObject.activeSelf);
		// The tram is still stopped at 2.95 s and driving again by 3.05 s, so the stop lasts about
		// 3 s. After that the next stop is on and the passengers are hidden.
		Host.Run (2.85f);
		Assert.True (stopCamera.activeSelf);
		Host.Run (0.1f);
		Assert.True (driveCamera.activeSelf && slider.activeSelf && next.gameObject.activeSelf);
		Assert.False (stopCamera.activeSelf || passengers [0].activeSelf);
		Host.Frame ();
		Assert.False (stop.gameObject.activeSelf);
		Assert.Null (Application.loadedLevelName);
	}

	[Fact]
	public void AStopRunsOnceWhileTheTramStaysInIt ()
	{
		MakeTram (0);
		MakeStop ("Stop 1", 0).NextObjective = Make ("Stop 2");
		Host.Run (3.1f);
		Assert.True (driveCamera.activeSelf && slider.activeSelf);
		slider.GetComponent<Slider> ().value = 0.5f;
		Host.Frame ();
		// The throttle keeps 0.5 a frame later, so the stop, still overlapped, did not run a
		// second time.
		Assert.Equal (0.5f, slider.GetComponent<Slider> ().value);
	}

	[Fact]
	public void StoppingAtTheLastStopCompletesTheLevel ()
	{
		MakeTram (0);
		MakeStop ("PickPoint", 0);
		// A stop with no next objective completes the level: levelState is still empty at 5.2 s,
		// then completed with GameOver loaded by 5.4 s.
		Host.Run (5.2f);
		Assert.Equal ("", PlayerPrefs.GetString ("levelState"));
		Host.Run (0.2f);
		Assert.Equal ("completed", PlayerPrefs.GetString ("levelState"));
		Assert.Equal ("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void LeavingAStopWithoutStoppingFailsTheLevel ()
	{
		MakeTram (0);
		Make ("Canvas").tag = "canvas";
		MakeStop ("Stop 1", 0);
		// With the throttle at 0.5, the tram does not count as stopped while it is inside the
		// stop.
		slider.GetComponent<Slider> ().value = 0.5f;
		GameObject car = Solid ("Car", 0, 0, 0);
		car.tag = "traffic1";
		Host.Frame ();
		// A traffic car entering and leaving the stop's trigger does not fail the level.
		car.transform.position = new Vector3 (5, 0, 0);
		Host.Frame ();
		Assert.Equal ("", PlayerPrefs.GetString ("levelState"));
		tram.GetComponent<hoMove> ().speed = 10;
		// Speed 10 carries the tram out of the stop, and leaving unstopped fails the level. It
		// shows the missed-objective text, halts the tram and takes the canvas out of FindWithTag.
		// GameOver loads only within 4 s more.
		Host.Run (0.5f);
		Assert.Equal ("falied", PlayerPrefs.GetString ("levelState"));
		Assert.Equal ("You Missed Objective!!!", strip.GetComponentInChildren<TextMesh> ().text);
		Assert.False (tram.GetComponent<hoMove> ().enabled);
		Assert.Null (GameObject.FindWithTag ("canvas"));
		Assert.Null (Application.loadedLevelName);
		Host.Run (4);
		Assert.Equal ("GameOver", Application.loadedLevelName);
	}

	[Theory]
	[InlineData ("Hardle", true, true)]
	[InlineData ("traffic1", true, false)]
	[InlineData ("traffic2", true, false)]
	[InlineData ("buildings", false, true)]
	public void CrashesFailTheLevelOrSound (string tag, bool fails, bool sounds)
	{
		Camera camera = MakeCamera ();
		camera.gameObject.AddComponent<AudioSource> ();
		GameObject tram = Solid ("Tram");
		tram.AddComponent<TramCollision> ();
		CrashSound crash = tram.AddComponent<CrashSound> ();
		crash.Main2dCamera = camera;
		crash.Crashsound = new AudioClip { name = "crash" };
		Solid ("Obstacle").tag = tag;
		// The tram and the obstacle are plain boxes at the origin, so the first frame brings
		// OnCollisionEnter. Hardle fails and sounds, traffic fails silently, and buildings only
		// sound. A fail loads GameOver in that same frame.
		Host.Frame ();
		Assert.Equal (fails ? "falied" : "", PlayerPrefs.GetString ("levelState"));
		Assert.Equal (fails ? "GameOver" : null, Application.loadedLevelName);
		Assert.Equal (sounds, Logged ("Handheld: Vibrate"));
		Assert.Equal (sounds, Logged ("Camera audio: PlayOneShot crash"));
	}

	[Fact]
	public void TrafficSpawnsMovingCarsUntilSixAndThenDestroysTheTemplates ()
	{
		TrafficSpawner spawner = Make ("Traffic").AddComponent<TrafficSpawner> ();
		spawner.traffic_parent = Make ("Traffic Parent");
		spawner.traffic_Object = new[] { Make ("Car"), Make ("Van") };
		spawner.traffic_Object2 = new[] { Make ("Bus"), Make ("Lorry") };
		foreach (GameObject car in new[] { spawner.traffic_Object [0], spawner.traffic_Object [1], spawner.traffic_Object2 [0], spawner.traffic_Object2 [1] }) {
			car.tag = Array.IndexOf (spawner.traffic_Object, car) >= 0 ? "traffic1" : "traffic2";
			car.AddComponent<hoMove> ().enabled = false;
		}
		// Counts clones of a tag, meaning tagged objects under traffic_parent; the templates have
		// no parent.
		Func<string, int> clones = tag => Array.FindAll (GameObject.FindGameObjectsWithTag (tag), car => car.transform.parent == spawner.traffic_parent.transform).Length;
		// One clone of each tag exists by 1.1 s, with hoMove enabled. A second traffic1 appears by
		// 11.1 s and a second traffic2 by 16.1 s. Five traffic1 exist by 46.1 s, with their
		// templates destroyed, and there are no more by 66.1 s.
		Host.Run (1.1f);
		Assert.Equal (1, clones ("traffic1"));
		Assert.Equal (1, clones ("traffic2"));
		Assert.True (spawner.traffic_parent.transform.GetChild (0).GetComponent<hoMove> ().enabled);
		Host.Run (10);
		Assert.Equal (2, clones ("traffic1"));
		Assert.Equal (1, clones ("traffic2"));
		Host.Run (5);
		Assert.Equal (2, clones ("traffic2"));
		Host.Run (30);
		Assert.Equal (5, clones ("traffic1"));
		Assert.False (spawner.traffic_Object [0] || spawner.traffic_Object [1]);
		Host.Run (20);
		Assert.Equal (5, clones ("traffic1"));
	}

	[Fact]
	public void ObjectivesReachTheLevelManagerAndTheLastCompletesTheLevel ()
	{
		PlayerPrefs.SetInt ("level", 1);
		GameObject manager = Make ("LevelManager");
		GameObject timer = Make ("Timer");
		manager.AddComponent<LevelManager> ().timer_ = timer;
		GameObject level = Make ("Level 1", manager);
		level.AddComponent<Level> ();
		GameObject first = Make ("Objective A", level), last = Make ("Objective B", level);
		first.AddComponent<BoxCollider> ().isTrigger = true;
		first.AddComponent<LevelObject> ();
		last.AddComponent<LevelObject> ().isLastObjective = true;
		Host.Frame ();
		// The tram box is made after the first frame, so it enters the objective's trigger on the
		// second frame.
		Solid ("Tram");
		Host.Frame ();
		Assert.True (Logged ("objectiveTriggerCallBack() - objective Name Objective A"));
		first.GetComponent<LevelObject> ().ObjectiveCompleted ();
		Host.Frame ();
		Assert.True (Logged ("ObjectiveCompletedCallBack() - objective Name Objective A"));
		// The completed objective is destroyed by the next frame, while the timer stays on and the
		// level is not yet complete.
		Assert.False (first);
		Assert.True (timer.activeSelf);
		Assert.Equal ("", PlayerPrefs.GetString ("levelState"));
		last.GetComponent<LevelObject> ().ObjectiveCompleted ();
		// The last objective stops the timer and stores completed in the same call. GameOver loads
		// between 0.9 and 1.1 s later.
		Assert.False (timer.activeSelf);
		Assert.Equal ("completed", PlayerPrefs.GetString ("levelState"));
		Host.Run (0.9f);
		Assert.Null (Application.loadedLevelName);
		Host.Run (0.2f);
		Assert.Equal ("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void AFailedLevelLoadsGameOver ()
	{
		PlayerPrefs.SetInt ("level", 1);
		GameObject manager = Make ("LevelManager");
		manager.AddComponent<LevelManager> ().timer_ = Make ("Timer");
		Make ("Level 1", manager);
		Host.Frame ();
		manager.GetComponent<LevelManager> ().levelFailed (null);
		Host.Frame ();
		Assert.Equal ("falied", PlayerPrefs.GetString ("levelState"));
		Assert.Equal ("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void EnvironmentFollowsTheLevel ()
	{
		Environment environment = Make ("Environment").AddComponent<Environment> ();
		environment.mainLight = Make ("Light");
		environment.skydome = Make ("Skydome");
		environment.mainLight.SetActive (false);
		Environment.EnvironmentStates? raised = null;
		Action<Environment.EnvironmentStates> listener = state => raised = state;
		Environment.EnvoirnmentStateChangeEvent += listener;
		Host.Frame ();
		// The first frame turns the light, the skydome and fog on. Level 5 gives nightFoggy: the
		// light and skydome go off, fog stays on, and the event is raised.
		Assert.True (environment.mainLight.activeSelf && environment.skydome.activeSelf && RenderSettings.fog);
		PlayerPrefs.SetInt ("level", 5);
		environment.SetEnvoinmentAccordingToLevel ();
		Assert.False (environment.mainLight.activeSelf || environment.skydome.activeSelf);
		Assert.True (RenderSettings.fog);
		Assert.Equal (Environment.EnvironmentStates.nightFoggy, raised);
		raised = null;
		PlayerPrefs.SetInt ("level", 11);
		environment.SetEnvoinmentAccordingToLevel ();
		// The listener is removed before the asserts, because the event is static and would
		// outlive this test if an assert threw first.
		Environment.EnvoirnmentStateChangeEvent -= listener;
		Assert.Null (raised);
		Assert.Equal (Environment.EnvironmentStates.nightFoggy, Environment.CurrentEnvironment);
	}

	[Fact]
	public void ObjectiveTextGoesOnTheStrip ()
	{
		MakeTram (-10);
		TextMesh text = strip.GetComponentInChildren<TextMesh> ();
		text.text = "old";
		PlayerPrefs.SetInt ("level", 2);
		Make ("Strip Level 2").AddComponent<ShowObjectiveStrip> ().ObjectiveStrip_Dialogue = strip;
		Host.Frame ();
		// With level 2 stored, the strip keeps its old text; with level 1, a ShowObjectiveStrip
		// writes Go.
		Assert.Equal ("old", text.text);
		PlayerPrefs.SetInt ("level", 1);
		Make ("Strip Level 1").AddComponent<ShowObjectiveStrip> ().ObjectiveStrip_Dialogue = strip;
		Host.Frame ();
		Assert.Equal ("Go", text.text);
		// The stop at z 10 is clear of the tram at −10, yet its objective text reaches the strip
		// on its first frame.
		MakeStop ("Stop 1", 10);
		Host.Frame ();
		Assert.Equal ("Stop at Stop 1", text.text);
	}
}
