/*
 * Turns a 0–1 UI slider into discrete tram speeds through hoMove.ChangeSpeed, and mirrors the
 * slider on a numeric speedometer and a scaled bar. The tram sound is active only while the slider
 * is above zero. CameraSwitch cycles through the cameras array one at a time.
 */
using UnityEngine;
using UnityEngine.UI;


public class GamePlay : MonoBehaviour
{
	public GameObject[] cameras;
	int currentIndex;
	bool FirstTime ;
	public GameObject Tram;
	public Text SpeedoMeter;
	int speedoMeterValue;
	float ActualSpeed;
	public GameObject Bar;
	public GameObject Sliderr;
	public GameObject TramSound;


	// Use this for initialization

	void Start ()
	{
      
		currentIndex = 0;
		FirstTime = false;
		Sliderr.GetComponent<Slider>().value = 0f; 
	}
	/// <summary>
	/// The first call activates cameras[0] without advancing. Each later call turns off the
	/// previous camera and turns on the next. Going past the end turns off every camera except
	/// index 0 and returns to 0, so three cameras go 0, 1, 2, 0.
	/// </summary>
	public void CameraSwitch(){
		if (FirstTime) {
			currentIndex++;
		}
		if (currentIndex < cameras.Length) {

			if (currentIndex > 0) {
				cameras [currentIndex - 1].SetActive (false);
			}
			cameras [currentIndex].SetActive (true);
			FirstTime = true;
			Debug.Log ("inside");
		} else {

			for (int i = 1; i < cameras.Length; i++) {
				cameras [i].gameObject.SetActive (false);
			}
			currentIndex = 0;
			cameras [currentIndex].SetActive (true);
		}

		Debug.Log ("Current_Index" + currentIndex);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Sliderr.activeInHierarchy) {
			float speedValue = Sliderr.GetComponent<Slider>().value;
			
			// The speed tiers are: exactly 0 gives speed 0 and silence, (0, 0.4) gives 3, [0.4,
			// 0.7) gives 6, and [0.7, 1] gives 10.
			if (speedValue == 0) {
				Tram.GetComponent<hoMove> ().ChangeSpeed (0);
				TramSound.SetActive(false);
			} else if (speedValue > 0 && speedValue < 0.4) {
				Tram.GetComponent<hoMove> ().ChangeSpeed (3);
				TramSound.SetActive(true);
			} else if (speedValue >= 0.4 && speedValue < 0.7) {
				Tram.GetComponent<hoMove> ().ChangeSpeed (6);
				TramSound.SetActive(true);
			} else if (speedValue >= 0.7 && speedValue <= 1) {
				Tram.GetComponent<hoMove> ().ChangeSpeed (10);
				TramSound.SetActive(true);
			}
			// The display runs 0–120 and rounds up. For example, 0.5 shows "60" and 0.33 gives
			// 39.6, which shows "40".
			ActualSpeed = speedValue * 120;
			speedoMeterValue = (int)Mathf.Ceil (ActualSpeed);
			SpeedoMeter.text = speedoMeterValue.ToString ();
			Bar.transform.localScale = new Vector3 (speedValue, 1, 1);
		}
	}
}
