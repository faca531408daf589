/*
 * Drives the end-of-level screen from the saved "levelState" and "level" values. A completed level
 * may raise the unlocked level and counts completed plays, which can swap the game-over panel for
 * a rate prompt. A failed level shows the failure text and moves restart into next's place. The
 * buttons reload the gameplay scene, advance the level or open level selection, and ads show on
 * mobile unless removed.
 */
using UnityEngine;

public class FinalSceneScript : MonoBehaviour {

public GameObject CompleteText;
public GameObject overText;
public GameObject next;
public GameObject restart;
public GameObject mainMenu;
public GameObject RateUs;
public GameObject GameOver;
public GameObject removeAds;
	void OnApplicationQuit()
	{
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
		
	}
	
	void OnApplicationPause( bool pauseStatus  ) {
		if(pauseStatus==true)
		{
		
			
			
		}
		else
		{
			
			AGameUtils.initAnalytics();
		
			
			
		}
		
	}
	/// <summary>
	/// Paired with OnDisable so re-enabling the object does not attach the handlers twice; all
	/// three objects need a DialogButton.
	/// </summary>
	void OnEnable()
	{
		next.GetComponent<DialogButton>().TouchDown_Click_Event+=nextButtonAction;
		mainMenu.GetComponent<DialogButton>().TouchDown_Click_Event+=mainmeuButtonAction;
		restart.GetComponent<DialogButton>().TouchDown_Click_Event+=reloadAction;
	}
	void OnDisable()
	{
		next.GetComponent<DialogButton>().TouchDown_Click_Event-=nextButtonAction;
		mainMenu.GetComponent<DialogButton>().TouchDown_Click_Event-=mainmeuButtonAction;
		restart.GetComponent<DialogButton>().TouchDown_Click_Event-=reloadAction;
	}

		// Use this for initialization
		void Start () {
		if (PlayerPrefs.GetString ("levelState") == "completed") {
			Debug.Log("compleeeeeeeeeeeee");
			int nextLevel;
			int level=PlayerPrefs.GetInt("level");
				nextLevel=level+1;
			// The last level wraps: level and nextLevel both become 1, so with UnlockedLevel at 10
			// the comparison below fails and nothing changes.
			if(level==10)
			{
				
				level=1;
				nextLevel=1;
			}
			
			Debug.Log("incremented level:"+nextLevel+" Totoal Unlocked Levels:"+PlayerPrefs.GetInt("UnlockedLevel")+" current Level:"+level);
			Debug.Log("Setting Level number:"+nextLevel);
			// Only finishing the highest unlocked level unlocks more: finishing level 3 with
			// UnlockedLevel 3 stores 4, while replaying level 2 stores nothing.
			if (level==PlayerPrefs.GetInt("UnlockedLevel"))
			{
				PlayerPrefs.SetInt("UnlockedLevel", nextLevel);
			}
			PlayerPrefs.Save();
			}
			Debug.Log(PlayerPrefs.GetString ("levelState")+"pppppppppppppppppppppp");
		// Level 10 has no next level, so restart takes next's position.
		if (PlayerPrefs.GetInt ("level") == 10) {
			next.SetActive (false);
						restart.transform.position=next.transform.position;
		} else {
				next.SetActive(true);
		}
				if(Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer)
				{
							
				  // Ads run only on Android or iPhone and only while the remove-ads value is 0.
				  if(PlayerPrefs.GetInt( MoPubAds._RemoveAdPrefs ) == 0)
				  {
					MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);  
						MoPubAds.showBanner ();
				  }
		
			}

		if (PlayerPrefs.GetString ("levelState") == "completed") {
						CompleteText.SetActive (true);
						// The saved count wins; the static value is only the fallback when nothing
						// is saved.
						GameConstants.gamePlayCount = PlayerPrefs.GetInt ("gameCount", GameConstants.gamePlayCount);
					
						GameConstants.gamePlayCount++;
						PlayerPrefs.SetInt ("gameCount", GameConstants.gamePlayCount);
						PlayerPrefs.Save();
					if(PlayerPrefs.GetString ("rateUsDialog")=="rated"){
							RateUs.SetActive(false);
					}
					else    if (GameConstants.gamePlayCount == 3) {
						GameOver.SetActive(false);
						RateUs.SetActive (true);
						GameConstants.gamePlayCount = 1;
						PlayerPrefs.SetInt ("gameCount", GameConstants.gamePlayCount);
						PlayerPrefs.Save();
				
						Debug.Log ("Insid");
				} 
				}
				if (PlayerPrefs.GetString ("levelState") == "falied") 
				{
					overText.SetActive(true);
					restart.transform.position=next.transform.position;
					next.SetActive(false);
				}
		Debug.Log (GameConstants.gamePlayCount+"Consssssssssssss");
		
	}
		void nextButtonAction(GameObject obj)
		{
			// Advances "level" before reloading so the gameplay scene starts on the next level.
			PlayerPrefs.SetInt ("level", PlayerPrefs.GetInt ("level") + 1);
			PlayerPrefs.Save();
		    Application.LoadLevel ("GamePlay");
		}

		void mainmeuButtonAction(GameObject obj)
		{
			Application.LoadLevel ("Level Selection");
			
		}
		void reloadAction(GameObject obj)
		{
			Application.LoadLevel ("GamePlay");
		}
		// Update is called once per frame
		void Update () {
		// The activeSelf check means SetActive runs once, on the first frame after the remove-ads
		// value becomes 1.
		if(PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs)==1 && removeAds.activeSelf==true)
		{
		removeAds.SetActive(false);
		}
		
		
		}
}
