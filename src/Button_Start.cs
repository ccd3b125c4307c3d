/*
 * Loads the Level1 scene when the start button is tapped or clicked. Awake finds the button and
 * HUD camera by name. Each frame, Update casts a ray from the HUD camera through touch 0 or the
 * mouse and reacts only when the collider it hits is the button's own.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Button_Start : MonoBehaviour
{
	public GameObject button;
	public Camera hudCam;
	public RaycastHit hit;
	public Ray rayMouse;
	public Touch finger;
	public Ray rayFinger;

	public void Awake()
	{
		button = GameObject.Find("Button_Start");
		
		hudCam = GameObject.Find("HUD_Camera").GetComponent(typeof(Camera)) as Camera;

	}
	
	public void Update ()
	{
		if (!Application.isEditor)
		{
			// On a device, a touch counts only in its Began phase, so a finger that slides onto
			// the button does not trigger it.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				finger = Input.GetTouch(0);
				rayFinger = hudCam.ScreenPointToRay(finger.position);
				
				if (Physics.Raycast(rayFinger, out hit))
				{
					if (hit.collider == button.GetComponent(typeof(Collider)))
					{
						Application.LoadLevel("Level1");
						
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
						Application.LoadLevel("Level1");
						
						Vector3 scale = transform.localScale;
						scale.x *= 1.5f;
						scale.z *= 1.5f;
						transform.localScale = scale;
					}
				}
			}
		}
	}
}
