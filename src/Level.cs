/*
 * Treats its direct children as objectives and listens for LevelObject.Objective_Complete. When an
 * objective completes, it destroys that objective if the objective asks for it. If the objective
 * is marked as the last one, it raises the static levelCompletedEvent with this level's
 * GameObject.
 */
using UnityEngine;
using System;

public class Level : MonoBehaviour {

	
	#region Events

	public static event Action<GameObject>  levelCompletedEvent;
	#endregion

		
	public GameObject[] objectives;

	protected void Start () {
		Debug.Log ("Level--> Start ()");
		initilize ();
	}

	void OnEnable(){
		LevelObject.Objective_Complete += objectiveCallBack;
	}

	void initilize(){
		Debug.Log ("Levels Are being initilized");

		// This replaces any array set in the inspector with the current direct children.
		objectives = new GameObject[this.gameObject.transform.childCount];

		for (int i = 0; i < transform.childCount; i++) {

			objectives [i] = gameObject.transform.GetChild (i).gameObject;
		
		} 
	}
	
	void Update () {
	
	}

	/// <summary>
	/// The event is static, so every enabled Level receives completions from any LevelObject.
	/// Destroy is deferred to the end of the frame, so isLastObjective can still be read after it.
	/// </summary>
	protected virtual void objectiveCallBack(GameObject obj){
		Debug.Log ("Level--> objectiveCallBack ");
		LevelObject levelObject = obj.GetComponent<LevelObject> ();
		if (levelObject.destroyOnAchievement) {
			Debug.Log ("now Destroy the objective");
			Destroy (obj);
		}
		if (levelObject.isLastObjective) {
			levelCompleted ();
		}

	}

	protected virtual void levelCompleted(){
	
		if (levelCompletedEvent != null) {
			levelCompletedEvent (this.gameObject);
		}
	}
	void OnDisable(){
		LevelObject.Objective_Complete -= objectiveCallBack;

	}
}
