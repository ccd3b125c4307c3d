// The start: it does the engine's part for the game's scripts. It builds each level of the build as its
// scene holds it, in plain boxes with no art, runs the frames with the input of a command file, one
// command a line, and prints what happens.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Boot();
		TextReader commands = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		for (string line; (line = commands.ReadLine()) != null; ) Run(line);
	}

	// An 800 by 480 screen, 0.02 s a frame, starting on MainMenu.
	public static void Boot()
	{
		Screen.width = 800;
		Screen.height = 480;
		Time.time = 0;
		Time.deltaTime = 0.02f;
		Engine.levels = new[] { "MainMenu", "HowToPlay", "Level1" };
		Engine.build = Build;
		Engine.Load("MainMenu");
	}

	public static void Run(string line)
	{
		string[] word = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0 || word[0].StartsWith("#")) return;
		switch (word[0])
		{
			case "load":
				Engine.Load(word[1]);
				break;
			case "wait":
				for (int frames = (int)Math.Round(float.Parse(word[1]) / Time.deltaTime); frames > 0; frames--) Engine.Frame();
				break;
			case "show":
				Show();
				break;
			case "mouse":
				Application.isEditor = true;
				Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
				Input.mouseDown = word[3] == "down";
				Input.mouseHeld = word[3] != "up";
				Input.mouseUp = word[3] == "up";
				InputFrame();
				break;
			case "touch":
				Application.isEditor = false;
				Input.touches = line.Trim().Substring(5).Split(';').Select(Finger).ToArray();
				InputFrame();
				break;
			default:
				Console.WriteLine("Unknown command: " + line);
				break;
		}
	}

	// One frame with the input set, then none.
	static void InputFrame()
	{
		Engine.Frame();
		Input.touches = new Touch[0];
		Input.mouseDown = Input.mouseHeld = Input.mouseUp = false;
	}

	// X Y PHASE [DX DY]
	static Touch Finger(string text)
	{
		string[] word = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		Touch touch = new Touch();
		touch.position = new Vector2(float.Parse(word[0]), float.Parse(word[1]));
		touch.phase = Enum.Parse<TouchPhase>(word[2], true);
		if (word.Length > 4) touch.deltaPosition = new Vector2(float.Parse(word[3]), float.Parse(word[4]));
		return touch;
	}

	static void Show()
	{
		foreach (GameObject o in Engine.objects)
		{
			string line = o.name + " [" + o.tag + "] position " + o.transform.position + " rotation " + o.transform.rotation + " scale " + o.transform.localScale;
			if (o.renderer != null) line += " visible " + o.renderer.enabled;
			if (o.guiText != null) line += " text \"" + o.guiText.text + "\" alpha " + o.guiText.alpha.ToString("F2") + " enabled " + o.guiText.enabled;
			Console.WriteLine(line);
		}
	}

	// The HUD camera looks down on the HUD laid out at y = 0, 48 pixels to a world unit, so screen pixel
	// (X, Y) lies over world ((X - 400) / 48, 0, (Y - 240) / 48). The game world lies below, at y = -50.
	static void Build(string level)
	{
		Box("HUD_Camera", 0, 10, 0, 1, 1, 1, typeof(Camera)).transform.rotation = Quaternion.Euler(90, 0, 0);
		if (level == "MainMenu")
		{
			Button("Button_Start", 0, 2, 4, 1.5f, typeof(Button_Start));
			Button("Button_HowToPlay", 0, 0, 4, 1.5f, typeof(Button_HowToPlay));
			Button("Button_Exit", 0, -2, 4, 1.5f, typeof(Button_Exit));
			Button("Button_FaceBook", 6, -4, 3, 1.5f, typeof(Button_FaceBook));
			Label("HighScore", .5f, .9f, "").AddComponent(typeof(HighScore));
		}
		else if (level == "HowToPlay")
			Button("Button_Back", 0, -4, 4, 1.5f, typeof(Button_Back));
		else if (level == "Level1")
		{
			Box("Scene", 0, 0, 0, 1, 1, 1, typeof(Scene));
			Label("GUI Text_Time_No", .9f, .95f, "60");
			Label("GUI Text_Score_No", .1f, .95f, "0");
			Label("GUI Text_Round_No", .5f, .95f, "1");
			Label("GUI Text_Bullets_No", .9f, .05f, "30");
			Label("GUI Text_Level", -.1f, .5f, "Level");
			Label("GUI Text_Level_No", 1.05f, .5f, "1");
			Label("GUI Text_OutOfBullets", 1.5f, .6f, "Out of bullets");
			Label("GUI Text_OutOfTime", 1.5f, .6f, "Out of time");
			Label("GUI Text_GameOver", 1.5f, .5f, "Game over");
			Label("GUI Text_HighScore", .5f, .4f, "New high score").guiText.enabled = false;
			Box("Prefab_Button_Shoot", 6, 0, -3, 1, 1, 1, typeof(Button_Shoot));
			((GUI_Ratio_Fixer)Button("Button_Shoot", 6, -3, 3, 3, typeof(GUI_Ratio_Fixer)).GetComponent(typeof(GUI_Ratio_Fixer))).fixScale = true;
			D_Pad pad = (D_Pad)Box("Prefab_D_Pad", -6, 0, -3, 1, 1, 1, typeof(D_Pad)).GetComponent(typeof(D_Pad));
			pad.hideOnTouchEnded = true;
			pad.fixDpadPosition = false;
			Button("D_Pad_Base", -6, -3, 4, 4);
			Box("D_Pad_Stick", -6, .1f, -3, 1.5f, .1f, 1.5f, typeof(Renderer));
			Box("Crosshair", 0, 0, 0, .5f, .5f, .5f, typeof(Renderer), typeof(CrossHair));
			((GUI_Ratio_Fixer)Button("Button_Quit", 7, 4, 2, 1, typeof(Button_Quit), typeof(GUI_Ratio_Fixer)).GetComponent(typeof(GUI_Ratio_Fixer))).fixPosition = true;
			// The player faces the lanes along -z; the camera keeps no yaw, as under the player in the scene.
			GameObject player = Box("Player", 0, -50, 0, 1, 2, 1, typeof(Collider), typeof(AudioSource), typeof(Player));
			player.tag = "Player";
			player.transform.rotation = Quaternion.Euler(0, 180, 0);
			Box("Main Camera", 0, -49, 0, 1, 1, 1);
			((Collider)Box("PlayArea", 0, -50, 0, 10, 4, 10, typeof(Collider)).GetComponent(typeof(Collider))).isTrigger = true;
			float[] lanes = { -10, -18, -26, -33, -41, -48 };
			for (int i = 0; i < lanes.Length; i++) Target("Target " + (i + 1), i % 2 == 0 ? 10 : -10, lanes[i]);
			GameObject prefab = Target("Prefab_Target", 0, 0);
			Engine.objects.Remove(prefab);
			Resources.assets["Prefabs/Prefab_Target"] = prefab;
			Label("DpadTouch", .1f, .8f, "");
			Label("ShootTouch", .1f, .75f, "");
			Box("Debugging", 0, 0, 0, 1, 1, 1, typeof(Debugging));
		}
	}

	static GameObject Box(string name, float x, float y, float z, float width, float height, float depth, params Type[] parts)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		o.transform.localScale = new Vector3(width, height, depth);
		foreach (Type part in parts) o.AddComponent(part);
		return o;
	}

	static GameObject Button(string name, float x, float z, float width, float depth, params Type[] scripts)
	{
		return Box(name, x, 0, z, width, .1f, depth, new[] { typeof(Collider), typeof(Renderer) }.Concat(scripts).ToArray());
	}

	// A GUIText, placed in viewport units.
	static GameObject Label(string name, float x, float y, string text)
	{
		GameObject o = Box(name, x, y, 0, 1, 1, 1, typeof(GUIText));
		o.guiText.text = text;
		return o;
	}

	static GameObject Target(string name, float x, float z)
	{
		GameObject target = Box(name, x, -50, z, 2, 2, .2f, typeof(Collider), typeof(Renderer), typeof(Target));
		target.tag = "Target";
		return target;
	}
}
