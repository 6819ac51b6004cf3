using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class HighscoresController : MonoBehaviour {

	/// <summary>
	/// The game's server answers this URL with the ad mode: -1, 0 or 1 (see Advertisement).
	/// </summary>
	public string AdvModeUrl;

	GameUI_Logic gameUILogic;
	Progress_Logic progressLogic;

	void Awake(){
		gameUILogic = gameObject.GetComponent<GameUI_Logic>();
		progressLogic = gameObject.GetComponent<Progress_Logic>();
		FB.Init ();
	}

	public void GetAdvMode(){
		StartCoroutine (LoadAdvMode ());
	}

	/// <summary>
	/// An error or an answer that is not a number leaves the mode as it was.
	/// </summary>
	IEnumerator LoadAdvMode(){
		WWW www = new WWW (AdvModeUrl);
		yield return www;
		int mode;
		if (string.IsNullOrEmpty (www.error) && int.TryParse (www.text.Trim (), out mode)) {
			GameData.AdvertismentMode = mode;
		}
	}

	/// <summary>
	/// Posts the best time in whole seconds as the player's score, then compares this run's time and the
	/// best time with the other players' scores.
	/// </summary>
	public void SetScore(){
		Dictionary<string, string> score = new Dictionary<string, string> ();
		score ["score"] = ((int)progressLogic.BestTime).ToString ();
		FB.API ("/me/scores", HttpMethod.POST, result => FB.API ("/app/scores", HttpMethod.GET, OnScores), score);
	}

	void OnScores(IGraphResult result){
		if (!string.IsNullOrEmpty (result.Error)) {
			Debug.Log (result.Error);
			return;
		}
		List<long> others = new List<long> ();
		foreach (object entry in (List<object>)result.ResultDictionary ["data"]) {
			Dictionary<string, object> data = (Dictionary<string, object>)entry;
			if ((string)((Dictionary<string, object>)data ["user"]) ["id"] != AccessToken.CurrentAccessToken.UserId) {
				others.Add ((long)data ["score"]);
			}
		}
		gameUILogic.SetScore (BetterThan (others, GameData.CurrentTime));
		gameUILogic.SetBestScore (BetterThan (others, progressLogic.BestTime));
	}

	/// <summary>
	/// The share in percent of the other players whose score is lower; 100 when there is nobody else.
	/// </summary>
	int BetterThan(List<long> others, float time){
		if (others.Count == 0) {
			return 100;
		}
		return others.FindAll (score => score < (int)time).Count * 100 / others.Count;
	}
}
