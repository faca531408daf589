/*
 * Collisions with objects tagged Hardle or buildings vibrate the device and play the crash clip
 * through the camera's audio.
 */
using UnityEngine;

public class CrashSound : MonoBehaviour {


	public Camera Main2dCamera;
	public AudioClip Crashsound;
	void OnCollisionEnter(Collision collision){

		if(collision.gameObject.tag == "Hardle" || collision.gameObject.tag == "buildings"){
			Handheld.Vibrate();
			Main2dCamera.transform.audio.PlayOneShot(Crashsound);
		}

	}
}
