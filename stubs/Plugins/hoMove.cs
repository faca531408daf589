// Stand-in for the hoMove waypoint mover: no waypoints; it moves its object along its forward
// direction at speed units per second while enabled.
using UnityEngine;

public class hoMove : MonoBehaviour {
	public float speed;

	public void ChangeSpeed (float value) {
		speed = value;
	}

	public void Pause () {
		enabled = false;
	}

	void Update () {
		transform.position += transform.forward * speed * Time.deltaTime;
	}
}
