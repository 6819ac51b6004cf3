/*
 * Checks the scenery: the car driving back and forth, the moving background, the backdrop fitting
 * the screen's shape, and the weathervane and rocket reacting when a meteor lands on them. Hit
 * drops a pooled meteor to trigger those reactions.
 */
using System.Linq;
using Lean;
using UnityEngine;
using Xunit;

public class PropTests
{
	/// <summary>A meteor dropped onto the object from just above it, until it lands.</summary>
	static void Hit(GameObject target)
	{
		GameObject meteor = LeanPool.Spawn((GameObject)GameObject.Find("System").GetComponent<Game_Logic>().SmallMeteorPrefab);
		meteor.transform.position = target.transform.position + new Vector3(0, 1, 0);
		// Steps frames until the meteor lands and is deactivated; the loop has no other exit.
		while (meteor.activeSelf)
			Host.Frame(Scene.FrameTime);
	}

	[Fact]
	public void TheCarTheBackgroundTheBackdropAndTheBuildingsRunInTheScene()
	{
		GameUI_Logic ui = Game.Launch();
		Transform car = GameObject.Find("Car").transform, background = GameObject.Find("Background").transform;
		float[] carX = Game.Track(5, () => car.position.x), backgroundX = Game.Track(5, () => background.position.x);
		// Within the first 5 seconds the car reaches its right end, between 2.8 and 2.9, and turns
		// back, facing left with an x scale of -1.
		Assert.InRange(carX.Max(), 2.8f, 2.9f);
		Assert.True(car.position.x < carX.Max());
		Assert.Equal(-1, car.localScale.x);
		Assert.NotEqual(backgroundX.Min(), backgroundX.Max());
		Assert.All(backgroundX, x => Assert.InRange(x, -0.9f, 0.9f));
		// 1.78 matches 1920 / 1080 to two places; the portrait screen below gives 1.
		Assert.Equal(1.78f, GameObject.Find("Backdrop").transform.localScale.x, 2);

		GameObject weathervane = GameObject.Find("Weathervane");
		Vector3 standing = weathervane.transform.position;
		Hit(weathervane);
		Scene.Run(0.5f);
		Assert.False(weathervane.GetComponent<Rigidbody2D>().isKinematic);
		Assert.NotEqual(standing, weathervane.transform.position);
		// Retry makes the knocked weathervane kinematic again and puts it back where it stood.
		ui.OnRetry();
		Assert.True(weathervane.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(standing, weathervane.transform.position);
	}

	[Fact]
	public void TheCarTurnsAtBothEndsTheBackdropFitsPortraitAndHitsKnockTheBuildingsLoose()
	{
		Game.Launch();
		Transform car = GameObject.Find("Car").transform;
		float[] carX = Game.Track(14, () => car.position.x);
		Assert.InRange(carX.Min(), -2.9f, -2.8f);
		Assert.True(car.position.x > carX.Min());
		Assert.Equal(1, car.localScale.x);

		UnityEngine.Screen.width = 1080;
		UnityEngine.Screen.height = 1920;
		Host.Frame(Scene.FrameTime);
		Assert.Equal(1, GameObject.Find("Backdrop").transform.localScale.x, 3);

		Fluger weathervane = GameObject.Find("Weathervane").GetComponent<Fluger>();
		weathervane.transform.rotation = Quaternion.AngleAxis(20, Vector3.forward);
		weathervane.flugerPart.isKinematic = false;
		Hit(weathervane.gameObject);
		// Quaternion equality is exact in this engine, so the landing must reset the 20 degree
		// tilt to exactly identity.
		Assert.Equal(Quaternion.identity, weathervane.transform.rotation);
		Assert.False(weathervane.animation.isPlaying || weathervane.animation.enabled);
		Assert.True(weathervane.flugerPart.isKinematic);

		OnBam rocket = GameObject.Find("Rocket").GetComponent<OnBam>();
		Hit(rocket.gameObject);
		Assert.False(rocket.animation.isPlaying || rocket.animation.enabled);
		// The rocket's two fires show on the hit and are off again within half a second.
		Assert.True(rocket.Fire_1.activeSelf && rocket.Fire_2.activeSelf);
		Scene.Run(0.5f);
		Assert.False(rocket.Fire_1.activeSelf || rocket.Fire_2.activeSelf);
	}
}
