/*
 * Acts as a tram stop zone. Start shows this objective's text and hides the previous objective.
 * While the tram stays inside with the speed slider at 0, the stop sequence runs once: doors play,
 * the camera switches, the slider hides, and child objects appear with movement enabled. A
 * coroutine then reverses this, halts the tram, and either activates the next objective or saves
 * "completed" and loads GameOver. If the tram leaves before stopping, "falied" is saved and
 * GameOver loads after 4 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PickDropManager : MonoBehaviour {

	/// <summary>
	/// Stays true until the stop sequence runs. It also gates the failure in OnTriggerExit, so
	/// leaving after stopping is not a miss.
	/// </summary>
	public bool PlayAnimation=true;

	public GameObject Tram;
	public GameObject [] childs;
	public GameObject Slider_Obj;
	public GameObject OldCam;
	public GameObject NewCam;


	public GameObject NextObjective;
	public GameObject PreviousObjective;
	public GameObject ObjectiveStrip;
	public string ObjectiveText;
	private bool PLayDoorAnimation;
	private bool TextAnimation;

	// Use this for initialization
	void Start () {

		PlayAnimation=true;
		PLayDoorAnimation=true;
		TextAnimation = true;


		if (ObjectiveStrip != null) {
			ObjectiveStrip.SetActive(true);
			ObjectiveStrip.transform.GetChild(0).GetComponent<TextMesh>().text = ObjectiveText;
		}

		if (PreviousObjective != null) {
			PreviousObjective.SetActive(false);
		}
	}

	void OnTriggerStay(Collider col)
	{
		// Slider value 0 counts as stopped. The stop sequence runs once; PlayAnimation is cleared
		// below.
		if (col.gameObject.tag.Equals("tram") && Slider_Obj.GetComponent<Slider>().value == 0 && PlayAnimation)
		{
		
			// Doors play once, with the stop sequence.
			if(PLayDoorAnimation)
			{
				GameObject.Find("door").animation.Play();
				GameObject.Find("door2").animation.Play();
				

				PLayDoorAnimation =false;
			}


			transform.GetChild(0).gameObject.SetActive(false);

			OldCam.SetActive(false);
			NewCam.SetActive(true);
			Slider_Obj.SetActive(false);
			for(int i=0;i<childs.Length;i++)
			{	childs[i].gameObject.SetActive(true);
				childs[i].gameObject.GetComponent<hoMove>().enabled=true;
			}

			// A zone named PickPoint waits 5.3 seconds; any other zone waits 3.
			if(gameObject.name.Equals("PickPoint"))
			{
				StartCoroutine(Delay2());
			}
			else
			{
				StartCoroutine(Delay());
			}
			PlayAnimation =false;
			// The strip animates only when a next objective exists, and only once.
			if(TextAnimation && NextObjective != null){
				ObjectiveStrip.SetActive(true);
				ObjectiveStrip.transform.GetChild(0).GetComponent<TextMesh>().text = ObjectiveText;
				ObjectiveStrip.animation.Play();
				TextAnimation=false;
			}




		}
	}
	void OnTriggerExit(Collider col)
	{
		PLayDoorAnimation = true;
		// Only the tram leaving can miss the objective.
		if(PlayAnimation && col.gameObject.tag.Equals("tram"))
		{
			// Uses the same failure value that TramCollision writes.
			PlayerPrefs.SetString("levelState","falied");
			PlayerPrefs.Save();
		
		ObjectiveStrip.transform.GetChild(0).GetComponent<TextMesh>().text = "You Missed Objective!!!";
			ObjectiveStrip.animation.Play();
		GameObject.FindWithTag("tram").GetComponent<hoMove>().Pause();
		GameObject.FindWithTag("canvas").SetActive(false);
		StartCoroutine(GameOver());

		}
	}
	
	IEnumerator GameOver()
	{
		yield return new WaitForSeconds(4f);
		Application.LoadLevel("GameOver");
	}

	IEnumerator Delay() 
	{
		yield return new WaitForSeconds(3f);

		Slider_Obj.SetActive(true);
		for(int i=0;i<childs.Length;i++)
		{	
			childs[i].gameObject.SetActive(false);
		}
		
		// Leaves the tram stopped with the slider back at 0 before the next objective starts.
		Slider_Obj.GetComponent<Slider>().value=0;
		Tram.GetComponent<hoMove>().ChangeSpeed(0f);
		OldCam.SetActive(true);
		NewCam.SetActive(false);


		if(NextObjective != null){
			NextObjective.SetActive(true);

		}
		else{
			//game end ui call
			PlayerPrefs.SetString("levelState","completed");
			PlayerPrefs.Save();
			Application.LoadLevel("GameOver");
		}

	}

	IEnumerator Delay2() 
	{
		yield return new WaitForSeconds(5.3f);
		
		Slider_Obj.SetActive(true);
		for(int i=0;i<childs.Length;i++)
		{	
			childs[i].gameObject.SetActive(false);
		}
		
		Slider_Obj.GetComponent<Slider>().value=0;
		Tram.GetComponent<hoMove>().ChangeSpeed(0f);
		OldCam.SetActive(true);
		NewCam.SetActive(false);
		
		
		if(NextObjective != null){
			NextObjective.SetActive(true);
			
		}
		else{
			//game end ui call
			PlayerPrefs.SetString("levelState","completed");
			PlayerPrefs.Save();
			Application.LoadLevel("GameOver");
		}
		
	}
}
