// The start: plays the host's part that Unity would play. It loads the game's scenes, then turns each line on standard input into touches, keys and frames.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public const float FrameTime = 0.02f;
	const string Usage = "commands: click NAME | hold NAME | release NAME | key escape | tap X | wait S | look";

	public static void Main ()
	{
		Scenes.Register();
		Application.LoadLevel("MainMenu");
		Frames(2);
		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Frames (int count)
	{
		for (int i = 0; i < count && !Host.HasQuit; i++)
			Host.Step(FrameTime);
	}

	// The active object of that name, as NGUI would find it under a touch.
	public static GameObject Find (string name)
	{
		return Host.Active().Find(go => go.name == name);
	}

	public static void Run (string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		GameObject target = Find(argument);
		float number;
		bool isNumber = float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		switch (words[0])
		{
		case "click" when target != null:
			target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
			break;
		case "hold" when target != null:
		case "release" when target != null:
			target.SendMessage("OnPress", words[0] == "hold", SendMessageOptions.DontRequireReceiver);
			break;
		case "key" when argument == "escape":
			Host.PressKey(KeyCode.Escape);
			break;
		case "tap" when isNumber:
			Host.Tap(number);
			break;
		case "wait" when isNumber:
			Frames((int)Math.Round(number / FrameTime));
			return;
		case "look":
			Look();
			return;
		default:
			Console.WriteLine(Usage);
			return;
		}
		// A scene loaded at the end of the frame starts in the next one.
		int loads = Host.Loads;
		Frames(1);
		if (Host.Loads != loads) Frames(1);
	}

	static void Look ()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		foreach (GameObject go in Host.Active())
		{
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			if (label != null && label.enabled) Console.WriteLine(go.name + ": " + label.text);
			if (sprite != null) Console.WriteLine(go.name + ": fill " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
			if (go.GetComponent<CameraControl>() != null) Console.WriteLine(go.name + ": " + go.transform.position);
		}
	}
}
