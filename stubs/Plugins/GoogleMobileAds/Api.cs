// Stand-in for the Google Mobile Ads (AdMob) Unity plug-in's API parts that src/GoogleMobileAds lacks: AdSize, AdRequest, InterstitialAd.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>Banner size, only passed through (BannerView's parameter type).</summary>
	public class AdSize
	{
	}

	public class AdRequest
	{
		private AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	/// <summary>
	/// Full-screen ad. The ad service stand-in answers a load on the next frame (an empty ad unit
	/// id fails); Show prints the ad, reports it opened at once and closed on the next frame.
	/// </summary>
	public class InterstitialAd
	{
		private readonly string adUnitId;
		private bool loaded;
		private bool destroyed;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public event EventHandler<EventArgs> OnAdLoaded = delegate {};
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate {};
		public event EventHandler<EventArgs> OnAdOpening = delegate {};
		public event EventHandler<EventArgs> OnAdClosed = delegate {};

		public void LoadAd(AdRequest request)
		{
			Debug.Log("[Ad] interstitial requested: " + adUnitId);
			PluginCallbacks.Later(() =>
			{
				if (destroyed)
				{
					return;
				}
				if (string.IsNullOrEmpty(adUnitId))
				{
					OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
					return;
				}
				loaded = true;
				OnAdLoaded(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded()
		{
			return loaded && !destroyed;
		}

		public void Show()
		{
			if (!IsLoaded())
			{
				Debug.Log("[Ad] interstitial not ready: " + adUnitId);
				return;
			}
			loaded = false;
			Debug.Log("[Ad] interstitial shown: " + adUnitId);
			OnAdOpening(this, EventArgs.Empty);
			PluginCallbacks.Later(() =>
			{
				Debug.Log("[Ad] interstitial closed: " + adUnitId);
				if (!destroyed)
				{
					OnAdClosed(this, EventArgs.Empty);
				}
			});
		}

		public void Destroy()
		{
			destroyed = true;
		}
	}
}
