/*
 * Stand-in for the Prime31 Google in-app billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase).
 * Billing answers unpaid: billing is supported and the inventory holds nothing, but every purchase
 * fails and so there is nothing to consume. Only a test may set GoogleIAB.TestPaid: purchases then
 * succeed and stay owned until consumed. Answers are raised at once. The requests are recorded in
 * Records (e.g. "purchaseProduct star1").
 */
using System;
using System.Collections.Generic;

// Imported by MainManager.cs; nothing from it is used.
namespace P31.Extension
{
}

public class GooglePurchase
{
	public string orderId { get; private set; }
	public string packageName { get; private set; }
	public string productId { get; private set; }
	public string purchaseToken { get; private set; }
	public long purchaseTime { get; private set; }

	internal GooglePurchase(string orderId, string packageName, string productId, string purchaseToken, long purchaseTime)
	{
		this.orderId = orderId;
		this.packageName = packageName;
		this.productId = productId;
		this.purchaseToken = purchaseToken;
		this.purchaseTime = purchaseTime;
	}
}

public class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void BillingSupported()
	{
		if (billingSupportedEvent != null)
			billingSupportedEvent();
	}

	internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null)
			queryInventorySucceededEvent(purchases, skus);
	}

	internal static void PurchaseSucceeded(string purchaseData, string signature, GooglePurchase purchase)
	{
		if (purchaseCompleteAwaitingVerificationEvent != null)
			purchaseCompleteAwaitingVerificationEvent(purchaseData, signature);
		if (purchaseSucceededEvent != null)
			purchaseSucceededEvent(purchase);
	}

	internal static void PurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null)
			purchaseFailedEvent(error);
	}

	internal static void ConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		if (consumePurchaseSucceededEvent != null)
			consumePurchaseSucceededEvent(purchase);
	}

	internal static void ConsumePurchaseFailed(string error)
	{
		if (consumePurchaseFailedEvent != null)
			consumePurchaseFailedEvent(error);
	}
}

public class GoogleIAB
{
	// For tests only (internal, visible to the Tests assembly alone): when true, purchases succeed.
	internal static bool TestPaid = false;

	public static readonly List<string> Records = new List<string>();

	private const string PackageName = "stand.in.package";
	private static readonly List<GooglePurchase> owned = new List<GooglePurchase>();
	private static int orders = 0;

	public static void enableLogging(bool enable)
	{
	}

	public static void setAutoVerifySignatures(bool verify)
	{
	}

	public static void unbindService()
	{
	}

	public static void init(string publicKey)
	{
		Records.Add("init");
		GoogleIABManager.BillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		Records.Add("queryInventory " + string.Join(" ", skus));
		List<GooglePurchase> purchases = owned.FindAll((GooglePurchase p) => Array.IndexOf(skus, p.productId) >= 0);
		// The sku details list is always empty, even for the skus asked for, whereas the real
		// plugin returns the details Google Play holds for them.
		GoogleIABManager.QueryInventorySucceeded(purchases, new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku)
	{
		Records.Add("purchaseProduct " + sku);
		if (!TestPaid)
		{
			GoogleIABManager.PurchaseFailed("Purchase is not available");
			return;
		}
		orders++;
		GooglePurchase purchase = new GooglePurchase("order." + orders, PackageName, sku, Guid.NewGuid().ToString("N"), DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
		owned.Add(purchase);
		string purchaseData = string.Format("{{\"orderId\":\"{0}\",\"packageName\":\"{1}\",\"productId\":\"{2}\",\"purchaseTime\":{3},\"purchaseToken\":\"{4}\"}}", purchase.orderId, purchase.packageName, purchase.productId, purchase.purchaseTime, purchase.purchaseToken);
		// The signature is an empty string, whereas on Google Play the purchase data arrives with
		// Google Play's signature over it.
		GoogleIABManager.PurchaseSucceeded(purchaseData, string.Empty, purchase);
	}

	public static void consumeProduct(string sku)
	{
		Records.Add("consumeProduct " + sku);
		GooglePurchase purchase = owned.Find((GooglePurchase p) => p.productId == sku);
		if (purchase == null)
		{
			GoogleIABManager.ConsumePurchaseFailed("Item is not owned");
			return;
		}
		owned.Remove(purchase);
		GoogleIABManager.ConsumePurchaseSucceeded(purchase);
	}
}
