/*
 * Briefly enlarges this crosshair whenever the shoot button's fired flag is true, then restores
 * the scale saved in Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CrossHair : MonoBehaviour
{
	public Button_Shoot shoot;

	public float scaleX;
	public float scaleY;

	public bool enlarged;

	public void Start()
	{
		shoot = GameObject.Find("Prefab_Button_Shoot").GetComponent("Button_Shoot") as Button_Shoot;
		
		enlarged = false;
		
		scaleX = transform.localScale.x;
		scaleY = transform.localScale.y;

	}

	public void Update()
	{

		if (shoot.fired == true)
		{

			StartCoroutine(Enlarge());

		}

	}

	public IEnumerator Enlarge()
	{
		
		enlarged = true;

		Vector3 scale = transform.localScale;
		scale.x *= 1.5f;
		scale.y *= 1.5f;
		transform.localScale = scale;

		yield return new WaitForSeconds (.05f);

		// After 0.05 s, x and y return to the values saved in Start rather than being divided
		// back, so a scale of 1 that grew to 1.5 returns to 1.
		scale = transform.localScale;
		scale.x = scaleX;
		scale.y = scaleY;
		transform.localScale = scale;

	}

}
