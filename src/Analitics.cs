/*
 * Sends GameAnalytics design events: the current time at game over, and a value of 1 per ad shown.
 */
using UnityEngine;
using GameAnalyticsSDK;
public class Analitics : MonoBehaviour {
	public void SendTimetoAnalitics(){
		GameAnalytics.NewDesignEvent ("gameover", GameData.CurrentTime);
	}
	public void SendCharbosstAnalitics(){
		GameAnalytics.NewDesignEvent ("chartboost", 1f);
	}
	public void SendAdMobAnalitics(){
		GameAnalytics.NewDesignEvent ("admob", 1f);
	}
}
