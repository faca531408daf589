/*
 * Takes its children as levels, deactivates all of them, and activates the one matching the
 * 1-based "level" pref. On levelCompletedEvent it hides the timer, records "completed" and loads
 * GameOver after one second. levelFailed records "falied" and loads GameOver straight away. The
 * objective callbacks only log.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {

	public GameObject[] levels;
	public GameObject gameOverDialouge;
	GameObject currentLevel;
	public GameObject timer_;
	void OnApplicationQuit ()
	{
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called"); 
	}
	void OnApplicationPause (bool pauseStatus)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			if (!pauseStatus) {
				AGameUtils.initAnalytics ();  
			}
		}

	}

	// Use this for initialization
	void Start ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			// On mobile the banner is hidden when the remove-ads pref reads 0, which is also what
			// an unset key returns.
			if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
				MoPubAds.hideBanner ();
			}
		}
		Debug.Log ("start called");

		// Child i becomes level number i + 1.
		levels = new GameObject[this.gameObject.transform.childCount];
	
		for (int i = 0; i < transform.childCount; i++) {
		
			levels [i] = this.gameObject.transform.GetChild (i).gameObject;
			levels [i].SetActive (false);
		} 

		ActivateCurrentLevel ();
		

	}



	void OnEnable(){
		Debug.Log ("enabled called");
		Level.levelCompletedEvent += levelComplete;
		LevelObject.Objective_triggered += objectiveTriggerCallBack;
		LevelObject.Objective_Complete += ObjectiveCompletedCallBack;
	}
	
	void ActivateCurrentLevel(){
		
		// Reads "level", the key the results screen writes. A stored 0 or one above the child count
		// indexes outside the array.
		int currentLevelNumber =PlayerPrefs.GetInt("level");
		Debug.Log("activating level number:"+currentLevelNumber);
		currentLevel = levels[currentLevelNumber-1];
		currentLevel.SetActive(true);

	}

	void setArrow(){
	
	
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void objectiveTriggerCallBack(GameObject obj){
		Debug.Log ("LevelManager --> objectiveTriggerCallBack() - objective Name "+obj.name);
	
	}
	void ObjectiveCompletedCallBack(GameObject obj){
		Debug.Log ("LevelManager --> ObjectiveCompletedCallBack() - objective Name "+obj.name);
	}

	public void levelComplete(GameObject obj){
	
		timer_.SetActive (false);
		// GameOverDialouge checks this exact string to show the completed layout.
		PlayerPrefs.SetString ("levelState", "completed");
		Debug.Log ("LevelManager--> levelComplete");
		StartCoroutine (DelayForAnimations ());
	}

	IEnumerator DelayForAnimations ()
	{
		// This uses scaled time, so while Time.timeScale is 0 the scene change never happens.
		yield return new WaitForSeconds (1);
		Application.LoadLevel ("GameOver");
	}
	public void levelFailed(GameObject obj){
		// The pref writes below still run within this same call.
		Application.LoadLevel ("GameOver");
		PlayerPrefs.SetString ("levelState", "falied");
		PlayerPrefs.Save();
	}
	 void OnDisable(){
			Level.levelCompletedEvent -= levelComplete;
			LevelObject.Objective_triggered -= objectiveTriggerCallBack;
			LevelObject.Objective_Complete -= ObjectiveCompletedCallBack;
	}

	public GameObject getCurrentLevel(){
	return currentLevel;
	}
}
