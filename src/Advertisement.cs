/*
 * Decides on each call whether to show an interstitial and from which network, using a play
 * counter and mode kept in GameData, and sends a GameAnalytics event per ad.
 */
using UnityEngine;
using ChartboostSDK;

public class Advertisement : MonoBehaviour {

	HighscoresController highscoresController;

	AdModController admobController;
 
	Analitics analitics = new Analitics ();
	
	public void Awake(){
		highscoresController = gameObject.GetComponent<HighscoresController>();
		admobController = gameObject.GetComponent<AdModController>();
		Chartboost.cacheInterstitial (CBLocation.HomeScreen);
	}

	public void ShowAdvertisment(){
		// The counter runs -2, -1, 0, 1 after the first ad, so starting from 0 an ad is attempted
		// on the first call and then on every third.
		highscoresController.GetAdvMode ();
		GameData.TimesPlayed ++;
		if (GameData.TimesPlayed == 1) {
			// Mode -1 alternates networks through ShowCharboost, mode 0 uses AdMob only, mode 1
			// uses Chartboost only, and any other mode shows nothing but still resets the counter.
			if(GameData.AdvertismentMode == -1){
				if(GameData.ShowCharboost){
					ShowCharboostAdv();
					GameData.ShowCharboost = false;
				}
				else{
					ShowAdmobAdv();
					GameData.ShowCharboost = true;
				}
			} else if(GameData.AdvertismentMode == 0){
				ShowAdmobAdv();
			} else if(GameData.AdvertismentMode == 1){
				ShowCharboostAdv();
			}
			GameData.TimesPlayed = -2;
		}
	}

	public void ShowCharboostAdv(){
	if(Chartboost.hasInterstitial(CBLocation.HomeScreen)) {
			Chartboost.showInterstitial(CBLocation.HomeScreen);
			// Another ad is cached right after showing, so the next call can find one ready.
			Chartboost.cacheInterstitial (CBLocation.HomeScreen);
			analitics.SendCharbosstAnalitics ();
		}
	else{
			Chartboost.cacheInterstitial(CBLocation.HomeScreen);
		}	
	
	}
	public void ShowAdmobAdv(){
		
		admobController.TryLoadAndShow();

		// This event is sent even when the AdMob ad is not loaded yet.
		analitics.SendAdMobAnalitics ();	
	}
}
