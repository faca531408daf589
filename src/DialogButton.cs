/*
 * Turns a sprite with a 3D collider into a pressable button, driven by raycasts from a HUD camera:
 * touches on Android, the left mouse button elsewhere. Start first rescales and shifts the object
 * for the current screen. It then records that adjusted scale in px/py and the pose for Reset, so
 * press animations shrink and restore relative to the adjusted size. Update tracks the pressed
 * transform in selected plus isTouchDown, swaps between texture1 and texture2, tweens the scale
 * and raises the begin, drag, down and cancel events to subscribers.
 */
using System;
using UnityEngine;

public class DialogButton : MonoBehaviour
{

	public Sprite texture1;
	public Sprite texture2;

	/// <summary>
	/// Set when a press begins on this collider and cleared on release; it decides whether holding
	/// over the button keeps the shrunk scale or restores px/py.
	/// </summary>
	private bool isTouchDown;
	public bool hasTexture;

	/// <summary>
	/// Blocks the sprite swap, the scale tweens and the begin and drag events, but a press is still
	/// recorded, and release events are still raised when the release lands on the button.
	/// </summary>
	private bool disabled;

	/// <summary>
	/// When false, Update does nothing, so no press can start or finish, and a press already under
	/// way keeps selected set.
	/// </summary>
	private bool isActive=true;



	public  event Action<GameObject> TouchDown_Click_Event;

	public  event Action<GameObject> TouchCancel_Click_Event;

	public  event Action<GameObject> TouchDrag_Click_Event;

	public  event Action<GameObject> TouchBegin_Click_Event;





	
	/// <summary>
	/// Subtracted from px and py while pressed; with px 1 and offsetX 0.5 the button tweens to half
	/// its rest width.
	/// </summary>
	public float offsetX=0.5f;
	
	public float offsetY=0.5f;
	

	SpriteRenderer render;
	 public Camera cam;
	/// <summary>
	/// The pressed transform, only ever this object's own transform or null; it is cleared on every
	/// release that finds it set.
	/// </summary>
	Transform selected;
	
	
	Vector3 oldPosition;
	
	Vector3 oldScale;
	
	public bool MultiresPosition=true; // by default
	
	public bool MultiresScale=true; // by default
	
	public int DefaultScreenHeight=480;
	
	public int DefaultScreenWidth=800;

	/// <summary>
	/// Rest scale captured in Start after the multiresolution adjustment; releases and holds
	/// without isTouchDown tween back to these values.
	/// </summary>
	public float px,py;

	public int Tagging;
	public bool maintainAspectRation;



	void Start ()
	{
	
			// Falls back to the object tagged HUDCamera; if neither an assigned camera nor such an
			// object exists, this line fails and Start stops here.
			if (cam==null) {
						cam = GameObject.FindGameObjectWithTag ("HUDCamera").GetComponent<Camera> ();
				}


				// With both flags false nothing is adjusted; the arguments shadow the fields of
				// the same names inside makeMultiresolution.
				if (MultiresScale&&MultiresPosition)
						makeMultiresolution (true, true);
				else if (MultiresPosition)
						makeMultiresolution (false, true);
				else if (MultiresScale)
						makeMultiresolution (true, false);

				// Read after the adjustment above, so the rest scale already includes the
				// resolution factor.
				px = transform.localScale.x;
				py = transform.localScale.y;

				oldPosition = transform.position;
				oldScale = transform.localScale;

		// Fetched last; Normal, Selected and every sprite swap use it, so a button with hasTexture
		// needs a SpriteRenderer.
		render= gameObject.GetComponent<SpriteRenderer>();

	}
	public void Reset()
	{
		// The editor also sends Reset before Start has saved the pose (render is set last there);
		// there is none to restore then.
		if (render == null)
			return;

		transform.position = oldPosition;
		transform.localScale = oldScale;

	}
	public void SetActive(bool s)
	{
		isActive = s;
	}
	public bool GetActive()
	{
		return isActive;
	}
	public void SetDisable(bool s)
	{
		disabled = s;
	}

	public bool isDisabled()
	{
		return disabled;
	}
	public void Normal()
	{
		if (hasTexture) {
				render.sprite=texture1;
		} 
	}
	public void Selected()
	{
		if (hasTexture) {				
			render.sprite=texture2;
		}

	}

