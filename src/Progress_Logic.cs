using UnityEngine;

public class Progress_Logic : MonoBehaviour {

	/// <summary>
	/// The longest run in seconds, kept in PlayerPrefs.
	/// </summary>
	public float BestTime {
		get {
			return PlayerPrefs.GetFloat ("BestTime", 0f);
		}
	}

	/// <summary>
	/// A run longer than the best becomes the new best.
	/// </summary>
	public void SaveTime(){
		if (GameData.CurrentTime > BestTime) {
			PlayerPrefs.SetFloat ("BestTime", GameData.CurrentTime);
		}
	}
}
