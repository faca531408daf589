// Stand-in for Unity 4's cameras, sound, pictures, text and animation (a plain stand-in, not Unity
// rebuilt): nothing is drawn or heard; sound, vibration, animation and shown text each print one line.
using System.Collections.Generic;

namespace UnityEngine
{
	// Orthographic, looking along +z from its position.
	public class Camera : Behaviour {
		const float orthographicSize = 5;

		// The active camera tagged "MainCamera".
		public static Camera main {
			get {
				GameObject go = Host.Active ().Find (o => o.tag == "MainCamera" && o.GetComponent<Camera> ());
				return go ? go.GetComponent<Camera> () : null;
			}
		}

		float unit { get { return orthographicSize * 2 / Screen.height; } }

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3 (c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3 ((position.x - c.x) / unit + Screen.width / 2f, (position.y - c.y) / unit + Screen.height / 2f, position.z - c.z);
		}

		public Ray ScreenPointToRay (Vector3 position) {
			return new Ray (ScreenToWorldPoint (new Vector3 (position.x, position.y, 0)), new Vector3 (0, 0, 1));
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;

		public void Play () {
			Debug.Log (name + " audio: Play " + (clip ? clip.name : "nothing") + (loop ? ", looped" : ""));
		}

		public void Stop () {
			Debug.Log (name + " audio: Stop");
		}

		public void PlayOneShot (AudioClip clip) {
			Debug.Log (name + " audio: PlayOneShot " + clip.name);
		}
	}

	public static class Handheld {
		public static void Vibrate () {
			Debug.Log ("Handheld: Vibrate");
		}
	}

	public static class RenderSettings {
		public static bool fog;
	}

	public class Sprite : Object {
		public Rect rect, textureRect;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		string shown;

		public string text {
			get { return shown; }
			set {
				shown = value;
				Debug.Log (name + " shows: " + value);
			}
		}
	}

	public class AnimationClip : Object {
		public float length;
		// The function called on the object when the clip ends, if any.
		public string functionName;
	}

	public class Animation : Behaviour {
		readonly List<AnimationClip> clips = new List<AnimationClip> ();
		AnimationClip playing;
		float end;

		public bool isPlaying { get { return playing != null; } }

		public void AddClip (AnimationClip clip, string newName) {
			clip.name = newName;
			clips.Add (clip);
		}

		// Plays the first clip.
		public void Play () {
			Play (clips.Count > 0 ? clips [0].name : null);
		}

		public void Play (string animation) {
			Debug.Log (name + " animation: Play " + animation);
			playing = clips.Find (c => c.name == animation);
			if (playing != null) end = Time.time + playing.length;
		}

		internal override void Tick () {
			if (playing == null || Time.time < end - 0.0001f || !gameObject.activeInHierarchy) return;
			string function = playing.functionName;
			playing = null;
			if (function != null) gameObject.SendMessage (function);
		}
	}
}
