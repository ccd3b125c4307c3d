/*
 * Shows the saved high score, or 0 if none is stored.
 */
using UnityEngine;

[System.Serializable]
public class HighScore : MonoBehaviour
{

	public void Start()
	{
		guiText.text = PlayerPrefs.GetInt("HighScore").ToString();
	}
	
	public void Update () 
	{

	}
}
