/*
 * Checks which interstitial network is shown at the end of each run. The ad mode is set through a
 * local file that the highscores controller reads as the server's answer. Each check resets the
 * play count and labels every run by the console lines printed while it is ended and retried.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests
{
	/// <summary>The network of the ad each of the runs ends with, "-" for none, with the server's file answering the mode.</summary>
	static string[] Ads(GameUI_Logic ui, string mode, int runs)
	{
		string server = Path.Combine(Path.GetTempPath(), "adv_mode_test.txt");
		File.WriteAllText(server, mode);
		HighscoresController highscores = ui.GetComponent<HighscoresController>();
		highscores.AdvModeUrl = new Uri(server).AbsoluteUri;
		highscores.GetAdvMode();
		Host.Frame(Scene.FrameTime);
		GameData.TimesPlayed = 0;
		// A run counts as an ad only if both the network's showing line and its analytics design
		// event are printed; either one alone gives "-".
		return Enumerable.Range(0, runs).Select(run => Game.Printed(() =>
		{
			Scene.Run(0.5f);
			GameData.current_planet_lives = 0;
			Scene.Run(0.5f);
			ui.OnRetry();
		})).Select(printed => printed.Contains("AdMob: showing") && printed.Contains("design event admob") ? "AdMob"
			: printed.Contains("Chartboost: showing") && printed.Contains("design event chartboost") ? "Chartboost" : "-").ToArray();
	}

	[Fact]
	public void AnAdOnTheFirstAndEveryThirdEndScreenAndANewAdMobAdAfterEachOne()
	{
		GameUI_Logic ui = null;
		Assert.Contains("test devices: " + Environment.MachineName, Game.Printed(() => ui = Game.Play()));
		Assert.Equal(new[] { "AdMob", "-", "-", "AdMob", "-", "-", "AdMob" }, Ads(ui, "0", 7));
	}

	[Fact]
	public void TheServersModeChoosesTheNetworkAndAnUnreadableAnswerLeavesIt()
	{
		GameUI_Logic ui = Game.Play();
		// Mode -1 alternates the networks, starting with Chartboost, which Game.Launch selects by
		// setting ShowCharboost.
		Assert.Equal(new[] { "Chartboost", "-", "-", "AdMob", "-", "-", "Chartboost" }, Ads(ui, "-1", 7));
		Assert.Equal(new[] { "Chartboost", "-", "-", "Chartboost" }, Ads(ui, "1", 4));
		Assert.Equal(new[] { "Chartboost" }, Ads(ui, "no mode", 1));
	}
}
