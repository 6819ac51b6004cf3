using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

// The tests share the engine's state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	/// <summary>A fresh start of the game: sound on, no ad shown yet, logged out, the example's scene and its first frame.</summary>
	public static GameUI_Logic Launch()
	{
		Sound_Logic.mute = false;
		GameData.TimesPlayed = 0;
		GameData.AdvertismentMode = -1;
		GameData.ShowCharboost = true;
		FB.LogOut();
		GameUI_Logic ui = Scene.Build().GetComponent<GameUI_Logic>();
		Host.Frame(Scene.FrameTime);
		return ui;
	}

	/// <summary>A launch past the tutorial, with the run started.</summary>
	public static GameUI_Logic Play()
	{
		PlayerPrefs.SetInt("Tutorial", 0);
		GameUI_Logic ui = Launch();
		ui.OnStart();
		return ui;
	}

	/// <summary>What the stand-ins print while the action runs.</summary>
	public static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try { action(); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	/// <summary>The value after each frame, for the given seconds.</summary>
	public static float[] Track(float seconds, Func<float> value)
	{
		return Enumerable.Range(0, (int)Math.Round(seconds / Scene.FrameTime)).Select(frame => { Host.Frame(Scene.FrameTime); return value(); }).ToArray();
	}

	public static GameObject[] Meteors()
	{
		return GameObject.FindGameObjectsWithTag("Meteorite");
	}
}
