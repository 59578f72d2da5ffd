// Stand-in for Prime31's In-App Billing plug-in for Android (Google Play billing): nothing is ever paid here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// Billing answers unpaid: the inventory holds no purchases and purchaseProduct fails. Only a
	/// test's own call (TestOwn, TestApproveNextPurchase) makes an item owned or a purchase succeed.
	/// Results arrive on the next frame through GoogleIABManager.
	/// </summary>
	public static class GoogleIAB
	{
		private static readonly List<string> owned = new List<string>();
		private static bool approveNextPurchase;

		/// <summary>For tests only: the account owns sku (as if bought earlier).</summary>
		public static void TestOwn(string sku)
		{
			if (!owned.Contains(sku))
			{
				owned.Add(sku);
			}
		}

		/// <summary>For tests only: the next purchaseProduct is paid and succeeds.</summary>
		public static void TestApproveNextPurchase()
		{
			approveNextPurchase = true;
		}

		public static void init(string publicKey)
		{
			Debug.Log("[Billing] init");
		}

		public static void queryInventory(string[] skus)
		{
			Debug.Log("[Billing] query inventory: " + string.Join(", ", skus));
			List<GooglePurchase> purchases = owned.ConvertAll(sku => new GooglePurchase { productId = sku });
			List<GoogleSkuInfo> skuInfos = new List<string>(skus).ConvertAll(sku => new GoogleSkuInfo { productId = sku });
			PluginCallbacks.Later(() => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, skuInfos));
		}

		public static void purchaseProduct(string sku)
		{
			bool paid = approveNextPurchase;
			approveNextPurchase = false;
			Debug.Log("[Billing] purchase " + sku + (paid ? ": paid" : ": not paid"));
			if (paid)
			{
				TestOwn(sku);
				PluginCallbacks.Later(() => GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = sku }));
			}
			else
			{
				PluginCallbacks.Later(() => GoogleIABManager.RaisePurchaseFailed("Billing unavailable", 3));
			}
		}

		public static void consumeProduct(string sku)
		{
			Debug.Log("[Billing] consume " + sku);
			owned.Remove(sku);
		}
	}

	public static class GoogleIABManager
	{
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;

		internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			if (queryInventorySucceededEvent != null)
			{
				queryInventorySucceededEvent(purchases, skus);
			}
		}

		internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
		{
			if (purchaseSucceededEvent != null)
			{
				purchaseSucceededEvent(purchase);
			}
		}

		internal static void RaisePurchaseFailed(string error, int response)
		{
			if (purchaseFailedEvent != null)
			{
				purchaseFailedEvent(error, response);
			}
		}
	}

	public class GooglePurchase
	{
		public string productId;

		public override string ToString()
		{
			return "<GooglePurchase> productId: " + productId;
		}
	}

	public class GoogleSkuInfo
	{
		public string productId;
	}
}
