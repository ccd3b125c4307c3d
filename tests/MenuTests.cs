using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static void AssertGrown(Transform button, float x, float z)
	{
		Assert.Equal(x * 1.5f, button.localScale.x, 3);
		Assert.Equal(z * 1.5f, button.localScale.z, 3);
	}

	[Fact]
	public void TapOnStartLoadsLevel1AndGrowsTheButton()
	{
		Transform button = Find("Button_Start").transform;
		Assert.Equal("LoadLevel Level1\n", Play("touch 400 336 began"));
		AssertGrown(button, 4, 1.5f);
		Assert.NotNull(Find("Scene"));
	}

	[Fact]
	public void ClickOnHowToPlayLoadsHowToPlayAndGrowsTheButton()
	{
		Transform button = Find("Button_HowToPlay").transform;
		Assert.Equal("LoadLevel HowToPlay\n", Play("mouse 400 240 down"));
		AssertGrown(button, 4, 1.5f);
		Assert.NotNull(Find("Button_Back"));
	}

	[Fact]
	public void BackLoadsMainMenuAndGrowsTheButton()
	{
		Play("load HowToPlay");
		Transform button = Find("Button_Back").transform;
		Assert.Equal("LoadLevel MainMenu\n", Play("touch 400 48 began"));
		AssertGrown(button, 4, 1.5f);
		Assert.NotNull(Find("Button_Start"));
	}

	[Fact]
	public void ExitQuitsAndTheEditorSaysSo()
	{
		Assert.Equal("Quit\n", Play("touch 400 144 began"));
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
		cover.transform.position = new Vector3(0, 1, 2);
		cover.AddComponent(typeof(Collider));
		Assert.Equal("", Play("touch 400 336 began\nmouse 400 336 down"));
		Assert.Equal(4, Find("Button_Start").transform.localScale.x);
	}
}
