/*
 * Moves the player with an on-screen D-pad, turns the player and tilts the camera from a drag on
 * the right half of the screen, and fires a raycast shot. Start finds its collaborators by tag or
 * object name, so those objects must exist when it runs. D-pad movement runs only while contact is
 * true; the trigger callbacks set and clear it. A shot spends one of Scene's static bullets, and a
 * hit on a "Target" object retags it "UsedTarget" and tips it over, which Target then picks up to
 * score and replace it.
 */
using System;
using UnityEngine;

[Serializable]
public class Player : MonoBehaviour
{
	public Transform player;
	public D_Pad dPad;
	public Button_Shoot shoot;
	public Scene scene;
	public float speed;
	public bool contact;
	public Vector3 tempVector;
	public String state;
	public Transform cam;
	public RaycastHit hit;
	public Ray rayFire;
	public Touch rightThumb;
	public int n;
	public CrossHair crosshair;



	public virtual void Start()
	{
		player = (Transform)(GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Transform)));

		dPad = (D_Pad)GameObject.Find("Prefab_D_Pad").GetComponent("D_Pad");
		shoot = (Button_Shoot)GameObject.Find("Prefab_Button_Shoot").GetComponent("Button_Shoot");
		scene = (Scene)GameObject.Find("Scene").GetComponent("Scene");
		crosshair = (CrossHair)GameObject.Find("Crosshair").GetComponent("CrossHair");
		this.speed = 2;
		this.contact = true;
		this.state = "idle";
		this.cam = (Transform)(GameObject.Find("Main Camera").GetComponent(typeof(Transform)));
	}

	public virtual void Update()
	{
		if(contact == true)
		{
			// An axis moves the player only when its magnitude exceeds 1, and the sign of
			// direction picks the way. E.g. direction.x = 3, speed 2, at 60 fps gives 3 * 2 / 60 =
			// 0.1 units right per frame.
			if(dPad.direction.x > 1)
				player.Translate(Vector3.right * speed * Time.deltaTime * dPad.direction.x);
			else if(dPad.direction.x < -1)
				player.Translate(Vector3.right * speed * Time.deltaTime * dPad.direction.x);
			if(dPad.direction.z > 1)
				player.Translate(Vector3.forward * speed * Time.deltaTime * dPad.direction.z);
			else if(dPad.direction.z < -1)
				player.Translate(Vector3.forward * speed * Time.deltaTime * dPad.direction.z);
		}


		if (Input.touchCount > 0)
		{
			// When several touches are on the right half, the last one in the list steers the aim;
			// with none there this frame, nothing does.
			rightThumb = new Touch();
			for (n = 0; n < Input.touchCount; n++)
			{
				if (Input.GetTouch(n).position.x > Screen.width / 2)
					rightThumb = Input.GetTouch(n);
			}
			if (rightThumb.position.x > Screen.width / 2)
			{
				// Yaw follows horizontal drag: speed 2, deltaPosition.x 10, 60 fps gives 2 * 10 *
				// 6 / 60 = 2 degrees.
				player.Rotate(Vector3.up * speed * Time.deltaTime * rightThumb.deltaPosition.x * 6);
				// The camera's local-rotation x component bounds the pitch: upward drags tilt only
				// while it is above -0.5, and downward drags only while it is below 0.5.
				if(cam.localRotation.x > -0.5f)
					if(rightThumb.deltaPosition.y > 0)
						cam.Rotate(Vector3.right * speed * Time.deltaTime * rightThumb.deltaPosition.y * -6);
				if(cam.localRotation.x < 0.5f)
					if(rightThumb.deltaPosition.y < 0)
						cam.Rotate(Vector3.right * speed * Time.deltaTime * rightThumb.deltaPosition.y * -6);

			}
		}

		if(shoot.fired == true && crosshair.enlarged == true)
		{
			// Both flags are cleared before the ammo check, so a press made with no bullets, or
			// while end-of-round text shows, is used up without a shot.
			shoot.fired = false;
			crosshair.enlarged = false;
			
			if(Scene.bullets > 0 && scene.displayText == false)
			{
				Scene.bullets--;
				audio.Play();

				// The ray starts at this component's own transform, not at cam, and reaches 100
				// units.
				if(Physics.Raycast(transform.position, transform.forward, out hit, 100))
				{

				}
				if (hit.collider != null && (hit.collider).tag == "Target")
				{
					(hit.collider).tag = "UsedTarget";
					iTween.RotateAdd((hit.collider).gameObject, new Vector3(0, 0, 90), 1);
				}
			}
		}
	}

	public virtual void OnTriggerStay()
	{
		// Start sets contact to true, so movement works until the player first leaves a trigger
		// and stays off until it is inside one again.
		contact = true;
	}

	public virtual void OnTriggerExit()
	{
		contact = false;
	}
}
