// Stand-in for Prime31's Google Play billing plug-in: a store that answers unpaid; every purchase fails and nothing is owned.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;

		public override string ToString() { return "<GooglePurchase> productId: " + productId; }
	}

	public class GoogleSkuInfo
	{
		public string productId;

		public override string ToString() { return "<GoogleSkuInfo> productId: " + productId; }
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
		internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
		internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
	}

	public static class GoogleIAB
	{
		/// <summary>Google Play's response code for an error during the purchase.</summary>
		private const int BILLING_RESPONSE_RESULT_ERROR = 6;

		/// <summary>
		/// publicKey is ignored and billingSupportedEvent fires before init returns. The real
		/// plug-in passes the key to Google Play and reports support through the events only after
		/// the billing service answers, possibly with billingNotSupportedEvent.
		/// </summary>
		public static void init(string publicKey)
		{
			Debug.Log("GoogleIAB.init: billing supported");
			GoogleIABManager.BillingSupported();
		}

		/// <summary>Nothing was ever paid for, so the inventory holds no purchases.</summary>
		public static void queryInventory(string[] skus)
		{
			Debug.Log("GoogleIAB.queryInventory: " + string.Join(", ", skus));
			GoogleIABManager.InventoryQueried(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
		}

		public static void purchaseProduct(string sku)
		{
			Debug.Log("GoogleIAB.purchaseProduct: " + sku);
			GoogleIABManager.PurchaseFailed("Purchase of " + sku + " failed: no payment was made", BILLING_RESPONSE_RESULT_ERROR);
		}

		public static void consumeProduct(string sku)
		{
			Debug.Log("GoogleIAB.consumeProduct: " + sku);
			GoogleIABManager.ConsumeFailed(sku + " is not owned, so it cannot be consumed");
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			if (obj is IEnumerable items && !(obj is string))
				Debug.Log("[" + string.Join(", ", items.Cast<object>()) + "]");
			else
				Debug.Log(obj);
		}
	}
}
