using UnityEngine;

/// <summary>
/// Ad events are delivered to this GameObject by name, so the name must not change after Start.
/// </summary>
public class AppLovinAdsScript : Singleton<AppLovinAdsScript>
{

	public string SDKKEY = "YOUR_APPLOVIN_SDK_KEY";
	void Awake ()
	{
		Me = this;
	}

	// Use this for initialization
	void Start ()
	{

		// Set SDK key and initialize SDK.
		AppLovin.SetSdkKey (SDKKEY);
		AppLovin.InitializeSdk ();

		// Set mono behaviour object name that will listen this ad event.
		AppLovin.SetUnityAdListener (gameObject.name);
	}

	// Sample of how you can pre-load(cache) interstitials.
	public void CacheInterstialAD ()
	{
		AppLovin.PreloadInterstitial ();
	}
	
	/// <summary>
	/// A fresh preload is always requested afterwards, whether or not an ad was shown, so the next
	/// call may find one ready.
	/// </summary>
	public void ShowIntertialAD ()
	{
		if (AppLovin.HasPreloadedInterstitial ()) {
			// An ad is currently available, so show the interstitial.
			AppLovin.ShowInterstitial ();
			Debug.Log ("APPLOVIN INTERSTIAL CALLED!!");
		} else {
			// No ad is available.
			
			Debug.Log ("AD Not Ready!!");
		}
		
		// Start loading another interstitial in the background for later use.
		AppLovin.PreloadInterstitial ();
	}
	
	public void ShowBannerAD ()
	{
		// Start banner
		AppLovin.ShowAd();
		// Show banner
		AppLovin.ShowAd (-10000, -50000);
	}
	
	public void HideBannerAD ()
	{
		AppLovin.HideAd ();

	}

	public void LoadRewardedVideo ()
	{
		AppLovin.LoadRewardedInterstitial ();
	}

	public void ShowRewardedVideo ()
	{
		AppLovin.ShowRewardedInterstitial ();
	}


	/// <summary>
	/// Events arrive as plain strings. Time and audio freeze while an interstitial or video is on
	/// screen and resume when it hides.
	/// </summary>
	void onAppLovinEventReceived (string ev)
	{
		
		Debug.Log (ev);
		
		//Sample of how you can handle when a reward ad has been approved (successfully credited), rejected, or fails.
		if (ev.Contains ("REWARDAPPROVEDINFO")) {
			// Reward events are pipe-separated: field 1 is the amount and field 2 the currency.
			// double.Parse throws if the amount is not numeric.
			var separators = new char[]{'|'};
			var param = ev.Split (separators);
			var amount = double.Parse (param [1]);
			var currency = param [2];
		} 
		
		//Pause Your game
		//When AD IS RUNNING
		if (string.Equals (ev, "DISPLAYEDINTER") || string.Equals (ev, "VIDEOBEGAN")) {
			Time.timeScale = 0;
			AudioListener.pause = true;
		}
		
		//When Ad is Hide
		if (string.Equals (ev, "HIDDENINTER") || string.Equals (ev, "VIDEOSTOPPED")) {
			// Restores normal speed, not whatever time scale was in effect before the ad.
			Time.timeScale = 1;
			AudioListener.pause = false;
		}
		
		//This Event is Raised When an interstitial has been successfully preloaded.
		if (string.Equals (ev, "LOADEDINTER")) {

		}
		
		//This Event is Raised When an interstitial or rewarded video fails to preload.
		if (string.Equals (ev, "LOADFAILED")) {
		}
	}
}
