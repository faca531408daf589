using UnityEngine;

/// <summary>
/// The tow vehicle's control; its wheels read hudSpeed.
/// </summary>
public class VehicleControl : MonoBehaviour {
	public float hudSpeed;
}
