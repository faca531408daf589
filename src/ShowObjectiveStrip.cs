using UnityEngine;

public class ShowObjectiveStrip : MonoBehaviour
{
	public GameObject ObjectiveStrip_Dialogue;
	// Use this for initialization
	void Start ()
	{
		ShowObjectiveStripText ();
	}
	/// <summary>
	/// Only level 1 has objective text; any other level leaves the strip unchanged.
	/// </summary>
	void ShowObjectiveStripText ()
	{
		switch (PlayerPrefs.GetInt("level").ToString()) {

		case "1":
			ObjectiveStrip_Dialogue.transform.GetChild (0).GetComponentInChildren<TextMesh> ().text = "Go";
			break;
			}

	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
