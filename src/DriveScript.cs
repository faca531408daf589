using UnityEngine;

/// <summary>
/// The truck's drive. While the engine runs (engineStart 1), raceOn is set and the brake is off, it
/// moves the truck along its forward at accelerator (+1 forward, -1 reverse) times speed per second.
/// </summary>
public class DriveScript : MonoBehaviour {
	public int engineStart;
	public float accelerator;
	public bool raceOn;
	public float speed = 10;
	bool breakOn;

	public void applyBreak () {
		breakOn = true;
	}

	public void releaseBreak () {
		breakOn = false;
	}

	void Update () {
		if (engineStart == 1 && raceOn && !breakOn) {
			transform.position += transform.forward * accelerator * speed * Time.deltaTime;
		}
	}
}
