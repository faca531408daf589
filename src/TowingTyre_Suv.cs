using UnityEngine;

public class TowingTyre_Suv : MonoBehaviour {
	
	
	public VehicleControl drive_Controller;

	// Update is called once per frame
	void Update () {
	
		// Spins 5 degrees per frame about X, only while hudSpeed is exactly 1.
		if(drive_Controller.hudSpeed ==1)
		{
			gameObject.transform.Rotate(new Vector3(5, 0f, 0f));
		}
		
	}
}
