using UnityEngine;

public class CurrentPlatformSetting {
	
	// Static fields rather than consts, so a test can switch the platform and the edition.
	public static Platform currentPlatform = Platform.Android;
	public static AppPricing currentAppPricing = AppPricing.FreeApp;
	
	// The four coin packs (0.99, 3.99, 4.99, 9.99), then the ad removal. Placeholders.
	public static string[] productIds = {
		"com.example.petgame.coins099",
		"com.example.petgame.coins399",
		"com.example.petgame.coins499",
		"com.example.petgame.coins999",
		"com.example.petgame.removeads"
	};
	
	public static string tapjoyID = "TAPJOY_APP_ID";
	public static string tapjoySKey = "TAPJOY_SECRET_KEY";
	public static string[] tapjoyPlayPerActionIDs = { "PPA_ID_0", "PPA_ID_1", "PPA_ID_2", "PPA_ID_3" };
	
	public static string ituneID = "000000000";
	
	public static string flurryKeyiOS = "FLURRY_IOS_KEY";
	public static string flurryKeyAndroid = "FLURRY_ANDROID_KEY";
	
	public static string androidBillingKey = "ANDROID_BILLING_PUBLIC_KEY";
	
	public static Platform getCurrentPlatform () {
		return currentPlatform;
	}
}
