using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class ScrollerDragScript : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject cameraObject;
	private Camera cam;
	private Vector3 originalPos;
	private Rigidbody planeObjectRigidbody;
	private RaycastHit hit;
	private Ray myRay;

	void Start ()
	{
		cam = cameraObject.GetComponent<Camera> ();
		originalPos = transform.localPosition;
		oldPositionY = transform.position.y;
		rotation_limit = 500;
	}
	private Ray ray;
	private Touch touch;
	int Platform;
	bool isScrollerSelected;
	float oldPositionY;
	private float rotation_limit;
	
	void Update ()  {

		#if UNITY_IPHONE || UNITY_ANDROID
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			for (var i = 0; i < Input.touchCount; ++i)
			{
				touch = Input.GetTouch(i);
				ray = cam.ScreenPointToRay(touch.position);
				isScrollerSelected = false;
				
				if (Physics.Raycast(ray, out hit) && hit.collider != null && hit.collider.tag == "Scroller"){
					
					if (touch.phase == TouchPhase.Began) {
						OnMouseDownEvent(touch.position);
					}
					if (touch.phase == TouchPhase.Moved){
						OnMouseDragEvent(touch.position);
					}
					
					if (touch.phase == TouchPhase.Ended){
						OnMouseEndedEvent(touch.position);
					}
					if (touch.phase == TouchPhase.Canceled){
						OnMouseEndedEvent(touch.position);
					}
					
					if (touch.phase == TouchPhase.Stationary){
						OnMouseEndedEvent(touch.position);
					}
					
				}
			}
		}
		else
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit) && hit.collider != null && hit.collider.tag == "Scroller"){
				
				if (Input.GetMouseButtonDown(0)) {
					OnMouseDownEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
				}
				if (Input.GetMouseButton(0)){
					
					OnMouseDragEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
				}
				
				if (Input.GetMouseButtonUp(0)){
					OnMouseEndedEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
				}
				
			}
			
		}

		#else
		ray = cam.ScreenPointToRay(Input.mousePosition);
		
		if (Physics.Raycast(ray, out hit) && hit.collider != null && hit.collider.tag == "Scroller"){
			
			if (Input.GetMouseButtonDown(0)) {
				
				OnMouseDownEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
			}
			if (Input.GetMouseButton(0)){
				
				OnMouseDragEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
			}
			
			if (Input.GetMouseButtonUp(0)){
				
				OnMouseEndedEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
			}
			
		}
		#endif
	}
	
	private void OnMouseDownEvent(Vector2 touch)
	{
		offset = gameObject.transform.position - cam.ScreenToWorldPoint(new Vector3(Utils.getX(74), touch.y, 10f));
	}
	public void Reset() {
		// The editor also sends Reset before Start has saved the position; there is none to restore then.
		if (cam == null)
			return;
		transform.localPosition = originalPos;
	}
	
	private void OnMouseDragEvent(Vector2 touch)
	{
		float maxPositiveLimit = 0.5f;
		float maxNegetiveLimit = -0.5f;
		Vector3 tempScreenPoint = new Vector3(Utils.getX(74), touch.y, 10f);
		
		Vector3 dragPoint = cam.ScreenToWorldPoint(tempScreenPoint) + offset;
		oldPositionY = dragPoint.y;
		
		transform.position = dragPoint;
		
		float tempYpos = Mathf.Clamp(transform.localPosition.y, maxNegetiveLimit, maxPositiveLimit);
		transform.localPosition = new Vector3 (0, tempYpos, 0);

	}
	
	private void OnMouseEndedEvent(Vector3 touch)
	{
	}
}
