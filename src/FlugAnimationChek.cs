using UnityEngine;

public class FlugAnimationChek : MonoBehaviour {


	public GameObject flug;

	
	// Update is called once per frame
	void Update () {
	
		// Once the clip ends, shows flug and hides the parent, which also stops this script.
		if(!gameObject.animation.isPlaying){


			flug.SetActive(true);
			gameObject.transform.parent.gameObject.SetActive(false);
			
		}

	}
}
