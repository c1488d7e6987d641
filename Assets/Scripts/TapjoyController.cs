/*
 * Passes each Tapjoy call to the Android or iOS binding, chosen on every call from
 * CurrentPlatformSetting.getCurrentPlatform, so the rest of the game calls one API.
 */
using UnityEngine;

public class TapjoyController {
	
	private static bool isAndroid () {
		return CurrentPlatformSetting.getCurrentPlatform() == Platform.Android;
	}
	
	public static void init (string id, string key) {
		if(isAndroid())
			TapjoyAndroid.init(id, key);
		else
			TapjoyBinding.init(id, key);
	}
	
	/// <summary>
	/// Reports a completed action by its ID, passing the string through unchanged.
	/// </summary>
	public static void actionComplete (string actionID) {
		if(isAndroid())
			TapjoyAndroid.actionComplete(actionID);
		else
			TapjoyBinding.actionComplete(actionID);
	}
	
	public static void showOffers () {
		if(isAndroid())
			TapjoyAndroid.showOffers();
		else
			TapjoyBinding.showOffers();
	}
	
	// The reply comes through TapjoyManager.tapPointsReceived or TapjoyAndroidManager.getUpdatePointsEvent.
	public static void getTapPoints () {
		if(isAndroid())
			TapjoyAndroid.getTapPoints();
		else
			TapjoyBinding.getTapPoints();
	}
	
	/// <summary>
	/// Points are passed unchanged; no local balance is kept here.
	/// </summary>
	public static void spendTapPoints (int points) {
		if(isAndroid())
			TapjoyAndroid.spendTapPoints(points);
		else
			TapjoyBinding.spendTapPoints(points);
	}
}
