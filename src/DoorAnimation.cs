/*
 * Has one private method that plays this object's default animation.
 */
using UnityEngine;

public class DoorAnimation : MonoBehaviour {


	void PlayAnimation(){

		gameObject.animation.Play();

	}




}
