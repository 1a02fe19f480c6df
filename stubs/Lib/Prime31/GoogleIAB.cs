// Stand-in for Prime31's Google In-App Billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo). Unpaid by default: a purchase fails as cancelled unless a test armed one. Prices are
// only those a test armed; owned purchases are the paid, unconsumed ones. Events arrive on the next frame, as the plugin's messages
// from the device do (the adapter returns its pending result after each call).
using System;
using System.Collections.Generic;
using System.Linq;

public class GooglePurchase
{
	public string orderId { get; set; }
	public string productId { get; set; }
	public string originalJson { get; set; }
	public string signature { get; set; }

	public override string ToString()
	{
		return string.Format("<GooglePurchase> orderId: {0}, productId: {1}, originalJson: {2}", orderId, productId, originalJson);
	}
}

public class GoogleSkuInfo
{
	public string productId { get; set; }
	public string priceCurrencyCode { get; set; }
	public string price { get; set; }
	public long priceAmountMicros { get; set; }
}

public static class GoogleIAB
{
	// Google Play billing response codes.
	private const int UserCanceled = 1;
	private const int BillingUnavailable = 3;

	private static string publicKey;
	private static string armedOrderId;
	private static string armedSignature;
	private static Func<string, string> armedSigner;
	private static readonly Dictionary<string, GoogleSkuInfo> skus = new Dictionary<string, GoogleSkuInfo>();
	private static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

	public static void init(string key)
	{
		publicKey = key;
		// This stub decides support from the key alone; the real plugin asks Google Play whether
		// billing is available on the device.
		if(string.IsNullOrEmpty(key))
		{
			GoogleIABManager.RaiseBillingNotSupported("missing public key");
			return;
		}
		GoogleIABManager.RaiseBillingSupported();
	}

	public static void queryInventory(string[] skuIds)
	{
		if(string.IsNullOrEmpty(publicKey))
		{
			GoogleIABManager.RaiseQueryInventoryFailed("billing not initialized");
			return;
		}
		GoogleIABManager.RaiseQueryInventorySucceeded(
			owned.Where(p => skuIds.Contains(p.productId)).ToList(),
			skuIds.Where(skus.ContainsKey).Select(id => skus[id]).ToList());
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		if(string.IsNullOrEmpty(publicKey))
		{
			GoogleIABManager.RaisePurchaseFailed("billing not initialized", BillingUnavailable);
			return;
		}
		// Nothing is shown to the player here, whereas the real call opens Google Play's purchase
		// dialog.
		if(armedOrderId == null)
		{
			GoogleIABManager.RaisePurchaseFailed("unpaid: purchase of " + sku + " cancelled", UserCanceled);
			return;
		}
		var json = new Dictionary<string, object> {
			{ "orderId", armedOrderId }, { "productId", sku }, { "purchaseState", 0 }, { "developerPayload", developerPayload } };
		// This purchase data holds only these four fields, while Google Play's purchase data also
		// carries others such as purchaseTime and purchaseToken.
		var purchase = new GooglePurchase { orderId = armedOrderId, productId = sku, originalJson = Prime31.Json.encode(json) };
		purchase.signature = armedSigner != null ? armedSigner(purchase.originalJson) : armedSignature;
		armedOrderId = null;
		armedSignature = null;
		armedSigner = null;
		owned.Add(purchase);
		GoogleIABManager.RaisePurchaseCompleteAwaitingVerification(purchase.originalJson, purchase.signature);
		GoogleIABManager.RaisePurchaseSucceeded(purchase);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase = owned.FirstOrDefault(p => p.productId == sku);
		if(purchase == null)
		{
			GoogleIABManager.RaiseConsumePurchaseFailed("not owned: " + sku);
			return;
		}
		owned.Remove(purchase);
		GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase);
	}

	/// <summary>Test only: the next purchase is paid, with this order id and signature.</summary>
	public static void ArmPurchase(string orderId, string signature)
	{
		armedOrderId = orderId;
		armedSignature = signature;
	}

	/// <summary>Test only: the next purchase is paid, with this order id, signed by signer over its purchase data.</summary>
	public static void ArmPurchase(string orderId, Func<string, string> signer)
	{
		armedOrderId = orderId;
		armedSigner = signer;
	}

	/// <summary>Test only: the store's price for a product, as queryInventory reports it.</summary>
	public static void ArmSku(string productId, string price, string priceCurrencyCode, long priceAmountMicros)
	{
		skus[productId] = new GoogleSkuInfo { productId = productId, price = price, priceCurrencyCode = priceCurrencyCode, priceAmountMicros = priceAmountMicros };
	}

	/// <summary>Test only: not initialized, nothing armed, nothing owned.</summary>
	public static void ResetStandIn()
	{
		publicKey = null;
		armedOrderId = null;
		armedSignature = null;
		armedSigner = null;
		skus.Clear();
		owned.Clear();
	}
}

public class GoogleIABManager : UnityEngine.MonoBehaviour
{
	private static GoogleIABManager host;
	private static readonly Queue<Action> answers = new Queue<Action>();

	private static void Post(Action answer)
	{
		if(host == null)
		{
			var go = new UnityEngine.GameObject("GoogleIABManager");
			DontDestroyOnLoad(go);
			host = go.AddComponent<GoogleIABManager>();
		}
		answers.Enqueue(answer);
	}

	void Update()
	{
		for(int n = answers.Count; n > 0; n--) answers.Dequeue()();
	}

	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void RaiseBillingSupported() { Post(() => { if(billingSupportedEvent != null) billingSupportedEvent(); }); }
	internal static void RaiseBillingNotSupported(string e) { Post(() => { if(billingNotSupportedEvent != null) billingNotSupportedEvent(e); }); }
	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { Post(() => { if(queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }); }
	internal static void RaiseQueryInventoryFailed(string e) { Post(() => { if(queryInventoryFailedEvent != null) queryInventoryFailedEvent(e); }); }
	internal static void RaisePurchaseCompleteAwaitingVerification(string data, string sig) { Post(() => { if(purchaseCompleteAwaitingVerificationEvent != null) purchaseCompleteAwaitingVerificationEvent(data, sig); }); }
	internal static void RaisePurchaseSucceeded(GooglePurchase p) { Post(() => { if(purchaseSucceededEvent != null) purchaseSucceededEvent(p); }); }
	internal static void RaisePurchaseFailed(string e, int code) { Post(() => { if(purchaseFailedEvent != null) purchaseFailedEvent(e, code); }); }
	internal static void RaiseConsumePurchaseSucceeded(GooglePurchase p) { Post(() => { if(consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }); }
	internal static void RaiseConsumePurchaseFailed(string e) { Post(() => { if(consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(e); }); }
}
