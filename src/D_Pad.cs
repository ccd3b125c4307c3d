/*
 * Drives an on-screen joystick from the left half of the screen. Update picks the left-half touch
 * or the mouse and can move the whole pad to where the press began. It drags the stick while the
 * ray hits the base and recenters the stick on release. MovePlayer turns the stick's offset from
 * its rest position into direction.
 */
using UnityEngine;

[System.Serializable]
public class D_Pad : MonoBehaviour
{
	public GameObject @base;
	public GameObject stick;
	public Camera hudCam;
	public RaycastHit hit;

	public Vector3 stickCenter;
	public Vector3 direction;
	
	public int fingers;
	public int n;
	
	public bool fixDpadPosition;
	public bool hideOnTouchEnded;

	public Ray rayMouse;
	public Touch leftThumb;
	public Ray rayLeftThumb;

	public void Start()
	{
		
		@base = GameObject.Find("D_Pad_Base");
		stick = GameObject.Find("D_Pad_Stick");
		
		hudCam = GameObject.Find("HUD_Camera").GetComponent(typeof(Camera)) as Camera;
		
		stickCenter = stick.transform.localPosition;
		
		fingers = 0;
		
		if (hideOnTouchEnded == true)
		{
			
			@base.renderer.enabled = false;
			stick.renderer.enabled = false;
			
		}
		
	}
	
	public void Update()
	{
		if (Application.isEditor == false)
		{
			if (Input.touchCount > 0)
			{
				// Keeps the last touch whose x lies left of half the width, which uses integer
				// division, so a width of 1281 gives 640. If no touch is on the left this frame,
				// leftThumb still holds the touch from an earlier frame.
				for(n = 0; n < Input.touchCount; n++)
				{

					if (!(Input.GetTouch(n).position.x >= Screen.width / 2))
					{
						leftThumb = Input.GetTouch(n);
					}

				}
				
				rayLeftThumb = hudCam.ScreenPointToRay(leftThumb.position);
				
				// Unless fixDpadPosition is set, a new touch on the left half moves the pad to the
				// touch point.
				if (fixDpadPosition == false)
				{
					if (leftThumb.phase == TouchPhase.Began)
					{   
						if (!(leftThumb.position.x >= Screen.width / 2))
						transform.localPosition = hudCam.ScreenToWorldPoint(leftThumb.position) - (hudCam.GetComponent(typeof(Transform)) as Transform).localPosition;
					        
				    }
				}
				
				if (Physics.Raycast(rayLeftThumb, out hit))
				{
					if (hit.collider == @base.GetComponent(typeof(Collider)))
					{	
						// The stick follows the finger and becomes visible only while the ray hits
						// the base collider; otherwise direction keeps its last value.
						stick.transform.localPosition = 
							hudCam.ScreenToWorldPoint(leftThumb.position) + stickCenter - (hudCam.GetComponent(typeof(Transform)) as Transform).localPosition - transform.position;
						
						MovePlayer();
						
						@base.renderer.enabled = true;
						stick.renderer.enabled = true;
						
					}
				}
				
				if (leftThumb.phase == TouchPhase.Ended)
				{if (!(leftThumb.position.x >= Screen.width / 2))
					{
						stick.transform.localPosition = stickCenter;
						direction = new Vector3(0, 0, 0);
						
						if (hideOnTouchEnded == true)
						{
							
							@base.renderer.enabled = false;
							stick.renderer.enabled = false;
							
						}
						
					}
				}
			}
		}
		
		//For Editor Support
		else if (Application.isEditor == true)
		{
			if (fixDpadPosition == false)
			{
				if (Input.GetMouseButtonDown(0))
				{
					if (!(Input.mousePosition.x >= Screen.width / 2))
					transform.localPosition = hudCam.ScreenToWorldPoint(Input.mousePosition) - (hudCam.GetComponent(typeof(Transform)) as Transform).localPosition;
				}
			}
			if (Input.GetMouseButton(0))
			{
				rayMouse = hudCam.ScreenPointToRay(Input.mousePosition);
				
				if (Physics.Raycast(rayMouse, out hit))
				{
					if (hit.collider == @base.GetComponent(typeof(Collider)))
					{
						stick.transform.localPosition = 
							hudCam.ScreenToWorldPoint (Input.mousePosition) + stickCenter - (hudCam.GetComponent (typeof(Transform)) as Transform).localPosition - transform.position;
						
						MovePlayer();
						
						@base.renderer.enabled = true;
						stick.renderer.enabled = true;
					}
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				// In the frame the button is released, GetMouseButton is already false, so this
				// branch resets the stick and zeroes direction.
				stick.transform.localPosition = stickCenter;
				direction = new Vector3(0, 0, 0);
				
				if (hideOnTouchEnded == true)
				{
					
					@base.renderer.enabled = false;
					stick.renderer.enabled = false;
					
				}
			}
		}
		
	}
	
	public void MovePlayer()
	{
		// Only the signs of x and z are reported, so an offset of (0.3, 0, -0.1) prints right and
		// back.
		direction = (stick.GetComponent(typeof(Transform)) as Transform).localPosition - stickCenter;
		
		if (direction.x > 0) print ("D_Pad right");
		else if (direction.x < 0) print ("D_Pad left");
		
		if (direction.z > 0) print ("D_Pad front");
		else if (direction.z < 0) print ("D_Pad back");

	}
	
}
