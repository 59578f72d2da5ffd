// Stand-in for Facebook's Audience Network Unity SDK parts that src/AudienceNetwork lacks: AdSettings, AdView, InterstitialAd (no ad service here).
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public static class AdSettings
	{
		public static void AddTestDevice(string deviceID)
		{
			Debug.Log("[Ad] Audience Network test device: " + deviceID);
		}
	}

	/// <summary>
	/// Banner. A load answers on the next frame: loaded, or failed for an empty placement id. A
	/// disposed view raises nothing more.
	/// </summary>
	public class AdView : IDisposable
	{
		private readonly AdSize size;
		private bool disposed;

		public FBAdViewBridgeCallback AdViewDidClick;
		public FBAdViewBridgeCallback AdViewDidFinishClick;
		public FBAdViewBridgeCallback AdViewDidLoad;
		public FBAdViewBridgeCallback AdViewWillLogImpression;
		public FBAdViewBridgeErrorCallback AdViewDidFailWithError;

		public AdView(string placementId, AdSize size)
		{
			PlacementId = placementId;
			this.size = size;
		}

		public string PlacementId { get; private set; }

		public void LoadAd()
		{
			Debug.Log("[Ad] Audience Network banner requested: " + PlacementId);
			PluginCallbacks.Later(() =>
			{
				if (disposed)
				{
					return;
				}
				if (string.IsNullOrEmpty(PlacementId))
				{
					if (AdViewDidFailWithError != null)
					{
						AdViewDidFailWithError("Invalid placement id");
					}
				}
				else if (AdViewDidLoad != null)
				{
					AdViewDidLoad();
				}
			});
		}

		public bool Show(double y)
		{
			if (disposed)
			{
				return false;
			}
			Debug.Log("[Ad] Audience Network banner shown: " + PlacementId + " " + size + " at y " + y);
			PluginCallbacks.Later(() =>
			{
				if (!disposed && AdViewWillLogImpression != null)
				{
					AdViewWillLogImpression();
				}
			});
			return true;
		}

		public void Dispose()
		{
			if (!disposed)
			{
				disposed = true;
				Debug.Log("[Ad] Audience Network banner removed: " + PlacementId);
			}
		}
	}

	/// <summary>
	/// Full-screen ad. A load answers on the next frame; Show prints the ad, logs the impression on
	/// the next frame and closes on the frame after. A disposed ad raises nothing more.
	/// </summary>
	public class InterstitialAd : IDisposable
	{
		private bool loaded;
		private bool disposed;

		public FBInterstitialAdBridgeCallback InterstitialAdDidClick;
		public FBInterstitialAdBridgeCallback InterstitialAdDidClose;
		public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;
		public FBInterstitialAdBridgeCallback InterstitialAdWillClose;
		public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression;
		public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;

		public InterstitialAd(string placementId)
		{
			PlacementId = placementId;
		}

		public string PlacementId { get; private set; }

		public void LoadAd()
		{
			Debug.Log("[Ad] Audience Network interstitial requested: " + PlacementId);
			PluginCallbacks.Later(() =>
			{
				if (disposed)
				{
					return;
				}
				if (string.IsNullOrEmpty(PlacementId))
				{
					if (InterstitialAdDidFailWithError != null)
					{
						InterstitialAdDidFailWithError("Invalid placement id");
					}
					return;
				}
				loaded = true;
				if (InterstitialAdDidLoad != null)
				{
					InterstitialAdDidLoad();
				}
			});
		}

		public bool IsValid()
		{
			return loaded && !disposed;
		}

		public bool Show()
		{
			if (!IsValid())
			{
				return false;
			}
			loaded = false;
			Debug.Log("[Ad] interstitial shown: " + PlacementId);
			PluginCallbacks.Later(() =>
			{
				Raise(InterstitialAdWillLogImpression);
				PluginCallbacks.Later(() =>
				{
					Raise(InterstitialAdWillClose);
					Raise(InterstitialAdDidClose);
				});
			});
			return true;
		}

		private void Raise(FBInterstitialAdBridgeCallback callback)
		{
			if (!disposed && callback != null)
			{
				callback();
			}
		}

		public void Dispose()
		{
			disposed = true;
		}

		public static implicit operator bool(InterstitialAd obj)
		{
			return !ReferenceEquals(obj, null);
		}
	}
}
