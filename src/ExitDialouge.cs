using UnityEngine;

// this handles the showing and hiding of exit dialouge. DialougeShown and DialougeHidden are called from the show and hide animations.
public class ExitDialouge : MonoBehaviour {
	public string showClipName;
	public string hideClipName;
	public DialogButton yes;
	public DialogButton no;
	bool shown=false;
	// Use this for initialization
	void Start () {
		// Subscribed once in Start; only TouchDown (release on the button) triggers these.
		yes.TouchDown_Click_Event+=exitpressed;
		no.TouchDown_Click_Event+=dontExitpressed;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Show()
	{

		// shown changes only through the clip's animation events, so Show during the show clip
		// plays it again.
		if (!shown && showClipName!=null) {
				animation.Play (showClipName);
		}
	}
	public void hide()
	{
		if (shown && hideClipName!=null) {
			animation.Play (hideClipName);
				
		}

	}

	void DialougeShown()
	{
		shown=true;
	}
	void DialougeHidden()
	{
		shown=false;
	}

    void exitpressed(GameObject obj)
    {
		Application.Quit ();
    }
    void dontExitpressed(GameObject obj)
    {
			// Deactivates at once without playing the hide clip or clearing shown.
			gameObject.SetActive (false);
    }
}
