/*
 * Runs one timed round: a 60-second countdown, 30 bullets and the HUD labels. The static score,
 * round and bullets are shared with Player and Target, and they keep their values when the level
 * reloads. Each Start counts the round up and records the score at round start in levelScore. When
 * the time or the bullets run out, a round that earned 10000 or more points reloads the same level
 * for the next round. Otherwise Ending shows the end messages, may store a high score, returns to
 * MainMenu and resets round and score.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class Scene : MonoBehaviour
{
	public float endTime;
	public GUIText timer;
	[NonSerialized]
	public static int score;
	public GUIText scoreText;
	[NonSerialized]
	public static int round;
	public GUIText roundText;
	[NonSerialized]
	public static int bullets;
	public GUIText bulletsText;
	public GUIText outOfBulletsText;
	public GUIText highScoreText;
	public GUIText levelText;
	public GUIText level;
	public GUIText outOfTimeText;
	public GUIText gameOverText;
	public GameObject[] clones;
	public bool displayText;
	public int timeLeft;
	[NonSerialized]
	public static int levelScore;


	public virtual void Start()
	{
		// endTime is an absolute Time.time value, so Update derives the remaining seconds from it
		// every frame.
		endTime = Time.time + 60;
		timer = (GUIText)(GameObject.Find("GUI Text_Time_No").GetComponent(typeof(GUIText)));
		timer.text = "60";
		scoreText = (GUIText)(GameObject.Find("GUI Text_Score_No").GetComponent(typeof(GUIText)));
		roundText = (GUIText)(GameObject.Find("GUI Text_Round_No").GetComponent(typeof(GUIText)));
		bulletsText = (GUIText)(GameObject.Find("GUI Text_Bullets_No").GetComponent(typeof(GUIText)));
		outOfBulletsText = (GUIText)(GameObject.Find("GUI Text_OutOfBullets").GetComponent(typeof(GUIText)));
		highScoreText = (GUIText)(GameObject.Find("GUI Text_HighScore").GetComponent(typeof(GUIText)));
		outOfTimeText = (GUIText)(GameObject.Find("GUI Text_OutOfTime").GetComponent(typeof(GUIText)));
		gameOverText = (GUIText)(GameObject.Find("GUI Text_GameOver").GetComponent(typeof(GUIText)));
		levelText = (GUIText)(GameObject.Find("GUI Text_Level").GetComponent(typeof(GUIText)));
		level = (GUIText)(GameObject.Find("GUI Text_Level_No").GetComponent(typeof(GUIText)));
		// round is 0 on the first load and after Ending resets it, so the first round shown is 1.
		round++;
		bullets = 30;
		level.text = round.ToString();
		// The 10000-point test in Update compares against this snapshot, so only points earned in
		// the current round count.
		levelScore = score;
		// A fade with a duration of 0 hides these labels at once; Ending and DisplayLevelNo fade
		// them in later.
		iTween.FadeTo(outOfBulletsText.gameObject, 0, 0);
		iTween.FadeTo(outOfTimeText.gameObject, 0, 0);
		iTween.FadeTo(gameOverText.gameObject, 0, 0);
		iTween.FadeTo(highScoreText.gameObject, 0, 0);
		iTween.FadeTo(levelText.gameObject, 0, 0);
		iTween.FadeTo(level.gameObject, 0, 0);
		StartCoroutine(DisplayLevelNo());
		displayText = false;
	}

	public virtual void Update()
	{
		// Rounded up, so the label shows 60 through the first second, and 0 ends the round once the
		// 60 seconds are over.
		timeLeft = (int)Math.Ceiling(endTime - Time.time);

		// Once the minute is over the difference goes negative (e.g. -1.2 rounds up to -1), so the
		// clamp holds the label at 0.
		if(timeLeft < 0)
			timeLeft = 0;
		timer.text = timeLeft.ToString();
		scoreText.text = score.ToString();
		roundText.text = round.ToString();
		bulletsText.text = bullets.ToString();

		// && binds tighter than ||: either limit reached, with no end sequence running and a round
		// gain below 10000, starts Ending. E.g. levelScore 5000 and score 14000 give a gain of
		// 9000, so the game ends. Setting displayText keeps Ending from starting again and makes
		// Player refuse to fire. A gain of 10000 or more takes the else branch and reloads the
		// level.
		if(timeLeft == 0 && displayText == false && score - levelScore < 10000 || bullets == 0 && displayText == false && score - levelScore < 10000)
		{
			displayText = true;
			StartCoroutine(Ending());
		}
		else if(timeLeft == 0 && score - levelScore >= 10000 || bullets == 0 && score - levelScore >= 10000)
			Application.LoadLevel(Application.loadedLevel);
	}

	public virtual IEnumerator Ending()
	{
		// Bullets are checked before time, so when both reach 0 the out-of-bullets message is
		// shown. Each message slides to x 0.5 and fades in over 1 s, stays for about 1 s, then
		// fades out.
		if(bullets == 0)
		{
			iTween.MoveTo(outOfBulletsText.gameObject, new Vector3(0.5f, outOfBulletsText.transform.position.y, outOfBulletsText.transform.position.z), 1);
			iTween.MoveTo(gameOverText.gameObject, new Vector3(0.5f, gameOverText.transform.position.y, gameOverText.transform.position.z), 1);
			iTween.FadeTo(outOfBulletsText.gameObject, 1, 1);
			iTween.FadeTo(gameOverText.gameObject, 1, 1);
			yield return new WaitForSeconds(2);
			iTween.FadeTo(outOfBulletsText.gameObject, 0, 1);
			iTween.FadeTo(gameOverText.gameObject, 0, 1);
			yield return new WaitForSeconds(1);
		}
		else if(timeLeft == 0)
		{
			iTween.MoveTo(outOfTimeText.gameObject, new Vector3(0.5f, outOfTimeText.transform.position.y, outOfTimeText.transform.position.z), 1);
			iTween.MoveTo(gameOverText.gameObject, new Vector3(0.5f, gameOverText.transform.position.y, gameOverText.transform.position.z), 1);
			iTween.FadeTo(outOfTimeText.gameObject, 1, 1);
			iTween.FadeTo(gameOverText.gameObject, 1, 1);
			yield return new WaitForSeconds(2);
			iTween.FadeTo(outOfTimeText.gameObject, 0, 1);
			iTween.FadeTo(gameOverText.gameObject, 0, 1);
			yield return new WaitForSeconds(1);
		}
		// score is the total over all rounds, so it can pass 10000 even though the last round fell
		// short. A missing HighScore key reads as 0.
		if (score > PlayerPrefs.GetInt("HighScore") && score >= 10000)
		{
			highScoreText.enabled = true;
			iTween.FadeTo(highScoreText.gameObject, 1, 1);
			PlayerPrefs.SetInt("HighScore", score);
			yield return new WaitForSeconds(4);
		}
		Application.LoadLevel("MainMenu");
		// round and score are reset here so that the next game starts at round 1 with score 0.
		round = 0;
		score = 0;
	}

	public virtual IEnumerator DisplayLevelNo()
	{
		// The "Level" label and its number slide in to x 0.47 and 0.54 while fading in, then slide
		// out to -0.1 and 1.05 in opposite directions and fade out over 0.5 s.
		iTween.FadeTo(levelText.gameObject, 1, 1);
		iTween.FadeTo(level.gameObject, 1, 1);
		iTween.MoveTo(levelText.gameObject, new Vector3(0.47f, levelText.transform.position.y, levelText.transform.position.z), 1);
		iTween.MoveTo(level.gameObject, new Vector3(0.54f, level.transform.position.y, level.transform.position.z), 1);
		yield return new WaitForSeconds(1);
		iTween.MoveTo(levelText.gameObject, new Vector3(-0.1f, levelText.transform.position.y, levelText.transform.position.z), 1);
		iTween.MoveTo(level.gameObject, new Vector3(1.05f, level.transform.position.y, level.transform.position.z), 1);
		iTween.FadeTo(levelText.gameObject, 0, 0.5f);
		iTween.FadeTo(level.gameObject, 0, 0.5f);
	}
}
