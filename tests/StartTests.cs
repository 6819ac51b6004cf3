/*
 * Checks the start of play and the HUD: the saved best time, the first-launch tutorial, the clock
 * and bars, pause, sound, retry and exit. Each test starts from Game.Launch or Game.Play and steps
 * the shared frame loop. PlayerPrefs persists to a file, so DeleteAll or a preset Tutorial value
 * decides which path a launch takes.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void BestTimeKeepsTheLongerRunAndIsReadBackAtTheNextLaunch()
	{
		PlayerPrefs.DeleteAll();
		Progress_Logic progress = Game.Launch().GetComponent<Progress_Logic>();
		GameData.CurrentTime = 50;
		progress.SaveTime();
		GameData.CurrentTime = 30;
		// A shorter run does not replace the best: 50 then 30 leaves 50, and a new launch reads 50
		// back from the saved preferences.
		progress.SaveTime();
		Assert.Equal(50, progress.BestTime);
		Assert.Equal(50, Game.Launch().GetComponent<Progress_Logic>().BestTime);
	}

	[Fact]
	public void FirstLaunchPlaysTheTutorialWithTimeFrozenAndTheNextGoesStraightIn()
	{
		PlayerPrefs.DeleteAll();
		GameUI_Logic ui = Game.Launch();
		Assert.True(ui.StartScreen.activeSelf);
		ui.OnStart();
		Scene.Run(2);
		Assert.True(ui.Tutorial.activeSelf);
		// The tutorial holds the time scale at 0, so the clock stays at 00 until it is dismissed;
		// 2.5 seconds later it shows 02.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("00", ui.Seconds.text);
		ui.OnContinueFromTutorial();
		Scene.Run(2.5f);
		Assert.False(ui.Tutorial.activeSelf);
		Assert.True(ui.HUD.activeSelf);
		Assert.Equal("02", ui.Seconds.text);

		ui = Game.Launch();
		ui.OnStart();
		Scene.Run(1);
		Assert.False(ui.Tutorial.activeSelf);
		Assert.True(ui.HUD.activeSelf);
	}

	[Fact]
	public void HudCountsTheClockInPlayOnlyAndShowsTheBarsTheWarningAndTheShake()
	{
		PlayerPrefs.SetInt("Tutorial", 0);
		GameUI_Logic ui = Game.Launch();
		// Bloom is on only when the machine has more than two processors.
		Assert.Equal(Environment.ProcessorCount > 2, ui.bloomEffect.enabled);
		Scene.Run(3);
		Assert.Equal("00", ui.Seconds.text);

		ui.OnStart();
		GameData.current_shield_lenght = 3;
		GameData.current_planet_lives = 15;
		Vector3 camera = Camera.main.transform.position;
		Host.Frame(Scene.FrameTime);
		// Shield 3 fills 0.3 and lives 15 fill 0.75, so the bars are out of 10 and 20.
		Assert.Equal(0.3f, ui.Shield.fillAmount, 3);
		Assert.Equal(0.75f, ui.Planet.fillAmount, 3);
		Assert.NotEqual(camera, Camera.main.transform.position);
		float[] alpha = Game.Track(1.5f, () => ui.NoEnergy.color.a);
		Assert.Equal(1, alpha.Max(), 3);
		// Within 1.5 seconds the warning fades in to full and back to 0, and the camera shake has
		// ended.
		Assert.Equal(0, alpha.Skip(Array.IndexOf(alpha, alpha.Max())).Min(), 3);
		Assert.Equal(camera, Camera.main.transform.position);
		Scene.Run(10);
		// One frame plus 1.5 s plus 10 s of play gives 00:11.
		Assert.Equal("00:11", ui.Minutes.text + ":" + ui.Seconds.text);
	}

	[Fact]
	public void PauseFreezesTheRunAndASecondPauseResumesIt()
	{
		GameUI_Logic ui = Game.Play();
		GameObject meteor = Game.Meteors()[0];
		Scene.Run(0.5f);
		ui.OnPause();
		Host.Frame(Scene.FrameTime);
		string clock = ui.Seconds.text;
		Vector3 position = meteor.transform.position;
		Scene.Run(5);
		Assert.Equal(clock, ui.Seconds.text);
		Assert.Equal(position, meteor.transform.position);
		ui.OnPause();
		Scene.Run(0.2f);
		// Play time is 0.5 s before the pause and 1.7 s after it, so the clock reads 02.
		Assert.NotEqual(position, meteor.transform.position);
		Scene.Run(1.5f);
		Assert.Equal("02", ui.Seconds.text);
	}

	[Fact]
	public void SoundSwitchesBothIcons()
	{
		GameUI_Logic ui = Game.Launch();
		ui.OnSound();
		Host.Frame(Scene.FrameTime);
		Assert.All(ui.SoundIcons, icon => Assert.Same(ui.Sound[0], icon.sprite));
		ui.OnSound();
		Host.Frame(Scene.FrameTime);
		Assert.All(ui.SoundIcons, icon => Assert.Same(ui.Sound[1], icon.sprite));
	}

	[Fact]
	public void RetryPutsTheListedObjectsBackAndStartsANewRun()
	{
		GameUI_Logic ui = Game.Play();
		Vector3 camera = Camera.main.transform.position;
		GameData.current_planet_lives = 0;
		Scene.Run(1);
		Assert.True(ui.EndScreen.activeSelf);
		// The camera is moved so the test can check that retry puts it back.
		Camera.main.transform.position = new Vector3(1, 1, -10);
		ui.OnRetry();
		Host.Frame(Scene.FrameTime);
		Assert.Equal(camera, Camera.main.transform.position);
		Assert.False(ui.EndScreen.activeSelf);
		Assert.True(ui.HUD.activeSelf && ui.Menu.activeSelf);
		Assert.Equal("00:00", ui.Minutes.text + ":" + ui.Seconds.text);
		Scene.Run(2);
		Assert.Equal("02", ui.Seconds.text);
	}

	[Fact]
	public void ExitDestroysTheMeteorsAndShowsTheStartScreen()
	{
		GameUI_Logic ui = Game.Play();
		Scene.Run(3);
		Assert.NotEmpty(Game.Meteors());
		ui.OnExit();
		Scene.Run(3);
		Assert.Empty(Game.Meteors());
		Assert.True(ui.StartScreen.activeSelf);
		Assert.False(ui.HUD.activeSelf);
		Assert.Equal("00", ui.Seconds.text);
	}
}
