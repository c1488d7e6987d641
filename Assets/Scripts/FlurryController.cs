/*
 * Routes analytics calls to Flurry's Android or iOS binding, chosen on each call from
 * CurrentPlatformSetting; session end and the continue-session timeout reach only Android.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryController {
	
	private static bool isAndroid () {
		return CurrentPlatformSetting.getCurrentPlatform() == Platform.Android;
	}
	
	public static void onStartSession () {
		if(isAndroid())
			FlurryAndroid.onStartSession(CurrentPlatformSetting.flurryKeyAndroid);
		else
			FlurryBinding.startSession(CurrentPlatformSetting.flurryKeyiOS);
	}
	
	// On iOS the plugin ends and continues sessions by itself.
	public static void onEndSession () {
		if(isAndroid())
			FlurryAndroid.onEndSession();
	}
	
	/// <summary>
	/// Milliseconds; on iOS nothing is sent.
	/// </summary>
	public static void setContinueSessionMillis (long millis) {
		if(isAndroid())
			FlurryAndroid.setContinueSessionMillis(millis);
	}
	
	public static void LogEvent (string eventName) {
		if(isAndroid())
			FlurryAndroid.logEvent(eventName);
		else
			FlurryBinding.logEvent(eventName);
	}
	
	public static void LogEvent (string eventName, string key, string value) {
		// The single key and value become a one-entry dictionary, the form both bindings'
		// parameter calls take.
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add(key, value);
		if(isAndroid())
			FlurryAndroid.logEvent(eventName, parameters);
		else
			FlurryBinding.logEventWithParameters(eventName, parameters);
	}
}
