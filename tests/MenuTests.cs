/*
 * Checks each MainMenu and HowToPlay button by tap or click, the label that shows the saved high
 * score, and that a miss, a moved touch or a collider in front presses nothing.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	// The button's command loads the level, the button grows 1.5 times in x and z, and the level's object is there.
	static void AssertLoadsAndGrows(string button, string command, string level, string levelObject)
	{
		Transform grown = Find(button).transform;
		Assert.Equal("LoadLevel " + level + "\n", Play(command));
		Assert.Equal(4 * 1.5f, grown.localScale.x, 3);
		Assert.Equal(1.5f * 1.5f, grown.localScale.z, 3);
		Assert.NotNull(Find(levelObject));
	}

	/// <summary>
	/// (400, 336) is world (0, 0, 2), the middle of Button_Start. (400, 240), (400, 48), (400, 144)
	/// and (688, 48) land on the other buttons in the same way.
	/// </summary>
	[Fact]
	public void TapOnStartLoadsLevel1AndGrowsTheButton() { AssertLoadsAndGrows("Button_Start", "touch 400 336 began", "Level1", "Scene"); }

	[Fact]
	public void ClickOnHowToPlayLoadsHowToPlayAndGrowsTheButton() { AssertLoadsAndGrows("Button_HowToPlay", "mouse 400 240 down", "HowToPlay", "Button_Back"); }

	[Fact]
	public void BackLoadsMainMenuAndGrowsTheButton()
	{
		Play("load HowToPlay");
		AssertLoadsAndGrows("Button_Back", "touch 400 48 began", "MainMenu", "Button_Start");
	}

	[Fact]
	public void ExitQuitsAndTheEditorSaysSo()
	{
		Assert.Equal("Quit\n", Play("touch 400 144 began"));
		// A mouse click sets isEditor, which adds the editor's line after Quit.
		Assert.Equal("Quit\nApplication has Quit\n", Play("mouse 400 144 down"));
	}

	[Fact]
	public void SocialButtonOpensThePage()
	{
		Assert.Equal("OpenURL https://social.example/game-page\n", Play("touch 688 48 began"));
	}

	[Fact]
	public void HighScoreLabelShowsTheSavedScore()
	{
		PlayerPrefs.SetInt("HighScore", 12500);
		Play("load MainMenu\nwait 0.02");
		Assert.Equal("12500", Text("HighScore"));
	}

	[Fact]
	public void MissOrColliderInFrontDoesNothing()
	{
		Assert.Equal("", Play("touch 100 400 began\nmouse 100 400 down\ntouch 400 336 moved"));
		GameObject cover = new GameObject("Cover");
		// The cover spans y 0.5 to 1.5, above Button_Start, so the ray cast down from the HUD
		// camera hits the cover first.
		cover.transform.position = new Vector3(0, 1, 2);
		cover.AddComponent(typeof(Collider));
		Assert.Equal("", Play("touch 400 336 began\nmouse 400 336 down"));
		Assert.Equal(4, Find("Button_Start").transform.localScale.x);
	}
}
