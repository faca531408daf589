/*
 * Announces objective progress through static events, passing its own GameObject.
 * Objective_triggered fires whenever any collider enters its trigger, and Objective_Complete fires
 * when ObjectiveCompleted is called. Level and LevelManager subscribe to these.
 */
using UnityEngine;
using System;

public class LevelObject : MonoBehaviour
{
	#region Events
	public static event Action<GameObject>  Objective_triggered;
	public static event Action<GameObject>  Objective_Complete;
	#endregion


	public bool isLastObjective;
	/// <summary>
	/// Level.objectiveCallBack reads this flag to decide whether to destroy the objective.
	/// </summary>
	public bool destroyOnAchievement = true;
	public string ObjectiveText = "test objective text";

	
	// Use this for initialization
	void Start ()
	{
		Debug.Log ("LevelObject Start() called");

	}
	
	/// <summary>
	/// No tag or layer filter is applied, so any collider raises the event.
	/// </summary>
	public void OnTriggerEnter(Collider collidedObject){
		Debug.Log ("LevelObject -->OnTriggerEnter() called Collided Object"+collidedObject.name);
		if (Objective_triggered != null) {

			Objective_triggered (gameObject);
		} 
	}

	public void ObjectiveCompleted(){
		Debug.Log ("LevelObject --> ObjectiveCompleted()");
		if (Objective_Complete != null) {
			Objective_Complete (this.gameObject);
		}

	
	}

}
