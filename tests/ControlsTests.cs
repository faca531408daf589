using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The touch and mouse controls: DialogButton, BtnScript, ExitDialouge, JoyStick and
/// ScrollerDragScript.
/// </summary>
public class ControlsTests : SceneTest
{
	/// <summary>
	/// Holds the DialogButton event names in the order they fire. xUnit makes a new instance of the
	/// test class for each test, so the list starts empty every time.
	/// </summary>
	readonly List<string> events = new List<string> ();

	DialogButton MakeDialogButton ()
	{
		DialogButton button = Button ("Button").GetComponent<DialogButton> ();
		button.TouchBegin_Click_Event += go => events.Add ("begin");
		button.TouchDown_Click_Event += go => events.Add ("down");
		button.TouchCancel_Click_Event += go => events.Add ("cancel");
		// Advance one frame with no input, so the button has its first frame before the test
		// presses it.
		Host.Frame ();
		return button;
	}

	[Fact]
	public void DialogButtonClicksOnAPressAndReleaseOnIt ()
	{
		Camera camera = MakeCamera ("HUDCamera");
		DialogButton button = MakeDialogButton ();
		Vector3 on = At (camera, button.gameObject), off = on + new Vector3 (100, 0, 0);
		Input.mousePosition = on;
		Input.mouseHeld = true;
		// After 0.2 s held, only begin has fired, and the button has shrunk below 0.9 while
		// pressed.
		Host.Run (0.2f);
		Assert.Equal (new[] { "begin" }, events);
		Assert.True (button.transform.localScale.x < 0.9f);
		Input.mouseHeld = false;
		// Releasing on the button fires down and then cancel, and within 0.5 s the scale is back
		// to 1, to three decimals.
		Host.Run (0.5f);
		Assert.Equal (new[] { "begin", "down", "cancel" }, events);
		Assert.Equal (1, button.transform.localScale.x, 3);

		events.Clear ();
		// Pressing on the button and releasing off it fires only begin, with neither down nor
		// cancel.
		Click (on, off);
		Assert.Equal (new[] { "begin" }, events);
		events.Clear ();
		// A disabled button gives no begin on the press, yet releasing on it still fires down and
		// cancel.
		button.SetDisable (true);
		Click (on, on);
		Assert.Equal (new[] { "down", "cancel" }, events);
		events.Clear ();
		// After SetActive (false), neither the press nor the release fires anything.
		button.SetActive (false);
		Click (on, on);
		Assert.Empty (events);
	}

	[Fact]
	public void DialogButtonTakesTouchesOnAndroid ()
	{
		// On Android the button follows Input.touches: a Began touch on it fires begin, and an
		// Ended touch fires down and then cancel.
		Application.platform = RuntimePlatform.Android;
		Camera camera = MakeCamera ("HUDCamera");
		DialogButton button = MakeDialogButton ();
		TouchAt (camera, button.gameObject, TouchPhase.Began);
		Assert.Equal (new[] { "begin" }, events);
		TouchAt (camera, button.gameObject, TouchPhase.Ended);
		Assert.Equal (new[] { "begin", "down", "cancel" }, events);
	}

	[Fact]
	public void DialogButtonScalesToTheScreensAspect ()
	{
		Screen.width = 1280;
		Screen.height = 720;
		MakeCamera ("HUDCamera");
		GameObject button = Button ("Button", 2, 1);
		button.GetComponent<DialogButton> ().Reset ();
		Host.Frame ();
		// At 1280 by 720, the x scale and the x position grow by the same factor: 2 × 1.0667 ≈
		// 2.1333. The y scale and y position both stay 1.
		Assert.Equal (1.0667f, button.transform.localScale.x, 3);
		Assert.Equal (1, button.transform.localScale.y);
		Assert.Equal (2.1333f, button.transform.position.x, 3);
		Assert.Equal (1, button.transform.position.y);
	}

	[Fact]
	public void BtnScriptShowsThePressSpriteWhileHeld ()
	{
		Camera camera = MakeCamera ("MainCamera");
		GameObject button = Solid ("Button");
		SpriteRenderer render = button.AddComponent<SpriteRenderer> ();
		BtnScript script = button.AddComponent<BtnScript> ();
		script.normalBtnSprite = new Sprite ();
		script.pressBtnSprite = new Sprite ();
		Vector3 on = At (camera, button), off = on + new Vector3 (100, 0, 0);
		Input.mousePosition = off;
		Input.mouseHeld = true;
		Host.Frame ();
		// A press off the button leaves the sprite untouched, so it is still null.
		Assert.Null (render.sprite);
		Input.mouseHeld = false;
		Host.Frame ();
		Input.mousePosition = on;
		Input.mouseHeld = true;
		Host.Frame ();
		Assert.Same (script.pressBtnSprite, render.sprite);
		// Releasing shows the normal sprite even when the pointer has moved off the button first.
		Input.mousePosition = off;
		Input.mouseHeld = false;
		Host.Frame ();
		Assert.Same (script.normalBtnSprite, render.sprite);
	}

