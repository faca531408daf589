using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test builds a small scene on the stand-in engine and runs its frames; what the game and the
/// stand-ins print is kept in the log.
/// </summary>
public abstract class SceneTest
{
	readonly StringWriter log = new StringWriter ();

	protected SceneTest ()
	{
		Host.Clear ();
		Console.SetOut (log);
	}

	protected bool Logged (string text)
	{
		return log.ToString ().Contains (text);
	}

	protected static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject (name);
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	protected static GameObject Solid (string name, float x = 0, float y = 0, float z = 0, bool trigger = false)
	{
		GameObject go = Make (name, null, x, y, z);
		go.AddComponent<BoxCollider> ().isTrigger = trigger;
		return go;
	}

	// 10 units before the scene, looking along +z.
	protected static Camera MakeCamera (string tag = "Untagged")
	{
		GameObject go = Make ("Camera", null, 0, 0, -10);
		go.tag = tag;
		return go.AddComponent<Camera> ();
	}

	protected static Vector3 At (Camera cam, GameObject target)
	{
		return cam.WorldToScreenPoint (target.transform.position);
	}

	// Mouse button 0 goes down at one screen point and up at another, a frame each.
	protected static void Click (Vector3 press, Vector3 release)
	{
		Input.mousePosition = press;
		Input.mouseHeld = true;
		Host.Frame ();
		Input.mousePosition = release;
		Input.mouseHeld = false;
		Host.Frame ();
	}

	// One frame with one touch on the target.
	protected static void TouchAt (Camera cam, GameObject target, TouchPhase phase, int finger = 0)
	{
		Input.touches = new[] { new Touch { position = At (cam, target), phase = phase, fingerId = finger } };
		Host.Frame ();
		Input.touches = new Touch[0];
	}

	protected static GameObject Button (string name, float x = 0, float y = 0)
	{
		GameObject button = Solid (name, x, y);
		button.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = name };
		button.AddComponent<DialogButton> ();
		return button;
	}
}
