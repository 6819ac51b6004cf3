using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Lean;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Does Unity's part for the game: the scene as the Unity scene holds it, frames at 30 a second, and the
/// screen as text.
/// </summary>
public static class Scene
{
	public const float FrameTime = 1f / 30;

	/// <summary>
	/// Starts a fresh scene with every object and Inspector value the scripts read; the objects wake at the
	/// first frame. Returns the "System" object.
	/// </summary>
	public static GameObject Build()
	{
		Host.NewScene();
		UnityEngine.Screen.width = 1920;
		UnityEngine.Screen.height = 1080;

		GameObject system = new GameObject("System");
		system.AddComponent<GameData>();
		Game_Logic game = system.AddComponent<Game_Logic>();
		GameUI_Logic ui = system.AddComponent<GameUI_Logic>();
		Constants constants = system.AddComponent<Constants>();
		HighscoresController highscores = system.AddComponent<HighscoresController>();
		system.AddComponent<Progress_Logic>();
		SaveState saveState = system.AddComponent<SaveState>();
		system.AddComponent<Sound_Logic>();
		system.AddComponent<Advertisement>();
		AdModController admob = system.AddComponent<AdModController>();
		system.AddComponent<Analitics>();
		ui.bloomEffect = system.AddComponent<BloomOptimized>();
		ui.Blur = system.AddComponent<BlurOptimized>();

		constants.TimeSmall = new AnimationCurve(new Keyframe(0, 2), new Keyframe(60, 1));
		constants.SpeedSmallMeteorite = new AnimationCurve(new Keyframe(0, 3), new Keyframe(60, 6));
		highscores.AdvModeUrl = new Uri(Path.Combine(AppContext.BaseDirectory, "adv_mode.txt")).AbsoluteUri;
		admob.Android_id = "interstitial-android";

		ui.InputModel = new GameObject("InputModel");
		ui.InputModel.SetActive(false);
		ui.Sound = new[] { new Sprite("muted", 1, 1), new Sprite("sound on", 1, 1) };
		ui.SoundIcons = new[] { Make<Image>("SoundIconStart"), Make<Image>("SoundIconMenu") };
		ui.FacebookOnStart = Make<Button>("FacebookOnStart");
		ui.FacebookOnStart.gameObject.AddComponent<Image>();
		ui.FacebookOnEnd = Make<Button>("FacebookOnEnd");
		ui.FacebookOnEnd.gameObject.AddComponent<Image>();
		ui.FBLoginText = Make<Text>("FBLoginText").gameObject;
		ui.score = Make<Slider>("Score");
		ui.bestScore = Make<Slider>("BestScore");
		ui.scoretext = Make<Text>("ScoreText");
		ui.bestScoreText = Make<Text>("BestScoreText");
		ui.HUD = new GameObject("HUD");
		ui.Menu = new GameObject("Menu");
		ui.EndScreen = new GameObject("EndScreen");
		ui.StartScreen = new GameObject("StartScreen");
		ui.Tutorial = new GameObject("Tutorial");
		ui.Tutorial.SetActive(false);
		ui.EndScreen.SetActive(false);
		ui.Shield = Make<Image>("Shield");
		ui.Planet = Make<Image>("Planet");
		ui.Minutes = Make<Text>("Minutes");
		ui.Seconds = Make<Text>("Seconds");
		ui.EndScreenTimeMinutes = Make<Text>("EndScreenTimeMinutes");
		ui.EndScreenTimeSeconds = Make<Text>("EndScreenTimeSeconds");
		ui.NoEnergy = Make<Text>("NoEnergy");
		ui.BestTime = Make<Text>("BestTime");
		ui.ShaerModel = Make<Text>("ShaerModel");

		new GameObject("Envirement");
		Camera camera = Make<Camera>("Main Camera");
		camera.gameObject.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		game.Splash = Make<SpriteRenderer>("Splash");

		GameObject meteor = new GameObject("Meteor") { tag = "Meteorite" };
		meteor.AddComponent<Rigidbody2D>();
		meteor.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
		meteor.AddComponent<LeanPooledRigidbody2D>();
		meteor.AddComponent<Meteorite>();
		meteor.SetActive(false);
		game.SmallMeteorPrefab = meteor;
		GameObject explosion = new GameObject("Explosion");
		explosion.AddComponent<Explosion>().source = explosion.AddComponent<AudioSource>();
		explosion.SetActive(false);
		game.SplashEffect = explosion;

		game.smallMeteor = new GameObject[5];
		for (int i = 0; i < game.smallMeteor.Length; i++)
		{
			Generator generator = Make<Generator>("Generator " + i);
			generator.transform.position = new Vector3(-2.4f + 1.2f * i, 5.67f, 0);
			generator.minX = -2.8f;
			generator.maxX = 2.8f;
			game.smallMeteor[i] = generator.gameObject;
		}
		BoxCollider2D ground = Make<BoxCollider2D>("Ground");
		ground.transform.position = new Vector3(0, -5.5f, 0);
		ground.size = new Vector2(20, 1);

		Make<Background>("Background").transform.position = new Vector3(0, 1, 0);
		Car car = Make<Car>("Car");
		car.transform.position = new Vector3(0, -4.7f, 0);
		car.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		SpriteRenderer backdrop = Make<SpriteRenderer>("Backdrop");
		backdrop.sprite = new Sprite("backdrop", 10, 10);
		backdrop.gameObject.AddComponent<FitToCamera>();
		Fluger weathervane = Building<Fluger>("Weathervane", -1.5f);
		weathervane.animation = weathervane.GetComponent<Animation>();
		weathervane.IsFluger = true;
		weathervane.flugerPart = Make<Rigidbody2D>("Weathervane vane");
		weathervane.flugerPart.isKinematic = true;
		weathervane.flugerPart.transform.position = new Vector3(-1.5f, -3.6f, 0);
		OnBam rocket = Building<OnBam>("Rocket", 1.5f);
		rocket.animation = rocket.GetComponent<Animation>();
		rocket.IsRocket = true;
		rocket.disableanimation = true;
		rocket.Fire_1 = new GameObject("Rocket fire 1");
		rocket.Fire_2 = new GameObject("Rocket fire 2");

		saveState.Objects = new[] { camera.gameObject, weathervane.gameObject, weathervane.flugerPart.gameObject, rocket.gameObject };
		return system;
	}

