/*
 * Checks the meteors: how they spawn from the five generators through the pool, when the waves
 * come, what a landing costs, and how a run ends with its best time, analytics and ad. The tests
 * step the shared engine with Scene.Run and Host.Frame and read GameData's static counters
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MeteorTests
{
	/// <summary>
	/// The x of each of the five generators; every spawned meteor must sit at one of these.
	/// </summary>
	static readonly float[] GeneratorX = { -2.4f, -1.2f, 0, 1.2f, 2.4f };

	[Fact]
	public void MeteorsSpawnFromRandomGeneratorsThroughThePoolAtTheCurvesGapAndSpeed()
	{
		Game.Play();
		GameObject first = Assert.Single(Game.Meteors());
		Assert.Contains(first.transform.position.x, GeneratorX);
		Assert.Equal(5.67f, first.transform.position.y);
		// The expected vertical speed is (-5 - 5.67) * 3 / 10 = -3.201 per second, checked to
		// three places.
		Assert.Equal((-5 - 5.67f) * 3 / 10, first.GetComponent<Rigidbody2D>().velocity.y, 3);
		Scene.Run(1.9f);
		Assert.Empty(Game.Meteors());
		Scene.Run(0.2f);
		// The meteor that reappears is the same object, reused from the pool.
		Assert.Same(first, Assert.Single(Game.Meteors()));
	}

	[Fact]
	public void AWaveFiresEveryGeneratorOnceAfter30SecondsOfPlayAndTwiceAfterTheNext30()
	{
		GameUI_Logic ui = Game.Play();
		Dictionary<float, int> shots = GeneratorX.ToDictionary(x => x, x => 0);
		void Watch(float seconds)
		{
			for (int frame = 0; frame < seconds * 30; frame++)
			{
				// Setting lives to 20 on every frame keeps the run from ending. A meteor at spawn
				// height with no sideways speed is counted as a wave shot from its generator.
				GameData.current_planet_lives = 20;
				Host.Frame(Scene.FrameTime);
				foreach (GameObject meteor in Game.Meteors())
					if (meteor.transform.position.y == 5.67f && meteor.GetComponent<Rigidbody2D>().velocity.x == 0)
						shots[meteor.transform.position.x]++;
			}
		}
		Watch(29);
		Assert.All(shots.Values, count => Assert.Equal(0, count));
		Watch(10);
		Assert.All(shots.Values, count => Assert.Equal(1, count));
		Watch(30);
		Assert.All(shots.Values, count => Assert.Equal(3, count));

		GameData.current_planet_lives = 0;
		Scene.Run(1);
		// After a retry the waves start over: nothing new in the first 29 seconds, then one more
		// shot per generator.
		ui.OnRetry();
		Watch(29);
		Assert.All(shots.Values, count => Assert.Equal(3, count));
		Watch(10);
		Assert.All(shots.Values, count => Assert.Equal(4, count));
	}

	[Fact]
	public void ALandingMeteorExplodesCostsTheShieldThenThePlanetAndGoesBackToThePoolAtRest()
	{
		GameUI_Logic ui = Game.Play();
		ui.OnSound();
		GameObject meteor = Game.Meteors()[0];
		Scene.Run(1.5f);
		Assert.False(meteor.activeSelf);
		Assert.Equal(Vector2.zero, meteor.GetComponent<Rigidbody2D>().velocity);
		Assert.Equal(9, GameData.current_shield_lenght);
		GameObject explosion = GameObject.Find("Explosion(Clone)");
		Assert.InRange(explosion.transform.position.y, -5, -4.85f);
		Assert.True(explosion.GetComponent<AudioSource>().mute);
		Scene.Run(0.6f);
		Assert.Null(GameObject.Find("Explosion(Clone)"));

		// With the shield at 0, the next landing takes a planet life instead, 20 to 19.
		GameData.current_shield_lenght = 0;
		Scene.Run(2);
		Assert.Equal(0, GameData.current_shield_lenght);
		Assert.Equal(19, GameData.current_planet_lives);
	}

	[Fact]
	public void AtNoLivesTheRunEndsOnceWithTheBestTimeAnalyticsTheEndScreenAndAnAd()
	{
		PlayerPrefs.DeleteAll();
		GameUI_Logic ui = Game.Play();
		string printed = Game.Printed(() => Scene.Run(120));
		float run = GameData.CurrentTime;
		string time = System.TimeSpan.FromSeconds(run).ToString("mm\\:ss");
		Assert.True(ui.EndScreen.activeSelf);
		Assert.Equal(time, ui.EndScreenTimeMinutes.text + ":" + ui.EndScreenTimeSeconds.text);
		Assert.Equal(time.Replace(":", " : "), ui.BestTime.text);
		// Exactly one gameover event is printed, with the run time to two decimals. For example,
		// 83.456 s shows 01:23, best 01 : 23 and event gameover 83.46.
		Assert.Single(printed.Split('\n'), line => line.StartsWith("GameAnalytics: design event gameover " + run.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)));
		Assert.Contains("showing interstitial", printed);

		ui.OnRetry();
		GameData.current_planet_lives = 1;
		Scene.Run(120);
		Assert.True(GameData.CurrentTime < run);
		Assert.Equal(time.Replace(":", " : "), ui.BestTime.text);
	}
}
