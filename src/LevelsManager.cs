using UnityEngine;

public class LevelsManager : MonoBehaviour {

	public GameObject[] LevelNo;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
			MoPubAds.hideBanner();
		}

		for(int i=0; i<LevelNo.Length; i++){
			LevelNo[i].SetActive(false);
		}
		ActivateCurrentLevel ();
	}

	void ActivateCurrentLevel(){

		// The "level" key is 1-based: level 1 activates LevelNo[0]. A value of 0 or one past the
		// array length throws.
		LevelNo [PlayerPrefs.GetInt ("level")-1].SetActive (true); //fetch the gameObject of current level
	}




}
