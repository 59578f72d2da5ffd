using UnityEngine;
using System;

using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Carries the failure message for OnAdFailedToLoad.
	/// </summary>
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message {get; set;}
	}

	// Displays a banner ad.
	public class BannerView
	{
	
		private IBannerClient client;

		/// <summary>
		/// Client events are raised again with this BannerView as the sender. Each event starts
		/// with an empty delegate, so raising it needs no null check.
		/// </summary>
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.AdUnitID = adUnitId;
            this.IsHideBanner = false;
			this.client = GoogleMobileAdsClientFactory.BuildBannerClient();
			this.client.CreateBannerView(adUnitId, adSize, position);
			this.client.OnAdLoaded += (sender, args) =>
			{
				this.OnAdLoaded(this, args);
			};
			this.client.OnAdFailedToLoad += (sender, args) =>
			{
				this.OnAdFailedToLoad(this, args);
			};
			this.client.OnAdOpening += (sender, args) =>
			{
				this.OnAdOpening(this, args);
			};
			this.client.OnAdClosed += (sender, args) =>
			{
				this.OnAdClosed(this, args);
			};
			this.client.OnAdLeavingApplication += (sender, args) =>
			{
				this.OnAdLeavingApplication(this, args);
			};
		}

		// Raised when an ad is loaded into the banner view.
		public event EventHandler<EventArgs> OnAdLoaded = delegate {};

		// Raised when an ad fails to load into the banner view.
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate {};

		// Raised when the ad is about to present a full screen view.
		public event EventHandler<EventArgs> OnAdOpening = delegate {};

		// Raised when the ad has been closed.
		public event EventHandler<EventArgs> OnAdClosed = delegate {};

		// Raised when the ad will leave the application (e.g. because the user
		// tapped an ad linking to the App Store).
		public event EventHandler<EventArgs> OnAdLeavingApplication = delegate {};
		
		// Gets the ad unit ID for the banner.
		public string AdUnitID { get; private set;}
		
		// Gets a boolean to indicate whether hide banner is set.
        public bool IsHideBanner { get; private set; }

		// Loads a banner ad.
		public void LoadAd(AdRequest request)
		{
			this.client.LoadAd(request);
		}

		// Places the banner view off-screen, until it is shown.
		// Calling Hide may be useful so the banner view may be loaded, but hidden, and then
		// the Show method can be called when the game is ready for it to be displayed.
		public void Hide() 
		{
            this.IsHideBanner = true;
			this.client.HideBannerView();
		}

		// Show a loaded banner view.
		public void Show() 
		{
            this.IsHideBanner = false;
			this.client.ShowBannerView();
		}

		// Destroys a banner ad.
		public void Destroy()
		{
			this.client.DestroyBannerView();
		}
	}
}
