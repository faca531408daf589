/*
 * Swaps this object's sprite to the pressed sprite when a left click begins on it, and back to
 * normal on release.
 */
using UnityEngine;

public class BtnScript : MonoBehaviour {
	public Sprite normalBtnSprite;
	public Sprite pressBtnSprite;
	RaycastHit hit;
	Ray myRay;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (myRay, out hit)) {
			if (Input.GetMouseButtonDown (0)) {
				if (hit.collider.gameObject == this.transform.gameObject ) {
					this.transform.GetComponent<SpriteRenderer>().sprite = pressBtnSprite;
				}
			}
		}
		// Release is checked outside the raycast, so letting go anywhere, even off the button,
		// restores the normal sprite.
		if (Input.GetMouseButtonUp(0)) {
			this.transform.GetComponent<SpriteRenderer>().sprite = normalBtnSprite;
		}
		
	}
}
