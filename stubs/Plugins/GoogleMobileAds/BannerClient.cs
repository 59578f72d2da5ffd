// Stand-in for the Google Mobile Ads (AdMob) Unity plug-in's client factory and its Android banner client (no ad service here).
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds
{
	internal class GoogleMobileAdsClientFactory
	{
		internal static IBannerClient BuildBannerClient()
		{
			return new BannerClient();
		}
	}

	/// <summary>
	/// Prints the banner as the phone would show it. A load answers on the next frame: loaded, or
	/// failed for an empty ad unit id.
	/// </summary>
	internal class BannerClient : IBannerClient
	{
		private string adUnitId;
		private bool destroyed;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			Debug.Log("[Ad] banner created: " + adUnitId + " " + adSize + " " + position);
		}

		public void LoadAd(AdRequest request)
		{
			PluginCallbacks.Later(() =>
			{
				if (destroyed)
				{
					return;
				}
				if (string.IsNullOrEmpty(adUnitId))
				{
					if (OnAdFailedToLoad != null)
					{
						OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
					}
				}
				else if (OnAdLoaded != null)
				{
					OnAdLoaded(this, EventArgs.Empty);
				}
			});
		}

		public void ShowBannerView()
		{
			Debug.Log("[Ad] banner shown: " + adUnitId);
		}

		public void HideBannerView()
		{
			Debug.Log("[Ad] banner hidden: " + adUnitId);
		}

		public void DestroyBannerView()
		{
			destroyed = true;
			Debug.Log("[Ad] banner destroyed: " + adUnitId);
		}
	}
}
