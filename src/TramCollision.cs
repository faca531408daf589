/*
 * Any collision with a Hardle, traffic1 or traffic2 object saves the level as failed and loads
 * GameOver at once.
 */
using UnityEngine;
public class TramCollision : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Debug.Log ("start");

	}
	void OnCollisionEnter(Collision col){

		if(col.collider.gameObject.tag.Equals("Hardle")||col.gameObject.tag.Equals("traffic1") ||col.gameObject.tag.Equals("traffic2")){
			Debug.Log ("Overrrrrrrrrrr");
			PlayerPrefs.SetString("levelState","falied");
			PlayerPrefs.Save();
			Application.LoadLevel("GameOver");
		}


	}
}
