// Stand-in for the AppLovin Unity plug-in (no ad service here): ads are printed, events go to the listener object by name.
using UnityEngine;

/// <summary>
/// Events arrive on a later frame as SendMessage("onAppLovinEventReceived", eventName) on the
/// GameObject named by SetUnityAdListener, as the SDK does.
/// </summary>
public static class AppLovin
{
	private static string listenerName;
	private static bool interstitialLoaded;
	private static bool rewardedLoaded;

	public static void SetSdkKey(string sdkKey)
	{
		Debug.Log("[Ad] AppLovin SDK key set");
	}

	public static void InitializeSdk()
	{
		Debug.Log("[Ad] AppLovin initialized");
	}

	public static void SetUnityAdListener(string gameObjectName)
	{
		listenerName = gameObjectName;
	}

	private static void Send(string eventName)
	{
		GameObject listener = listenerName == null ? null : GameObject.Find(listenerName);
		if (listener != null)
		{
			listener.SendMessage("onAppLovinEventReceived", eventName);
		}
	}

	public static void PreloadInterstitial()
	{
		PluginCallbacks.Later(() =>
		{
			interstitialLoaded = true;
			Send("LOADEDINTER");
		});
	}

	public static bool HasPreloadedInterstitial()
	{
		return interstitialLoaded;
	}

	public static void ShowInterstitial()
	{
		if (!interstitialLoaded)
		{
			Debug.Log("[Ad] AppLovin interstitial not ready");
			return;
		}
		interstitialLoaded = false;
		Debug.Log("[Ad] interstitial shown: AppLovin");
		PluginCallbacks.Later(() =>
		{
			Send("DISPLAYEDINTER");
			PluginCallbacks.Later(() => Send("HIDDENINTER"));
		});
	}

	public static void ShowAd()
	{
		Debug.Log("[Ad] AppLovin banner shown");
	}

	public static void ShowAd(float x, float y)
	{
		Debug.Log("[Ad] AppLovin banner shown at " + x + ", " + y);
	}

	public static void HideAd()
	{
		Debug.Log("[Ad] AppLovin banner hidden");
	}

	public static void LoadRewardedInterstitial()
	{
		PluginCallbacks.Later(() =>
		{
			rewardedLoaded = true;
			Send("LOADEDREWARDED");
		});
	}

	public static void ShowRewardedInterstitial()
	{
		if (!rewardedLoaded)
		{
			Debug.Log("[Ad] AppLovin rewarded video not ready");
			return;
		}
		rewardedLoaded = false;
		Debug.Log("[Ad] rewarded video shown: AppLovin");
		PluginCallbacks.Later(() =>
		{
			Send("VIDEOBEGAN");
			PluginCallbacks.Later(() => Send("VIDEOSTOPPED"));
		});
	}
}
