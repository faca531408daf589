/*
 * Shows the end-of-level results screen and routes its buttons. On Start it reads the PlayerPrefs
 * keys "level" and "levelState", which LevelManager writes, and picks the completed or failed
 * layout from them. On completion it also unlocks the next level. It alternates the stored "endAd"
 * value and shows MoPub ads unless ads were removed. Button handlers are attached through
 * DialogButton events in OnEnable and removed in OnDisable: next raises "level" by one and reloads
 * GamePlay, restart reloads GamePlay, and main menu loads Main.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameOverDialouge : MonoBehaviour
{

	public GameObject next;
	public GameObject restart;
	public GameObject mainMenu;
	public GameObject levelCompleteText;
	public GameObject levelFailText;
	public GameObject normalControls;
	public GameObject craneControls;
	public GameObject common2d;
	public GameObject gameOver;
	public GameObject rateUsDilouge;
	public static event Action resetGameEvent;
	public static event Action MainMenuEvent;
	void OnApplicationQuit ()
	{
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called"); 		
	}
	void OnApplicationPause (bool pauseStatus)
	{
		if (!pauseStatus) {
			AGameUtils.initAnalytics();       
		}
	} 
	// Use this for initialization
	void Start ()
	{
		// Level 10 is the last one, so its next button is hidden. The completed branch below only
		// enables the sprite renderer, so the object stays inactive for level 10.
		if (PlayerPrefs.GetInt ("level") == 10) {
			next.SetActive (false);
		} else {
			next.SetActive (true);
		}


		// Each start swaps "endAd" between "cb" and "mo". Any other stored value, including an
		// unset key, is left unchanged.
		if (PlayerPrefs.GetString ("endAd") == "cb") {
			PlayerPrefs.SetString ("endAd", "mo");
		} else if (PlayerPrefs.GetString ("endAd") == "mo") {
			PlayerPrefs.SetString ("endAd", "cb");
		}
		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) != 1) {
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
			MoPubAds.showBanner ();
		}
		normalControls.SetActive (false);
		craneControls.SetActive (false);
		gameOver.SetActive (false);
		rateUsDilouge.SetActive (false);
		levelCompleteText.SetActive (false);
		levelFailText.SetActive (false);

		// The unlock moves forward only when the finished level is the highest unlocked one. For
		// example, finishing level 3 with UnlockedLevel 3 stores 4, but with UnlockedLevel 5
		// nothing changes.
		if (PlayerPrefs.GetString ("levelState") == "completed") {
			Debug.Log ("compleeeeeeeeeeeee");

			int nextLevel;
			int levelNumber = PlayerPrefs.GetInt ("level");
			nextLevel = levelNumber + 1;
			// Level 10 wraps both numbers to 1, so the unlock test compares 1 with UnlockedLevel.
			if (levelNumber == 10) {
				levelNumber = 1;
				nextLevel = 1;
			}
			Debug.Log ("incremented level:" + nextLevel + " Totoal Unlocked Levels:" + PlayerPrefs.GetInt ("UnlockedLevel") + " current Level:" + levelNumber);
		
			Debug.Log ("Setting Level number:" + nextLevel);
		
			if (levelNumber == PlayerPrefs.GetInt ("UnlockedLevel")) {
				PlayerPrefs.SetInt ("UnlockedLevel", nextLevel);
			}
			PlayerPrefs.Save ();
		
			levelCompleteText.SetActive (true);
		
		
			next.GetComponent<SpriteRenderer> ().enabled = true;
			
		}


		// This has to match, character for character, the string LevelManager.levelFailed stores.
		if (PlayerPrefs.GetString ("levelState") == "falied") {
			Debug.Log ("gameonver dlg failed");
			gameOver.SetActive (true);
			levelCompleteText.SetActive (false);
			// Centres restart horizontally. The world-position assignment below then replaces this
			// position with next's.
			Vector3 tempPos = restart.transform.localPosition;
			tempPos.x = 0;
			restart.transform.localPosition = tempPos;
			levelFailText.SetActive (true);
			next.SetActive (false);
			next.GetComponent<SpriteRenderer> ().enabled = false;

			restart.transform.position = next.transform.position;
		}
	}

	void OnEnable ()
	{
		// These subscriptions are mirrored in OnDisable so the handlers are not left attached to
		// the buttons' events.
		next.GetComponent<DialogButton> ().TouchDown_Click_Event += nextButtonAction;
	
		mainMenu.GetComponent<DialogButton> ().TouchDown_Click_Event += mainmeuButtonAction;
		restart.GetComponent<DialogButton> ().TouchDown_Click_Event += reloadAction;
	}
	private void nextButtonAction (GameObject obj)
	{

		// There is no upper bound here. LevelManager turns this value into a 1-based index into
		// its levels array.
		PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level") + 1);
		PlayerPrefs.Save ();

		Application.LoadLevel ("GamePlay");
	}

	private void reloadAction (GameObject obj)
	{
		Application.LoadLevel ("GamePlay");
	}

	private void restartButtonAction (GameObject obj)
	{
		Application.LoadLevel ("GamePlay");
		
	}

	private void mainmeuButtonAction (GameObject obj)
	{
		Application.LoadLevel ("Main");
	}

	private void levelComplete (GameObject obj)
	{
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnDisable ()
	{
		next.GetComponent<DialogButton> ().TouchDown_Click_Event -= nextButtonAction;
		mainMenu.GetComponent<DialogButton> ().TouchDown_Click_Event -= mainmeuButtonAction;
		restart.GetComponent<DialogButton> ().TouchDown_Click_Event -= reloadAction;
	}
}
