/*
 * Checks the Facebook flow: logging in from the end screen, posting the best time and ranking it
 * against the other players' scores. The expected percentages come from the players listed in
 * FB.PlayersFile.
 */
using System.Collections.Generic;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FacebookTests
{
	[Fact]
	public void TheButtonLogsInAndTheEndScreenComparesTheTimesWithTheOtherPlayers()
	{
		PlayerPrefs.SetFloat("BestTime", 60);
		GameUI_Logic ui = Game.Play();
		Text text = ui.FBLoginText.GetComponent<Text>();
		GameData.current_planet_lives = 0;
		Scene.Run(1);
		Assert.Equal("login to compare results", text.text);
		Assert.True(ui.FacebookOnStart.interactable && ui.FacebookOnEnd.interactable);

		// Login takes effect within the next 5 seconds. With a best time of 60 the score shows 0
		// and the best beats 66 % of the others, and both Facebook buttons are disabled once
		// logged in.
		ui.OnSubmintScore();
		Scene.Run(5);
		Assert.True(FB.IsLoggedIn);
		Assert.Equal("You are better than 66 %", text.text);
		Assert.Equal("0", ui.scoretext.text);
		Assert.Equal("66", ui.bestScoreText.text);
		Assert.False(ui.FacebookOnStart.interactable || ui.FacebookOnEnd.interactable);

		ui.OnRetry();
		PlayerPrefs.SetFloat("BestTime", 90);
		GameData.current_planet_lives = 0;
		Scene.Run(4);
		Assert.Equal("You are #1", text.text);
	}

	[Fact]
	public void SetScorePostsTheBestTimeAndGivesTheShareOfTheOthersWithALowerScore()
	{
		GameUI_Logic ui = Game.Launch();
		HighscoresController highscores = ui.GetComponent<HighscoresController>();
		FB.LogInWithPublishPermissions(new[] { "publish_actions" });
		int BetterThan(float best)
		{
			PlayerPrefs.SetFloat("BestTime", best);
			highscores.SetScore();
			Scene.Run(3.5f);
			return int.Parse(ui.bestScoreText.text);
		}

		Assert.Equal(33, BetterThan(50.7f));
		// A best time of 50.7 seconds is posted as a score of 50 under user id 0.
		FB.API("/app/scores", HttpMethod.GET, result => Assert.Contains((List<object>)result.ResultDictionary["data"],
			entry => (long)((Dictionary<string, object>)entry)["score"] == 50 && (string)((Dictionary<string, object>)((Dictionary<string, object>)entry)["user"])["id"] == "0"));
		Assert.Equal(0, BetterThan(20));
		Assert.Equal("Keep trying", ui.FBLoginText.GetComponent<Text>().text);
		string players = FB.PlayersFile;
		// An empty temporary file as the players list gives 100. The finally block restores the
		// shared path for later tests.
		FB.PlayersFile = Path.GetTempFileName();
		try { Assert.Equal(100, BetterThan(20)); }
		finally
		{
			File.Delete(FB.PlayersFile);
			FB.PlayersFile = players;
		}
	}
}
