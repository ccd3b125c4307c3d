/*
 * Quits the application when the exit button is tapped or clicked. It uses the same HUD-camera
 * raycast against the button's collider as the other menu buttons, and in the editor it also
 * prints a message.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Button_Exit : MonoBehaviour
{
	public GameObject button;
	public Camera hudCam;
	public RaycastHit hit;
	public Ray rayMouse;
	public Touch finger;
	public Ray rayFinger;

	public void Awake()
	{
		button = GameObject.Find("Button_Exit");
		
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
						// Application.Quit ends a built player and is ignored while playing in the
						// editor.
						Application.Quit();
						
						Vector3 scale = transform.localScale;
						scale.x *= 1.5f;
						scale.z *= 1.5f;
						transform.localScale = scale;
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
						Application.Quit();
						
						Vector3 scale = transform.localScale;
						scale.x *= 1.5f;
						scale.z *= 1.5f;
						transform.localScale = scale;
						
						// Only the editor branch prints this, since the quit call above has no
						// effect in the editor.
						print ("Application has Quit");
					}
				}
			}
		}
	}
}