	void Update ()
	{
				if (isActive) {
						// The mouse ray is built first; on Android the loop replaces it with each
						// touch's own ray.
						Ray ray = cam.ScreenPointToRay (Input.mousePosition);
						RaycastHit hit;
						Vector2 mPos = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
						if (Application.platform == RuntimePlatform.Android) {
								// Every touch is checked, so any finger that ends while a press is
								// held releases it, not only the finger that began it.
								for (int i = 0; i < Input.touchCount; ++i) {
										Touch touch = Input.GetTouch (i);
										ray = cam.ScreenPointToRay (touch.position);
										if (touch.phase == TouchPhase.Began) {
												// Construct a ray from the current touch coordinates								
												if (Physics.Raycast (ray, out hit, 100)) {
														// Only the nearest collider within 100 units counts,
														// so another collider in front of this one keeps the
														// press from starting.
														if (hit.collider.transform == transform ) {
																selected = transform;
																// Recorded even when disabled, so a disabled button
																// still raises the release events later.
																isTouchDown = true;
																if (!disabled) {
																		if (hasTexture) {
																				render.sprite=texture2;
																		} 
                                                                    if (TouchBegin_Click_Event != null)
                                                                        {
                                                                            Debug.Log("Sending TouchBegin_Click_Event");
                                                                            TouchBegin_Click_Event(transform.gameObject);
                                                                        }
																		iTween.ScaleTo (gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
																}
														}
												}
										}
										// A moving touch over this button re-applies the pressed
										// or rest scale; if the ray hits nothing the drag event
										// fires, once per frame, and hitting some other collider
										// does neither.
										if (touch.phase == TouchPhase.Moved) {
												if (selected && !disabled) {
														if (Physics.Raycast (ray, out hit, 100)) {
																if (selected == hit.collider.transform) {//scale up
                                                       
                                                                    
																		if (isTouchDown) {														
																				if (hasTexture) {								
																						render.sprite=texture2;
																				}
																				iTween.ScaleTo (gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));								
																		} else {
																				iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
																		}															
																		
																}
														} else {
																if (TouchDrag_Click_Event != null) {
																		TouchDrag_Click_Event (transform.gameObject);
																}
																
														}
												}
                                        } else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                                        {
												
												// Release restores texture1 and the rest scale
												// first, then raises events only if the release ray
												// still hits this button, so releasing elsewhere
												// cancels without any event.
												if (selected) {
														if (isTouchDown) {
																isTouchDown = false;
																if (!disabled) {
																		iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
																		
																		if (hasTexture) {
																				render.sprite=texture1;
																		} 						
																}
														}
														if (Physics.Raycast (ray, out hit, 100)) {
																if (TouchDown_Click_Event != null) {
																		if (selected == hit.collider.transform) {

																				TouchDown_Click_Event (transform.gameObject);
																		}
																}
																// TouchDown subscribers run before TouchCancel
																// subscribers for the same release; neither fires
																// for a release off the button.
																if (TouchCancel_Click_Event != null) {
																		if (selected == hit.collider.transform) {
																				TouchCancel_Click_Event (transform.gameObject);
																	
																		}
																}
				
														}
														// Ends the press; the Moved branch requires
														// selected, so later moves are ignored until a new
														// press hits.
														selected = null;
																						
												}
										
										}
										
								}
						} else {
								if (Input.GetMouseButtonDown (0)) {
										
										if (Physics.Raycast (ray, out hit, 100)) {
												// Construct a ray from the current touch coordinates	
												
												if (hit.collider.transform == transform  ) {									
														selected = transform;
														isTouchDown = true;
														if (!disabled) {
																if (hasTexture) {
																		render.sprite=texture2;
																} 
                                                            if (TouchBegin_Click_Event != null)
                                                            {
                                                                Debug.Log("Sending TouchBegin_Click_Event");
                                                                TouchBegin_Click_Event(transform.gameObject);
                                                            }
																iTween.ScaleTo (gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
														}
														
												}
										}
										
								}
								// GetMouseButton is also true on the frame of the press, so this
								// hold branch runs in that same frame right after a press starts.
								if (Input.GetMouseButton (0)) {
										if (selected && !disabled) {
												if (Physics.Raycast (ray, out hit, 100)) {
														// Construct a ray from the current touch coordinates							
														
														if (selected == hit.collider.transform ) {							
																Debug.Log ("touch inside");
																
																if (isTouchDown) {
																
																		if (hasTexture) {
																				
																				render.sprite=texture2;
																		} 
																		iTween.ScaleTo (gameObject, iTween.Hash ("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
																
																} else {
																		iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
																}
														}							
														
												} else {
														if (TouchDrag_Click_Event != null) {
																TouchDrag_Click_Event (transform.gameObject);
														}
														
												}
										}
								} else if (Input.GetMouseButtonUp (0)) {
										
									// Reached only on the release frame, since GetMouseButton is
									// false then.
									if (selected) {
											if (isTouchDown) {
													isTouchDown = false;
													if (!disabled) {
															iTween.ScaleTo (gameObject, iTween.Hash ("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
															if (hasTexture) {
																	render.sprite=texture1;
															}
													}
											}
											if (Physics.Raycast (ray, out hit, 100)) {
													if (TouchDown_Click_Event != null) {
															if (selected == hit.collider.transform) {
																	TouchDown_Click_Event (transform.gameObject);
															}
													}
													if (TouchCancel_Click_Event != null) {
															if (selected == hit.collider.transform) {
																	TouchCancel_Click_Event (transform.gameObject);
															}
													}
											
											}
											selected = null;
								
									}
						
								}
						}
				}
			
		
	}
	
	

	
	//extra methods

		Rect createRect()
		{

				// Builds a rectangle in GUI coordinates, with y measured from the top, centred on
				// the object's screen position; the offset uses sprite.rect while the size uses
				// sprite.textureRect, each passed through Utils.getX or getY.
				return new Rect ((cam.WorldToScreenPoint (transform.position).x - Utils.getX (render.sprite.rect.width) / 2f), (Screen.height - cam.WorldToScreenPoint (transform.position).y - Utils.getY (render.sprite.rect.height) / 2f), Utils.getX (render.sprite.textureRect.width), Utils.getY (render.sprite.textureRect.height));
		
		}

	//Method to keep multi resolution scale and position of all sprites


	 public void makeMultiresolution(bool MultiresScale, bool MultiresPosition)
		
		{
			
			
			//Screen Info
			float actualScreenW=Screen.width;
			
			// Works from the current transform, so each call multiplies again; Start calls it
			// once, before the rest scale is saved.
			float actualScreenH=Screen.height;
			
			
			
			
			//sprite current scale
			
			float actualspriteScaleW= transform.localScale.x;
			
			// Each factor below is scale * DefaultScreenHeight / DefaultScreenWidth * screen width
			// / screen height, evaluated left to right in float, so the ints never divide on their
			// own; with the defaults 800x480 and a 1280x720 screen, 0.6 * 1.778 gives about 1.067.
			float actualspriteScaleH=transform.localScale.y;
			
			
			
			
			// to make sprites scale according to resolution
			
			
			
			float newspriteScaleW = (actualspriteScaleW * DefaultScreenHeight/DefaultScreenWidth) * (actualScreenW/actualScreenH); 			
			
			float newspriteScaleH = (actualspriteScaleH * DefaultScreenWidth/DefaultScreenHeight) * (actualScreenW/actualScreenH);
		
			
			float newspriteScaleH1=  (actualspriteScaleH * DefaultScreenHeight/DefaultScreenWidth) * (actualScreenW/actualScreenH);
			
			float newspriteScaleH2 = (actualspriteScaleH * DefaultScreenWidth/DefaultScreenHeight) * (actualScreenH/actualScreenW);
			
			float newspriteScaleH3 =(actualspriteScaleH * DefaultScreenHeight/DefaultScreenWidth ) * (actualScreenH/actualScreenW);
			
			
			
			
			//To modify scale of sprites
			
			
				if (MultiresScale)
			
				{
				// Without maintainAspectRation only the width changes; with it the height gets the
				// same factor through newspriteScaleH1, keeping the sprite's proportions.
				if (!maintainAspectRation) {
						transform.localScale = new Vector3 (newspriteScaleW, transform.localScale.y, transform.localScale.z);
						} else {
									transform.localScale = new Vector3 (newspriteScaleW, newspriteScaleH1, transform.localScale.z);
						}
				}
			//To modify position of sprites
			
			
			
				if (MultiresPosition)
				
				{

				// Local x gets the same factor, so on the 1280x720 example a button at x 3 moves
				// to about 3.2.
				float newspritePositionX=transform.localPosition.x* DefaultScreenHeight/DefaultScreenWidth * actualScreenW/actualScreenH;
			
				transform.localPosition = new Vector3 (newspritePositionX, transform.localPosition.y, transform.localPosition.z);
				}
				
			
			
	}

}
