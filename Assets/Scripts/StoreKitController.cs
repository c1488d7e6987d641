using UnityEngine;

public class StoreKitController {
	
	public static bool CanMakePayments = false;
	
	private static bool isAndroid () {
		return CurrentPlatformSetting.getCurrentPlatform() == Platform.Android;
	}
	
	public static void init () {
		if(isAndroid())
			IABAndroid.init(CurrentPlatformSetting.androidBillingKey);
		else
			StoreKitBinding.requestProductData(CurrentPlatformSetting.productIds);
	}
	
	// Android billing tells whether it works only through the purchase's answer.
	public static void canMakePayments () {
		CanMakePayments = isAndroid() || StoreKitBinding.canMakePayments();
	}
	
	// The answer comes through StoreKitManager's or IABAndroidManager's events.
	public static void purchaseProduct (string productId, int quantity) {
		if(isAndroid())
			IABAndroid.purchaseProduct(productId);
		else
			StoreKitBinding.purchaseProduct(productId, quantity);
	}
}