	[Fact]
	public void ExitDialougeShowsHidesAndAnswers ()
	{
		Camera camera = MakeCamera ("HUDCamera");
		GameObject dialog = Make ("Exit Dialouge");
		Animation animation = dialog.AddComponent<Animation> ();
		animation.AddClip (new AnimationClip { length = 0.5f, functionName = "DialougeShown" }, "show");
		animation.AddClip (new AnimationClip { length = 0.5f, functionName = "DialougeHidden" }, "hide");
		ExitDialouge exit = dialog.AddComponent<ExitDialouge> ();
		exit.showClipName = "show";
		exit.hideClipName = "hide";
		exit.yes = Button ("Yes", 2).GetComponent<DialogButton> ();
		exit.no = Button ("No", -2).GetComponent<DialogButton> ();
		Host.Frame ();
		exit.hide ();
		// Hide before Show plays no hide clip. The search leaves out the object name, so a hide
		// played on any object would fail this check.
		Assert.False (Logged ("animation: Play hide"));
		exit.Show ();
		Assert.True (Logged ("Exit Dialouge animation: Play show"));
		// Run 0.6 s so the 0.5 s show clip has ended before hide is called.
		Host.Run (0.6f);
		exit.hide ();
		Assert.True (Logged ("Exit Dialouge animation: Play hide"));
		// Tapping No deactivates the dialog without quitting, and tapping Yes sets Host.quit.
		Click (At (camera, exit.no.gameObject), At (camera, exit.no.gameObject));
		Assert.False (dialog.activeSelf);
		Assert.False (Host.quit);
		Click (At (camera, exit.yes.gameObject), At (camera, exit.yes.gameObject));
		Assert.True (Host.quit);
	}

	JoyStick MakeJoyStick (Camera camera)
	{
		GameObject handle = Solid ("Handle");
		JoyStick stick = handle.AddComponent<JoyStick> ();
		stick.cameraObject = camera.gameObject;
		Host.Frame ();
		return stick;
	}

	[Fact]
	public void JoyStickFollowsTheDragWithinItsRadius ()
	{
		Camera camera = MakeCamera ();
		JoyStick stick = MakeJoyStick (camera);
		Input.mousePosition = At (camera, stick.gameObject);
		Input.mouseHeld = true;
		Host.Frame ();
		Input.mousePosition = camera.WorldToScreenPoint (new Vector3 (2, 0, 0));
		Host.Frame ();
		Assert.Equal (2, stick.transform.position.x, 3);
		// Dragged to x = 5, the handle stops at 3 units. GetPosition then reports 1 on x, which is
		// 3 divided by that limit of 3.
		Input.mousePosition = camera.WorldToScreenPoint (new Vector3 (5, 0, 0));
		Host.Frame ();
		Assert.Equal (3, stick.transform.position.x, 3);
		Assert.Equal (1, stick.GetPosition ().x, 3);
		// Releasing the mouse sends the handle back to the origin.
		Input.mouseHeld = false;
		Host.Frame ();
		Assert.Equal (0, stick.transform.position.x);
	}

	[Fact]
	public void JoyStickFollowsOnlyItsOwnFingerOnAndroid ()
	{
		Application.platform = RuntimePlatform.Android;
		Camera camera = MakeCamera ();
		JoyStick stick = MakeJoyStick (camera);
		GameObject target = Make ("Target", null, 2, 0, 0);
		TouchAt (camera, stick.gameObject, TouchPhase.Began, 0);
		// Finger 1 moving onto the target leaves the stick alone. Only finger 0, which began on
		// the stick, drags it to x = 2, and finger 0's Ended phase sends it back to 0.
		TouchAt (camera, target, TouchPhase.Moved, 1);
		Assert.Equal (0, stick.transform.position.x);
		TouchAt (camera, target, TouchPhase.Moved, 0);
		Assert.Equal (2, stick.transform.position.x, 3);
		TouchAt (camera, target, TouchPhase.Ended, 0);
		Assert.Equal (0, stick.transform.position.x);
	}

	[Fact]
	public void ScrollerMovesUpAndDownWithinItsLimits ()
	{
		Camera camera = MakeCamera ();
		GameObject scroller = Make ("Scroller");
		scroller.tag = "Scroller";
		ScrollerDragScript drag = scroller.AddComponent<ScrollerDragScript> ();
		drag.cameraObject = camera.gameObject;
		Host.Frame ();
		Input.mousePosition = At (camera, scroller);
		Input.mouseHeld = true;
		// Each y is checked against y clamped to ±0.5: 0.7 gives 0.5, −0.7 gives −0.5, and x stays
		// 0 throughout.
		foreach (float y in new[] { 0, 0.3f, 0.7f, 0.1f, -0.3f, -0.7f }) {
			Input.mousePosition = camera.WorldToScreenPoint (new Vector3 (0, y, 0));
			Host.Frame ();
			Assert.Equal (Mathf.Clamp (y, -0.5f, 0.5f), scroller.transform.localPosition.y, 3);
			Assert.Equal (0, scroller.transform.localPosition.x);
		}
		Input.mouseHeld = false;
		Host.Frame ();
		// Reset puts the scroller back at the local origin.
		drag.Reset ();
		Assert.Equal (Vector3.zero, scroller.transform.localPosition);
	}
}
