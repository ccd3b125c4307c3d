/*
 * Drives a target that slides along world x and reverses at ±13. SetSpeeds picks its direction and
 * speed from the starting side, Scene.round and its depth band. Turning starts only after the
 * target first passes within 2 units of x = 0. Once Player retags it "UsedTarget", Update starts
 * CreateNewTarget every frame, but the toggle lets only the first call act. That call scores the
 * hit, moves the target off to the side, spawns a replacement from a prefab on the other side, and
 * then destroys this target.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class Target : MonoBehaviour
{
	public float speed;
	public float end;
	public GameObject newTarget;
	public bool toggle;
	public Scene scene;
	public bool startTurn;


	public virtual void Start()
	{
		scene = (Scene)(GameObject.Find("Scene").GetComponent("Scene"));
		SetSpeeds();
		startTurn = false;
		end = 13;
		toggle = true;
	}

	public virtual void Update()
	{
		// startTurn latches and never clears, so a target starting beyond ±13 keeps moving inward
		// without reversing until it first crosses the centre.
		if (transform.position.x < 2)
			if (transform.position.x > -2)
				startTurn = true;
		// Space.World keeps the direction of travel along world x even after the hit has rotated
		// the target.
		transform.Translate(Vector3.right * speed * Time.deltaTime, Space.World);
		if (startTurn == true)
			Turn();
		if (gameObject.tag == "UsedTarget")
			StartCoroutine(CreateNewTarget());
	}

	public virtual IEnumerator CreateNewTarget()
	{
		if(toggle == true)
		{
			// Cleared at once, so the coroutines started on later frames skip everything and a hit
			// scores only once.
			toggle = false;
			Score();
			yield return new WaitForSeconds(2);

			// E.g. a hit at x = 5 sends this target to x = 16, and 15 s later a new one appears at
			// x = -16 with the same y and z. Its own SetSpeeds then makes it move right.
			if(transform.position.x >= 0)
			{
				iTween.MoveTo(gameObject, new Vector3(end + 3, transform.position.y, transform.position.z), 4);
				yield return new WaitForSeconds(15);
				newTarget = (GameObject)Instantiate(Resources.Load("Prefabs/Prefab_Target", typeof(GameObject)));
				newTarget.transform.position = new Vector3(-end - 3, transform.position.y, transform.position.z);
			}
			else if(transform.position.x < 0)
			{
				iTween.MoveTo(gameObject, new Vector3(-end - 3, transform.position.y, transform.position.z), 4);
				yield return new WaitForSeconds(15);
				newTarget = (GameObject)Instantiate(Resources.Load("Prefabs/Prefab_Target", typeof(GameObject)));
				newTarget.transform.position = new Vector3(end + 3, transform.position.y, transform.position.z);
			}
			// The 20 s delay counts from the spawn, that is, about 37 s after the hit.
			Destroy(gameObject, 20);
		}
	}

	public virtual void Score()
	{
		// Deeper (more negative z) targets are worth more, from 1000 up to 3500 in steps of 500. A
		// z exactly on a band edge such as -14, or at -52 or below, adds nothing.
		if(transform.position.z > -14)
			Scene.score += 1000;
		else if(transform.position.z < -14 && transform.position.z > -23)
			Scene.score += 1500;
		else if(transform.position.z < -23 && transform.position.z > -30)
			Scene.score += 2000;
		else if(transform.position.z < -30 && transform.position.z > -37)
			Scene.score += 2500;
		else if(transform.position.z < -37 && transform.position.z > -45)
			Scene.score += 3000;
		else if(transform.position.z < -45 && transform.position.z > -52)
			Scene.score += 3500;
	}

	public virtual void SetSpeeds()
	{	
		// Targets starting on the right (0 ≤ x < 50) move left and those on the left move right,
		// at a base of 2 + 0.5 × round. E.g. round 2 at z = -25 gives 3 × 1.5 = 4.5, so -4.5 at x
		// = 10. For |x| ≥ 50 speed keeps its value before the call.
		if(transform.position.x >= 0 && transform.position.x < 50)
		{
			speed = (-2 - 0.5f * Scene.round);
		}
		else if(transform.position.x < 0 && transform.position.x > -50)
			speed = (2 + 0.5f * Scene.round);
		if(transform.position.z > -14)
			speed = speed;
		else if(transform.position.z < -14 && transform.position.z > -23)
			speed = 1.2f * speed;
		else if(transform.position.z < -23 && transform.position.z > -30)
			speed = 1.5f * speed;
		else if(transform.position.z < -30 && transform.position.z > -37)
			speed = 1.7f * speed;
		else if(transform.position.z < -37 && transform.position.z > -45)
			speed = 2 * speed;
		else if(transform.position.z < -45 && transform.position.z > -52)
			speed = 2.2f * speed;	
	}
	
	public virtual void Turn()
	{
		// Reversing the sign when past ±end bounces the target back between -13 and 13.
		if(transform.position.x > end || transform.position.x < -end)
		{
			speed= -speed;
		}
	}
}
