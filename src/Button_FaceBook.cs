/*
 * Opens an external web page in the system browser when this button is tapped or clicked. Awake
 * looks up the button and HUD camera by name. Update casts a ray from the HUD camera through the
 * first touch or the mouse, and acts only when it hits the button's collider.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Button_FaceBook : MonoBehaviour
{
	public GameObject button;
	public Camera hudCam;
	public RaycastHit hit;
	public Ray rayMouse;
	public Touch finger;
	public Ray rayFinger;

	public void Awake()
	{
		button = GameObject.Find("Button_FaceBook");
		
		hudCam = GameObject.Find("HUD_Camera").GetComponent(typeof(Camera)) as Camera;

	}
	
	public void Update ()
	{
		if (!Application.isEditor)
		{
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				finger = Input.GetTouch(0);
				rayFinger = hudCam.ScreenPointToRay(finger.position);
				
				if (Physics.Raycast(rayFinger, out hit))
				{
					if (hit.collider == button.GetComponent(typeof(Collider)))
					{
						 // Unlike the other menu buttons, no scaling follows, so this button keeps
						 // its size.
						 Application.OpenURL("https://social.example/game-page");
					}
				}
					
			} 
		}
		else if (Application.isEditor == true)
		{
			if (Input.GetMouseButtonDown(0))
			{
				rayMouse = hudCam.ScreenPointToRay(Input.mousePosition);
				
				if (Physics.Raycast(rayMouse, out hit))
				{
					if (hit.collider == button.GetComponent(typeof(Collider)))
					{
						 Application.OpenURL("https://social.example/game-page");
					}
				}
			}
		}
	}
}
