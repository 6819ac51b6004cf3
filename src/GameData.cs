/*
 * Holds game-wide values in static fields that any script can read or change, and keeps its Unity
 * object alive between scenes.
 */
using UnityEngine;

public class GameData : MonoBehaviour {

	public static int TimesPlayed;
	public static float CurrentTime;

	public static string id;
	public static string name;
	public static int AdvertismentMode = -1;


	public static bool InStart = true;
	

	public static bool ShowCharboost = true;
	

	public static float max_shield_Lenght = 10;
	public static float current_shield_lenght =10;

	public static float max_planet_Lives = 20;
	public static float current_planet_lives = 20;

	public static bool PlayTutorial = true;


	public void Awake()
	{
		// Stops Unity from destroying this object when a new scene loads.
		DontDestroyOnLoad (this);
	}

}
