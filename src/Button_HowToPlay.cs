/*
 * Loads the HowToPlay scene when this button is tapped on a device or clicked in the editor. Awake
 * finds the button and HUD camera by name. Update casts a ray from the HUD camera through the
 * input point each frame and reacts only to a hit on the button's own collider.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Button_HowToPlay : MonoBehaviour
{
	public GameObject button;
	public Camera hudCam;
	public RaycastHit hit;
	public Ray rayMouse;
	public Touch finger;
	public Ray rayFinger;

	public void Awake()
	{
		button = GameObject.Find("Button_HowToPlay");
		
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
						// The x and z scale grow by half, so a scale of 2 becomes 3, while y stays
						// unchanged.
						Application.LoadLevel("HowToPlay");
						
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
						Application.LoadLevel("HowToPlay");
						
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
