using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// AdMob interstitials, one per ad unit id, with the events reporting the id. Kept across
/// scenes: the first instance stays, later ones remove themselves.
/// </summary>
public class GoogleMobileAdsScript : Singleton<GoogleMobileAdsScript>
{
    public event Action<string, string> InterstitialFailedToLoad;
    public event Action<string> InterstitialLoaded;
    public event Action<string> InterstitialOpening;
    public event Action<string> InterstitialClosed;

    private Dictionary<string, InterstitialAd> interstitialAds = new Dictionary<string, InterstitialAd>();

    void Awake()
    {
        if (Me != this)
        {
            Destroy(this);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        foreach (InterstitialAd ad in interstitialAds.Values)
        {
            ad.Destroy();
        }
        interstitialAds.Clear();
    }

    /// <summary>
    /// Creates and loads the ad for the id unless one is already loading or loaded.
    /// </summary>
    public void RequestInterstitial(string adUnitId)
    {
        if (string.IsNullOrEmpty(adUnitId))
        {
            OnFailed(adUnitId, "Empty adUnitId not Allowed");
            return;
        }
        if (interstitialAds.ContainsKey(adUnitId))
        {
            Debug.Log(string.Format("GMAS::RequestInterstitial => adUnitId: {0} already requested", adUnitId));
            return;
        }
        InterstitialAd interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdLoaded += (sender, args) =>
        {
            if (InterstitialLoaded != null) { InterstitialLoaded(adUnitId); }
        };
        interstitial.OnAdFailedToLoad += (sender, args) =>
        {
            // Dropped so that the next request builds a fresh ad.
            interstitialAds.Remove(adUnitId);
            interstitial.Destroy();
            OnFailed(adUnitId, args.Message);
        };
        interstitial.OnAdOpening += (sender, args) =>
        {
            if (InterstitialOpening != null) { InterstitialOpening(adUnitId); }
        };
        interstitial.OnAdClosed += (sender, args) =>
        {
            interstitial.Destroy();
            if (InterstitialClosed != null) { InterstitialClosed(adUnitId); }
        };
        interstitialAds.Add(adUnitId, interstitial);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// An id not requested yet is requested now, and is not ready.
    /// </summary>
    public bool IsInterstitialReady(string adUnitId)
    {
        if (string.IsNullOrEmpty(adUnitId) || !interstitialAds.ContainsKey(adUnitId))
        {
            RequestInterstitial(adUnitId);
            return false;
        }
        return interstitialAds[adUnitId].IsLoaded();
    }

    /// <summary>
    /// Shows a loaded ad and forgets it, so the next request loads a new one.
    /// </summary>
    public void ShowInterstitial(string adUnitId)
    {
        InterstitialAd interstitial;
        if (string.IsNullOrEmpty(adUnitId) || !interstitialAds.TryGetValue(adUnitId, out interstitial) || !interstitial.IsLoaded())
        {
            OnFailed(adUnitId, "adUnitId: " + adUnitId + " not downloaded yet");
            return;
        }
        interstitialAds.Remove(adUnitId);
        interstitial.Show();
    }

    private void OnFailed(string adUnitId, string message)
    {
        Debug.Log(string.Format("GMAS::Interstitial => adUnitId: {0} failed: {1}", adUnitId, message));
        if (InterstitialFailedToLoad != null) { InterstitialFailedToLoad(adUnitId, message); }
    }
}
