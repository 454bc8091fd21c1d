using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, on a clean engine and clean PlayerPrefs, and plays it with the start's commands.
/// </summary>
public abstract class Play
{
	protected readonly StringWriter output = new StringWriter();

	protected Play ()
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		Start();
	}

	// A new run of the program: only the PlayerPrefs file is kept.
	protected static void Start ()
	{
		Host.Reset();
		Scenes.Register();
		Application.LoadLevel("MainMenu");
		Program.Frames(2);
	}

	protected static void Do (params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
	}

	protected static string Text (string name)
	{
		return Program.Find(name).GetComponent<UILabel>().text;
	}

	protected static bool Shows (string name)
	{
		return Program.Find(name) != null;
	}

	protected static T Find<T> () where T : class
	{
		return UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
	}

	// The ground pieces laid so far, by tier, oldest first.
	protected static string[] Pieces ()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(GroundControl))
			.Select(ground => ((GroundControl)ground).transform.parent.name)
			.Select(name => name.Substring(0, name.IndexOfAny("0123456789".ToCharArray()))).ToArray();
	}

	// A new player's race on Mountain: the level goal and its reward of 25000, then out of fuel and back to the menu.
	protected static void Race (int coinsPickedUp = 0)
	{
		Do("click CarNext", "click StageNext", "click Play");
		Find<GameManager>().AddCoin(coinsPickedUp);
		Do("hold Gas", "wait 43", "key escape");
	}
}