	static T Make<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>A building standing on the ground, animated, kinematic until a meteor knocks it loose.</summary>
	static T Building<T>(string name, float x) where T : Component, new()
	{
		T building = Make<T>(name);
		building.transform.position = new Vector3(x, -4.3f, 0);
		building.gameObject.AddComponent<Animation>();
		building.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		building.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 1.2f);
		return building;
	}

	/// <summary>Runs frames for the given seconds of real time.</summary>
	public static void Run(float seconds)
	{
		for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
			Host.Frame(FrameTime);
	}

	/// <summary>The HUD as one line: clock, bars, the warning's alpha, meteors in flight, the time scale.</summary>
	public static string Hud(GameUI_Logic ui)
	{
		return "clock " + ui.Minutes.text + ":" + ui.Seconds.text + " | shield " + Percent(ui.Shield.fillAmount) + " | planet " + Percent(ui.Planet.fillAmount)
			+ " | NoEnergy alpha " + ui.NoEnergy.color.a.ToString("0.00") + " | meteors " + GameObject.FindGameObjectsWithTag("Meteorite").Length
			+ " | time scale " + Time.timeScale;
	}

	/// <summary>The screen as text: the panels shown, the HUD, the sound icons, Facebook and the end screen.</summary>
	public static string Describe(GameUI_Logic ui)
	{
		string panels = string.Join(", ", new[] { ui.StartScreen, ui.Tutorial, ui.HUD, ui.Menu, ui.EndScreen, ui.InputModel }.Where(p => p.activeSelf).Select(p => p.name));
		string text = "panels: " + panels + "\n" + Hud(ui) + "\nsound icons: " + string.Join(", ", ui.SoundIcons.Select(i => i.sprite.name))
			+ "\nfacebook: " + ui.FBLoginText.GetComponent<Text>().text + (ui.FacebookOnStart.interactable ? " (buttons on)" : " (buttons greyed)");
		text += "\nprops: car x " + Prop("Car").position.x.ToString("0.00") + (Prop("Car").localScale.x < 0 ? " facing left" : " facing right")
			+ " | background " + Prop("Background").position.x.ToString("0.00") + ", " + Prop("Background").position.y.ToString("0.00")
			+ " | backdrop scale " + Prop("Backdrop").localScale.x.ToString("0.00")
			+ " | weathervane " + (Prop("Weathervane").GetComponent<Rigidbody2D>().isKinematic ? "standing" : "loose")
			+ " | rocket " + (Prop("Rocket").GetComponent<Rigidbody2D>().isKinematic ? "standing" : "loose") + (Prop("Rocket").GetComponent<OnBam>().Fire_1.activeSelf ? ", fires on" : ", fires off");
		if (ui.EndScreen.activeSelf)
			text += "\nend screen: time " + ui.EndScreenTimeMinutes.text + ":" + ui.EndScreenTimeSeconds.text + " | best " + ui.BestTime.text
				+ " | score " + ui.scoretext.text + " | best score " + ui.bestScoreText.text;
		return text;
	}

	static Transform Prop(string name)
	{
		return GameObject.Find(name).transform;
	}

	static string Percent(float fill)
	{
		return Math.Round(fill * 100) + "%";
	}
}
