/*
 * Sets the public fired flag when the shoot button is pressed, and CrossHair polls that flag each
 * frame. On a device it tests only the last active touch against the button's collider with a
 * HUD-camera raycast; in the editor it tests the mouse.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Button_Shoot : MonoBehaviour
{
	public GameObject button;
	public Camera hudCam;
	public RaycastHit hit;
	public bool fired;
	public Ray rayMouse;
	public Touch rightThumb;
	public Ray rayRightThumb;
	public int fingers;
	public int n;

	public void Start()
	{

		button = GameObject.Find("Button_Shoot");
		
		hudCam = GameObject.Find("HUD_Camera").GetComponent(typeof(Camera)) as Camera;
		
		fingers = 0;
		
		fired = false;

	}
	
	public void Update ()
	{
		if (Application.isEditor == false)
		{
			if (Input.touchCount > 0)
			{
				// The loop keeps only the highest-index touch, so with two fingers down rightThumb
				// is touch 1. It also leaves n equal to Input.touchCount, which Debugging
				// displays.
				for(n = 0; n < Input.touchCount; n++)
				{

					rightThumb = Input.GetTouch(n);                                                

				}
				
				rayRightThumb = hudCam.ScreenPointToRay(rightThumb.position);
				
				if (Physics.Raycast(rayRightThumb, out hit))
				{
					if (hit.collider == button.GetComponent(typeof(Collider)))
					{	
					
						if (rightThumb.phase == TouchPhase.Began)
						{
							
							Fire();

						}
						
					}
				}
			}
		}
		
		//For Editor Support
		else if (Application.isEditor == true)
		{
			if (Input.GetMouseButton(0))
			{
				rayMouse = hudCam.ScreenPointToRay(Input.mousePosition);
				
				if (Physics.Raycast(rayMouse, out hit))
				{
					if (hit.collider == button.GetComponent(typeof(Collider)))
					{
						if (Input.GetMouseButtonDown(0))
						{
							Fire();
						}
					}
				}
			}
		}
	}
	
	public void Fire()
	{
		fired = true;
		
	}

}
