/*
 * Starts the Ending coroutine of the Scene component on the object named Scene when this button is
 * tapped or clicked. Awake caches the button, the HUD camera and that component. Update does the
 * same HUD-camera raycast as the other buttons and, on a device only, vibrates before calling
 * LoadStartMenu.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Button_Quit : MonoBehaviour
{
	public GameObject button;
	public Camera hudCam;
	public RaycastHit hit;
	public Scene scene;
	public Ray rayMouse;
	public Touch finger;
	public Ray rayFinger;

	public void Awake()
	{
		button = GameObject.Find("Button_Quit");
		
		hudCam = GameObject.Find("HUD_Camera").GetComponent(typeof(Camera)) as Camera;
		
		// The component is looked up by its type name as a string, so if it is missing, scene is
		// left null.
		scene = GameObject.Find("Scene").GetComponent("Scene") as Scene;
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
						Handheld.Vibrate();
						
						LoadStartMenu();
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
						LoadStartMenu();
					}
				}
			}
		}
	}
	
	public void LoadStartMenu()
	{
		StartCoroutine(scene.Ending());
	}

}
