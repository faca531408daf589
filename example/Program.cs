// The host's part for the tram game: builds its two scenes in code, with the real classes of src/, the
// way the editor's scene files would hold them, and runs their frames on the stand-in engine. Art is
// blank placeholders: sprites and clips with names only.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	const string usage = "commands: throttle V (0 to 1) | wait S (seconds) | tap NAME | camera | quit";
	static Camera sceneCamera;
	static GameObject tram;
	static Text speedometer;
	static Slider throttle;
	static GamePlay gamePlay;

	static void Main (string[] args)
	{
		int level = 1;
		if (args.Length > 0 && !int.TryParse (args [0], out level)) {
			Console.WriteLine ("usage: dotnet run --project example -- [level]");
			return;
		}
		Host.Register ("GamePlay", BuildGamePlay);
		Host.Register ("GameOver", BuildGameOver);
		// As the level-selection screen stores a level it lets the player pick.
		PlayerPrefs.SetInt ("level", level);
		PlayerPrefs.SetInt ("UnlockedLevel", level);
		// The first frame builds the scene, the second starts it.
		Application.LoadLevel ("GamePlay");
		Host.Frame ();
		Host.Frame ();
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string command = words.Length > 0 ? words [0] : "";
			string argument = words.Length > 1 ? words [1].Trim () : "";
			float number;
			bool isNumber = float.TryParse (argument, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
			GameObject target = command == "tap" && argument != "" ? GameObject.Find (argument) : null;
			if (command == "quit") {
				break;
			} else if (command == "throttle" && isNumber && number >= 0 && number <= 1 && throttle) {
				throttle.value = number;
			} else if (command == "wait" && isNumber && number >= 0) {
				Host.Run (number);
			} else if (target) {
				// A press and a release of the mouse on the object, through the scene's camera.
				Input.mousePosition = sceneCamera.WorldToScreenPoint (target.transform.position);
				Input.mouseHeld = true;
				Host.Frame ();
				Input.mouseHeld = false;
				Host.Frame ();
			} else if (command == "camera" && gamePlay) {
				gamePlay.CameraSwitch ();
			} else {
				Console.WriteLine (usage);
				continue;
			}
			Console.WriteLine ("scene {0} | speedometer {1} | tram z {2} | level {3} | levelState {4} | UnlockedLevel {5}",
				Application.loadedLevelName, speedometer ? speedometer.text : "-",
				tram ? tram.transform.position.z.ToString ("0.00", CultureInfo.InvariantCulture) : "-",
				PlayerPrefs.GetInt ("level"), PlayerPrefs.GetString ("levelState"), PlayerPrefs.GetInt ("UnlockedLevel"));
		}
	}

	static void BuildGamePlay ()
	{
		GameObject mainCamera = Make ("Main Camera", null, 0, 5, -10);
		mainCamera.tag = "MainCamera";
		sceneCamera = mainCamera.AddComponent<Camera> ();
		mainCamera.AddComponent<AudioSource> ();
		GameObject stopCamera = Make ("Stop Camera", null, 5, 5, -10);
		stopCamera.AddComponent<Camera> ();
		stopCamera.SetActive (false);

		tram = Make ("Tram");
		tram.tag = "tram";
		Box (tram, 2, 4, false);
		tram.AddComponent<hoMove> ();
		tram.AddComponent<TramCollision> ();
		CrashSound crash = tram.AddComponent<CrashSound> ();
		crash.Main2dCamera = sceneCamera;
		crash.Crashsound = new AudioClip { name = "crash" };
		Clip (Make ("door", tram, -1, 0, 1), "door open", 1);
		Clip (Make ("door2", tram, 1, 0, 1), "door open", 1);

		GameObject canvas = Make ("Canvas");
		canvas.tag = "canvas";
		GameObject slider = Make ("Throttle", canvas);
		throttle = slider.AddComponent<Slider> ();
		speedometer = Make ("Speedometer", canvas).AddComponent<Text> ();
		GameObject tramSound = Make ("Tram Sound");
		tramSound.AddComponent<AudioSource> ().clip = new AudioClip { name = "tram" };

		gamePlay = Make ("GamePlay").AddComponent<GamePlay> ();
		gamePlay.cameras = new[] { mainCamera, stopCamera };
		gamePlay.Tram = tram;
		gamePlay.SpeedoMeter = speedometer;
		gamePlay.Bar = Make ("Bar", canvas);
		gamePlay.Sliderr = slider;
		gamePlay.TramSound = tramSound;

		Environment environment = Make ("Environment").AddComponent<Environment> ();
		environment.mainLight = Make ("Light");
		environment.skydome = Make ("Skydome");

		GameObject strip = Make ("Objective Strip");
		Clip (strip, "strip show", 2);
		Make ("Objective Strip Text", strip).AddComponent<TextMesh> ();

		// Each level is a row of stops ahead of the tram; each stop turns on the next.
		GameObject levels = Make ("LevelManager");
		levels.AddComponent<LevelManager> ().timer_ = Make ("Timer");
		string[][] stops = { new[] { "Stop 1", "PickPoint" }, new[] { "Stop 1", "Stop 2" } };
		for (int l = 0; l < stops.Length; l++) {
			GameObject level = Make ("Level " + (l + 1), levels);
			level.AddComponent<Level> ();
			PickDropManager previous = null;
			for (int i = 0; i < stops [l].Length; i++) {
				float z = 15 * (i + 1);
				GameObject stop = Make (stops [l] [i], level, 0, 0, z);
				Box (stop, 4, 6, true);
				Make ("Marker", stop, 0, 3, 0);
				PickDropManager pickDrop = stop.AddComponent<PickDropManager> ();
				pickDrop.Tram = tram;
				pickDrop.childs = new[] { Walker ("Passenger", -3, z, 1, null), Walker ("Passenger", 3, z, 1, null) };
				pickDrop.Slider_Obj = slider;
				pickDrop.OldCam = mainCamera;
				pickDrop.NewCam = stopCamera;
				pickDrop.ObjectiveStrip = strip;
				pickDrop.ObjectiveText = "Stop at " + stop.name;
				if (previous) {
					previous.NextObjective = stop;
					pickDrop.PreviousObjective = previous.gameObject;
					stop.SetActive (false);
				}
				previous = pickDrop;
			}
		}

		// The traffic templates wait on a lane beside the tram's.
		TrafficSpawner traffic = Make ("Traffic").AddComponent<TrafficSpawner> ();
		traffic.traffic_parent = Make ("Traffic Parent");
		traffic.traffic_Object = new[] { Walker ("Car", 6, -10, 8, "traffic1"), Walker ("Van", 6, -20, 8, "traffic1") };
		traffic.traffic_Object2 = new[] { Walker ("Bus", 6, -30, 8, "traffic2"), Walker ("Lorry", 6, -40, 8, "traffic2") };
	}

	static void BuildGameOver ()
	{
		GameObject camera = Make ("HUD Camera", null, 0, 0, -10);
		camera.tag = "HUDCamera";
		sceneCamera = camera.AddComponent<Camera> ();
		FinalSceneScript final = Make ("Final Scene").AddComponent<FinalSceneScript> ();
		final.next = Button ("Next", 2);
		final.restart = Button ("Restart", 0);
		final.mainMenu = Button ("Main Menu", -2);
		final.CompleteText = Make ("Level Complete Text");
		final.CompleteText.SetActive (false);
		final.overText = Make ("Level Failed Text");
		final.overText.SetActive (false);
		final.RateUs = Make ("Rate Us");
		final.RateUs.SetActive (false);
		final.GameOver = Make ("Game Over Panel");
		final.removeAds = Make ("Remove Ads", null, 3, 2, 0);
	}

	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject (name);
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static void Box (GameObject go, float width, float length, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider> ();
		box.size = new Vector3 (width, 2, length);
		box.isTrigger = trigger;
	}

	static void Clip (GameObject go, string clip, float length)
	{
		go.AddComponent<Animation> ().AddClip (new AnimationClip { length = length }, clip);
	}

	// A passenger or a traffic template: it moves with its hoMove once that is turned on.
	static GameObject Walker (string name, float x, float z, float speed, string tag)
	{
		GameObject go = Make (name, null, x, 0, z);
		hoMove move = go.AddComponent<hoMove> ();
		move.speed = speed;
		move.enabled = false;
		if (tag == null) {
			go.SetActive (false);
		} else {
			go.tag = tag;
			Box (go, 2, 4, false);
		}
		return go;
	}

	static GameObject Button (string name, float x)
	{
		GameObject button = Make (name, null, x, -2, 0);
		button.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = name };
		button.AddComponent<BoxCollider> ();
		button.AddComponent<DialogButton> ();
		return button;
	}
}
