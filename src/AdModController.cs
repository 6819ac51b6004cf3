using UnityEngine;
using GoogleMobileAds.Api;

public class AdModController : MonoBehaviour {

	private InterstitialAd interstitial;

	public bool hasBeenShown = false;

	public string Android_id;
	public string Ios_id;
	/// <summary>
	/// Kept across scene loads so a loaded ad survives level changes.
	/// </summary>
	void Awake(){
		DontDestroyOnLoad(gameObject);
		PreloadAd ();
	}
	public string getAndroidId()
		{
		    AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
		    AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
		    AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
		    return secure.CallStatic<string>("getString", contentResolver, "android_id");
		}
	public void PreloadAd(bool autoShow=false)
    {
#if UNITY_IOS
        string id = Ios_id;
#else
        string id = Android_id;
#endif
		
		// The old ad is destroyed before being replaced so its resources are released.
		if (interstitial!=null) {
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(id);
		AdRequest.Builder requestBuilder = new AdRequest.Builder();
		// Debug builds register this device by its Android ID as a test device.
		if(Debug.isDebugBuild){
			requestBuilder.AddTestDevice(getAndroidId());
		}
		AdRequest request = requestBuilder.Build ();

        interstitial.LoadAd(request);
		if (autoShow) {
			// With autoShow, the ad is shown from the loaded handler once loading finishes.
			interstitial.AdLoaded += Interstitial_AdLoaded;
		}
	}

	public void TryShow()
	{
		if (interstitial.IsLoaded()) {
			interstitial.AdClosed += Interstitial_AdClosed;
			interstitial.Show();
			hasBeenShown = true;
		} 
	}

	public bool HasBeenShown {
		get {
			return hasBeenShown;
		}
	}
	public void TryLoadAndShow(){
		if (interstitial.IsLoaded()) {
			interstitial.AdClosed += Interstitial_AdClosed;
			interstitial.Show();
			hasBeenShown = true;
		} else {
			// If the ad is not ready yet, it is shown as soon as loading completes, once however often
			// this is called meanwhile.
			interstitial.AdLoaded -= Interstitial_AdLoaded;
			interstitial.AdLoaded += Interstitial_AdLoaded;

		}
		
	}

	void Interstitial_AdLoaded (object sender, System.EventArgs e)
	{
		if(interstitial.IsLoaded()){
			interstitial.Show();
			hasBeenShown = true;
		}
		// Closing reloads, and each new interstitial starts with no handlers attached.
		interstitial.AdClosed += Interstitial_AdClosed;

	}

	void Interstitial_AdClosed (object sender, System.EventArgs e)
	{
		interstitial.Destroy ();
		// A fresh ad starts loading right away so one is ready for the next call.
		PreloadAd ();
	}

    void OnLevelWasLoaded(int level)
    {
		
    }

}
