// Stand-in of the StoreKit (iOS) and Android in-app billing plugins: every purchase answers unpaid; only the test hooks raise success.
using UnityEngine;

public class StoreKitManager : MonoBehaviour
{
	public delegate void ProductPurchasedEventHandler(string productIdentifier, string receipt, int quantity);
	public delegate void StoreKitErrorEventHandler(string error);

	public static event ProductPurchasedEventHandler purchaseSuccessful;
	public static event StoreKitErrorEventHandler purchaseFailed;
	public static event StoreKitErrorEventHandler purchaseCancelled;

	internal static void Fail(string error) { purchaseFailed?.Invoke(error); }

	public static void TestPurchaseSucceeded(string productId) { purchaseSuccessful?.Invoke(productId, "", 1); }
}

public static class StoreKitBinding
{
	public static bool canMakePayments() { return true; }

	public static void requestProductData(string[] productIdentifiers)
	{
		Debug.Log("storekit: product data " + string.Join(",", productIdentifiers));
	}

	/// <summary>
	/// Fails at once and ignores quantity, where the plugin hands the purchase to the App Store and
	/// answers later.
	/// </summary>
	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		Debug.Log("storekit: purchase " + productIdentifier + " x" + quantity);
		StoreKitManager.Fail("billing unavailable");
	}
}

public class IABAndroidManager : MonoBehaviour
{
	public delegate void IABAndroidPurchaseDelegate(string productId);
	public delegate void IABAndroidErrorDelegate(string error);
	public delegate void IABAndroidEmptyDelegate();

	public static event IABAndroidPurchaseDelegate purchaseSucceededEvent;
	public static event IABAndroidErrorDelegate purchaseFailedEvent;
	public static event IABAndroidEmptyDelegate purchaseCancelledEvent;

	internal static void Fail(string error) { purchaseFailedEvent?.Invoke(error); }

	public static void TestPurchaseSucceeded(string productId) { purchaseSucceededEvent?.Invoke(productId); }
}

public static class IABAndroid
{
	public static void init(string publicKey) { Debug.Log("billing: init"); }

	/// <summary>
	/// Likewise fails at once instead of starting a Google Play purchase.
	/// </summary>
	public static void purchaseProduct(string productId)
	{
		Debug.Log("billing: purchase " + productId);
		IABAndroidManager.Fail("billing unavailable");
	}
}
