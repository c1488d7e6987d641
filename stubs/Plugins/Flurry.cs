// Stand-in of the Flurry analytics plugin (iOS and Android bindings): sessions and events are logged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryBinding
{
	/// <summary>
	/// Every call in this file only logs to the console; nothing is sent to the Flurry service.
	/// </summary>
	public static void startSession(string apiKey) { Debug.Log("flurry: session start " + apiKey); }

	public static void logEvent(string eventName) { Debug.Log("flurry: " + eventName); }

	public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters) { FlurryAndroid.logEvent(eventName, parameters); }
}

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey) { Debug.Log("flurry: session start " + apiKey); }

	public static void onEndSession() { Debug.Log("flurry: session end"); }

	public static void setContinueSessionMillis(long milliseconds) { Debug.Log("flurry: continue session " + milliseconds + " ms"); }

	public static void logEvent(string eventName) { Debug.Log("flurry: " + eventName); }

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		Debug.Log("flurry: " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
	}
}
