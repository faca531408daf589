using UnityEngine;
using System.Collections;

public class TowAnimationRotateTyres : MonoBehaviour {
	
	
	bool tyre_rotation;
	
	// Use this for initialization
	void Start () {
		
		tyre_rotation=true;
		StartCoroutine(Delay());
		
	}
	
	IEnumerator Delay() 
	{
		// Tyres spin for 5.5 s after Start at 5 degrees per frame, so spin speed follows frame
		// rate.
		yield return new WaitForSeconds(5.5f);
		tyre_rotation=false;
	}
	
	
	// Update is called once per frame
	void Update () {
		
		
		if(tyre_rotation)
		{
			gameObject.transform.Rotate(new Vector3(0f, 0f, -5f));
		}
		
		
	}
	
	
	
	
}
