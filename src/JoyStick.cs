/*
 * Lets the player drag this object on a plane facing the camera, held within radius of its
 * starting position. It uses touch on iPhone and Android and the mouse elsewhere. On release it
 * snaps back. GetPosition reports the offset from the start divided by radius, for use as stick
 * input.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour
{
	
	private Vector3 oldPosition;

	public float radius = 3;
	public GameObject cameraObject;
	private Camera _camera;
	private float dist;
	
	private Vector3 v3Offset;

	Plane plane;
	private float distanceOffset;

	Ray ray;
	RaycastHit hit;

	/// <summary>
	/// A value of -1 means no finger owns the stick. It is set when a touch begins on this collider
	/// and reset when that touch ends or is cancelled.
	/// </summary>
	private float fingerId = -1f;
	public	bool	joystickEnabled	= true;
	void Start()
	{
		oldPosition = transform.position;

		_camera = cameraObject.GetComponent<Camera>();
	}

	void Update()
	{

		if (joystickEnabled) {
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {

				for (int i = 0; i < Input.touchCount; ++i) {

					ray = _camera.ScreenPointToRay (Input.GetTouch (i).position);

					if (Input.GetTouch (i).phase == TouchPhase.Began) {

						// Only a touch that begins on this object's own collider claims the stick.
						// Moves and releases from other fingers are ignored.
						if (Physics.Raycast (ray, out hit) && hit.collider != null && hit.collider.transform == transform) {

							fingerId = Input.GetTouch (i).fingerId;

							OnMouseDownEvent (Input.GetTouch (i).position);
						}
					}
					if (Input.GetTouch (i).phase == TouchPhase.Moved) {

						if (Input.GetTouch (i).fingerId == fingerId) {
							OnMouseDragEvent (Input.GetTouch (i).position);
						}
					}
					if (Input.GetTouch (i).phase == TouchPhase.Ended || Input.GetTouch (i).phase == TouchPhase.Canceled) {

						if (Input.GetTouch (i).fingerId == fingerId) {

							OnMouseUpEvent (Input.GetTouch (i).position);
							fingerId = -1f;
						}
					}
				}

			} else {
				// The mouse path does no raycast, so pressing anywhere starts a drag.
				ray = _camera.ScreenPointToRay (Input.mousePosition);

				if (Input.GetMouseButtonDown (0)) {

					OnMouseDownEvent (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
				}
				if (Input.GetMouseButton (0)) {

					OnMouseDragEvent (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
				}

				if (Input.GetMouseButtonUp (0)) {

					OnMouseUpEvent (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
				}
			}
		}
	}

	public Vector3 GetPosition(){
	
		// The offset is clamped to radius, so the result has length at most 1. With radius 3 and
		// an offset of (1.5, 0, 0), it returns (0.5, 0, 0).
		return (transform.position - oldPosition)/radius;
	}

	private void OnMouseDownEvent(Vector2 touch)
	{
		
		// The plane passes through the stick and faces along the camera's view. v3Offset keeps the
		// grab point under the pointer, so the stick does not jump to the touch position.
		plane.SetNormalAndPosition( _camera.transform.forward , transform.position);

		Ray ray = _camera.ScreenPointToRay(touch);

		float dist;

		plane.Raycast(ray, out dist);
		v3Offset = transform.position - ray.GetPoint(dist);
	}

	private void OnMouseDragEvent(Vector2 touch)
	{

		Ray ray = _camera.ScreenPointToRay(touch);
		
		float dist;
		
		plane.Raycast(ray, out dist);
		
		Vector3 mousePos =  ray.GetPoint(dist);
		

		Vector3 newPos = mousePos + v3Offset;
		
		Vector3 posOffset = newPos - oldPosition;
		
		// ClampMagnitude keeps the stick inside a sphere of radius around its rest position.
		transform.position = oldPosition + Vector3.ClampMagnitude (posOffset, radius);
		
	}

	private void OnMouseUpEvent(Vector2 touch)
	{
        transform.position = oldPosition;
	}

}
