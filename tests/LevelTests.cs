/*
 * Drives Level1 through the start's command runner and checks the clock, the D-pad, turning,
 * shooting, targets, the end of a level, the high score, quitting, the ratio fixer and the debug
 * labels. Touch pixels map to the HUD as in Program.Build, 48 pixels a unit from (400, 240), so
 * (112, 96) lands on D_Pad_Base at (-6, -3) and (688, 96) lands on Button_Shoot at (6, -3). Some
 * tests set Scene's static fields or component fields directly to reach a state quickly.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// One frame after the load lets every script's Awake and Start run before a test begins.
	/// </summary>
	public LevelTests() { Play("load Level1\nwait 0.02"); }

	static T Part<T>(string name) where T : Component { return (T)Find(name).GetComponent(typeof(T)); }

	static Vector3 Position(string name) { return Find(name).transform.position; }

	[Fact]
	public void ClockCountsDownAndHudFollowsScene()
	{
		Play("wait 0.5");
		Assert.InRange(Find("GUI Text_Level").guiText.alpha, .4f, .6f);
		Assert.InRange(Position("GUI Text_Level").x, .1f, .3f);
		Play("wait 0.98");
		// After 0.02 + 0.5 + 0.98 = 1.5 s, the clock shows 59 and the other labels keep their
		// built values.
		Assert.Equal(new[] { "59", "0", "1", "30" }, new[] { Text("GUI Text_Time_No"), Text("GUI Text_Score_No"), Text("GUI Text_Round_No"), Text("GUI Text_Bullets_No") });
		Play("wait 1.1");
		Assert.Equal(0, Find("GUI Text_Level_No").guiText.alpha);
		Assert.Equal(1.05f, Position("GUI Text_Level_No").x, 3);
		Play("wait 57.5");
		Assert.Equal("0", Text("GUI Text_Time_No"));
	}

	[Fact]
	public void DpadDragMovesThePlayerAndReleaseResetsIt()
	{
		Vector3 stick = Position("D_Pad_Stick");
		// A drag of 72 pixels right and up is 1.5 world units each way.
		Assert.EndsWith("D_Pad right\nD_Pad front\n", Play("touch 112 96 began\ntouch 184 168 moved 72 72"));
		Assert.True(Find("D_Pad_Base").renderer.enabled);
		Play("wait 0.5");
		Assert.True(Position("Player").x < -1 && Position("Player").z < -1);
		Play("touch 184 168 ended");
		Assert.Equal(stick, Position("D_Pad_Stick"));
		Assert.Equal(0, Part<D_Pad>("Prefab_D_Pad").direction.x);
		Assert.False(Find("D_Pad_Base").renderer.enabled);
		Assert.Contains("D_Pad right\nD_Pad front\n", Play("mouse 112 96 down\nmouse 184 168 held\nmouse 184 168 up"));
	}

	[Fact]
	public void DpadDeadZoneFloatingPadAndPlayArea()
	{
		// A move of 24 pixels is only half a unit, which is inside the dead zone.
		Play("touch 112 96 began\ntouch 136 120 moved 24 24\nwait 0.5");
		Assert.Equal(new Vector3(0, -50, 0), Position("Player"));
		Play("touch 112 96 ended\ntouch 300 300 began");
		// The pad follows a touch that begins away from it: pixel (300, 300) is world ((300 - 400)
		// / 48, 0, (300 - 240) / 48).
		Assert.Equal(new Vector3(-100 / 48f, 0, 60 / 48f), Position("Prefab_D_Pad"));
		Play("touch 300 300 ended\ntouch 112 96 began\ntouch 184 96 moved 72 0\nwait 3");
		float x = Position("Player").x;
		// The PlayArea overlap holds while |x| < (1 + 10) / 2 = 5.5, so the player stops near -5.5
		// and is still there a second later.
		Assert.InRange(x, -5.6f, -5.4f);
		Play("wait 1");
		Assert.Equal(x, Position("Player").x);
	}

	[Fact]
	public void FingerOnTheRightHalfTurnsPlayerAndPitchesCameraWithinLimit()
	{
		Play("touch 600 300 moved 20 0");
		Quaternion turn = Find("Player").transform.rotation;
		// Euler(0, 180, 0) has w near 0, so a w below -0.01 with x and z still 0 shows a further
		// yaw.
		Assert.True(turn.w < -.01f && turn.x == 0 && turn.z == 0);
		for (int i = 0; i < 12; i++) Play("touch 600 300 moved 0 30");
		// x is the sine of half the pitch, so a value between -0.6 and -0.5 puts the limit between
		// 60° and about 74°.
		Assert.InRange(Find("Main Camera").transform.rotation.x, -.6f, -.5f);
		for (int i = 0; i < 25; i++) Play("touch 600 300 moved 0 -30");
		Assert.InRange(Find("Main Camera").transform.rotation.x, .5f, .6f);
		Play("touch 112 96 began; 600 300 ended 20 0");
		turn = Find("Player").transform.rotation;
		Play("touch 112 96 stationary\ntouch 112 96 stationary");
		Assert.Equal(turn, Find("Player").transform.rotation);
	}

	[Fact]
	public void FireSpendsABulletGrowsCrosshairAndStrikesTheTargetInLine()
	{
		// The shot plays the player's sound and scales the crosshair from 0.5 up to 0.75.
		Assert.Equal("Sound Player\n", Play("touch 688 96 began"));
		Assert.Equal(.75f, Find("Crosshair").transform.localScale.x, 3);
		Play("wait 0.06");
		Assert.Equal(.5f, Find("Crosshair").transform.localScale.x, 3);
		Assert.Equal("Sound Player\n", Play("mouse 688 96 down\nwait 0.02"));
		Assert.Equal("28", Text("GUI Text_Bullets_No"));
		// The target is moved straight ahead of the player, which faces -z.
		Find("Target 1").transform.position = new Vector3(0, -50, -10);
		Play("touch 688 96 began\nwait 1");
		Assert.Equal("UsedTarget", Find("Target 1").tag);
		// A z of 0.707, which is sin 45°, is a 90° turn about z.
		Assert.Equal(.707f, Find("Target 1").transform.rotation.z, 2);
		Assert.Equal("Target", Find("Target 2").tag);
	}

	[Fact]
	public void NoShotWithoutBulletsOrWhileEndTextsShow()
	{
		Part<Scene>("Scene").displayText = true;
		Assert.Equal("", Play("touch 688 96 began"));
		Part<Scene>("Scene").displayText = false;
		Scene.bullets = 0;
		Assert.Equal("", Play("touch 688 96 began"));
		Assert.Equal(0, Scene.bullets);
	}

	[Fact]
	public void StruckTargetScoresLeavesAndIsReplaced()
	{
		// At x = 0.5 the target's 2-unit width still spans x = 0.
		Find("Target 1").transform.position = new Vector3(.5f, -50, -10);
		Play("touch 688 96 began\nwait 0.02");
		Assert.Equal("1000", Text("GUI Text_Score_No"));
		Play("wait 6");
		Assert.Equal(-16, Position("Target 1").x, 3);
		Play("wait 11");
		GameObject next = Find("Prefab_Target(Clone)");
		Assert.InRange(next.transform.position.x, 15.9f, 16);
		Play("wait 1");
		Assert.InRange(next.transform.position.x, 13.3f, 13.6f);
		Play("wait 18.9");
		Assert.NotNull(Find("Target 1"));
		Play("wait 0.2");
		Assert.Null(Find("Target 1"));
	}

	[Fact]
	public void TargetPointsAndSpeedsFollowLaneAndRound()
	{
		Target target = Part<Target>("Target 1");
		float[] lanes = { -10, -18, -26, -33, -41, -48 }, factors = { 1, 1.2f, 1.5f, 1.7f, 2, 2.2f };
		for (int lane = 0; lane < lanes.Length; lane++)
		{
			target.transform.position = new Vector3(5, -50, lanes[lane]);
			int before = Scene.score;
			target.Score();
			// Lane index i is worth 1000 + 500 i points, so the last lane, at z = -48, gives 3500.
			Assert.Equal(1000 + 500 * lane, Scene.score - before);
			target.SetSpeeds();
			// At x = 5 the speed is negative and grows with the lane, from -2.5 on the first lane
			// to -5.5 on the last.
			Assert.Equal(-2.5f * factors[lane], target.speed, 3);
		}
		Scene.round = 2;
		target.transform.position = new Vector3(-5, -50, -41);
		target.SetSpeeds();
		Assert.Equal(6, target.speed, 3);
		target.transform.position = new Vector3(14, -50, -10);
		Play("wait 0.02");
		Assert.True(target.speed > 0);
	}

	[Fact]
	public void TimeOutUnder10000ShowsTheEndAndReturnsToMenu()
	{
		Play("wait 61.1");
		// At 0.02 + 61.1 = 61.12 s, Out of time sits mid-screen, Game over is fully shown and Out
		// of bullets stays hidden.
		Assert.Equal(.5f, Position("GUI Text_OutOfTime").x, 2);
		Assert.Equal(1, Find("GUI Text_GameOver").guiText.alpha, 2);
		Assert.Equal(0, Find("GUI Text_OutOfBullets").guiText.alpha);
		Assert.Equal("LoadLevel MainMenu\n", Play("wait 2.5"));
		Assert.Equal(0, Scene.round + Scene.score);
	}

	[Fact]
	public void EndingBranchesOnBulletsAndLevelScore()
	{
		Scene.bullets = 0;
		Play("wait 1");
		Assert.Equal(1, Find("GUI Text_OutOfBullets").guiText.alpha, 1);
		Assert.Equal(0, Find("GUI Text_OutOfTime").guiText.alpha);
		Play("load Level1\nwait 0.02");
		int round = Scene.round;
		Scene.score += 10000;
		Scene.bullets = 0;
		// With 10000 reached and no bullets left, the next frame reloads Level1.
		Assert.Equal("LoadLevel Level1\n", Play("wait 0.02"));
		Play("wait 0.02");
		// The reloaded level raises the round, refills 30 bullets and keeps the score.
		Assert.Equal(new[] { round + 1, 30, 10000 }, new[] { Scene.round, Scene.bullets, Scene.score });
		Scene.score += 10000;
		Assert.Equal("LoadLevel Level1\n", Play("wait 60"));
	}

	[Fact]
	public void HighScoreSavedOnlyWhenAtLeast10000AndBetter()
	{
		// Each case is the score, the saved high score, and the high score expected afterwards.
		int[][] cases = { new[] { 9000, 0, 0 }, new[] { 12000, 15000, 15000 }, new[] { 12000, 11000, 12000 } };
		foreach (int[] c in cases)
		{
			PlayerPrefs.SetInt("HighScore", c[1]);
			Scene.score = c[0];
			Play("load Level1\nwait 64");
			GameObject text = Find("GUI Text_HighScore");
			Assert.Equal(c[2] == c[0], text != null && text.guiText.enabled && text.guiText.alpha > .9f);
			Play("wait 4");
			Assert.Equal(c[2].ToString(), Text("HighScore"));
		}
	}

	[Fact]
	public void QuitVibratesOnDeviceAndEndsTheGame()
	{
		Scene.score = 500;
		// (709, 432) is world (6.44, 0, 4), inside Button_Quit after its shift. Touch input clears
		// isEditor, so Vibrate is printed here but not for the mouse.
		Assert.Equal("Vibrate\nLoadLevel MainMenu\n", Play("touch 709 432 began"));
		Assert.Equal(0, Scene.round + Scene.score);
		Assert.Equal("LoadLevel Level1\nLoadLevel MainMenu\n", Play("load Level1\nwait 0.02\nmouse 709 432 down"));
	}

	[Fact]
	public void RatioFixerMovesOrStretchesForThe800By480Screen()
	{
		// The shift is (1.667 - 1.780) × 5, about -0.566, which puts Button_Quit's x near 6.434.
		float shift = (800 / 480f - 1.779817f) * 240 / 48;
		Assert.Equal(7 + shift, Position("Button_Quit").x, 3);
		Assert.Equal(3 * 800 / 480f / 1.779817f, Find("Button_Shoot").transform.localScale.x, 3);
		Play("load Level1");
		GUI_Ratio_Fixer fixer = Part<GUI_Ratio_Fixer>("Button_Quit");
		fixer.fixScale = true;
		// With both flags set on a fresh load, the fixer prints an error and leaves the built
		// position and scale.
		Assert.Equal("Error : Both fixScale && fixPosition on [Button_Quit] selected.Please select only one.\n", Play("wait 0.02"));
		Assert.Equal(new Vector3(7, 0, 4), Position("Button_Quit"));
		Assert.Equal(2, Find("Button_Quit").transform.localScale.x);
	}

	[Fact]
	public void DebuggingShowsEachControlsTouchIndex()
	{
		Play("touch 112 96 began; 688 96 began");
		Assert.Equal("Dpad Touch is 2", Text("DpadTouch"));
		Assert.Equal("Shoot Touch is 2", Text("ShootTouch"));
	}

	[Fact]
	public void PlayerMovesOnlyBeyondTheDeadZone()
	{
		D_Pad pad = Part<D_Pad>("Prefab_D_Pad");
		pad.direction = new Vector3(1, 0, -1);
		Play("wait 0.5");
		Assert.Equal(new Vector3(0, -50, 0), Position("Player"));
		pad.direction = new Vector3(-1.5f, 0, 2);
		Play("wait 0.5");
		// The expected position negates x and z of (-1.5, 0, 2), as the player's 180° yaw from the
		// build would.
		Assert.Equal(1.5f, Position("Player").x, 3);
		Assert.Equal(-2, Position("Player").z, 3);
	}
}
