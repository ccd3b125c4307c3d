/*
 * Shows the n loop counters of the D_Pad and Button_Shoot components on two GUIText labels,
 * updated every frame.
 */
using UnityEngine;

[System.Serializable]
public class Debugging : MonoBehaviour
{
	public D_Pad dPad;
	public Button_Shoot shoot;
	public GUIText dpadIndex;
	public GUIText shootIndex;

	public void Start()
	{
	
		dPad = GameObject.Find("Prefab_D_Pad").GetComponent("D_Pad") as D_Pad;
		shoot = GameObject.Find("Prefab_Button_Shoot").GetComponent("Button_Shoot") as Button_Shoot;
		
		dpadIndex = GameObject.Find("DpadTouch").GetComponent(typeof(GUIText)) as GUIText;
		
		shootIndex = GameObject.Find("ShootTouch").GetComponent(typeof(GUIText)) as GUIText;
		
		// The -1 text shows only until the first Update replaces it with the counter, which equals
		// the touch count after a frame with touches.
		dpadIndex.text = "Dpad Touch is -1";
		shootIndex.text = "Shoot Touch is -1";
	
	}
	
	public void Update()
	{
	
		dpadIndex.text = "Dpad Touch is " + dPad.n;
		
		shootIndex.text = "Shoot Touch is " + shoot.n;
	}

}
