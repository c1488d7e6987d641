// Stand-in of the Tapjoy plugin (iOS and Android bindings): one points balance, offer wall, featured app, banner, actions.
using System;
using UnityEngine;

public class TapjoyManager : MonoBehaviour
{
	public delegate void TapjoyIntEventHandler(int count);
	public delegate void TapjoyErrorEventHandler();

	public static event TapjoyIntEventHandler tapPointsReceived;
	public static event TapjoyErrorEventHandler receiveTapPointsFailed;

	/// <summary>
	/// Answers within the call from one local balance shared by both bindings, instead of asking
	/// the Tapjoy servers and answering later; a spend beyond the balance raises the failure event
	/// and leaves the balance unchanged.
	/// </summary>
	internal static void Points(int change, bool ios)
	{
		if (PluginHost.TapPoints + change < 0) {
			if (ios) receiveTapPointsFailed?.Invoke();
			else TapjoyAndroidManager.Failed("not enough points");
			return;
		}
		PluginHost.TapPoints += change;
		if (ios) tapPointsReceived?.Invoke(PluginHost.TapPoints);
		else TapjoyAndroidManager.Received(PluginHost.TapPoints);
	}
}

public class TapjoyAndroidManager : MonoBehaviour
{
	public delegate void TapjoyAndroidErrorDelegate(string error);

	public static event Action<int> getUpdatePointsEvent;
	public static event TapjoyAndroidErrorDelegate getUpdatePointsFailedEvent;

	internal static void Received(int points) { getUpdatePointsEvent?.Invoke(points); }

	internal static void Failed(string error) { getUpdatePointsFailedEvent?.Invoke(error); }
}

public static class TapjoyBinding
{
	/// <summary>
	/// Connects nowhere and ignores secretKey.
	/// </summary>
	public static void init(string appId, string secretKey) { Debug.Log("tapjoy: connect " + appId); }

	public static void showOffers() { Host.Show("tapjoy offers"); }

	public static bool isFeaturedAppReady() { return true; }

	public static void showFeaturedApp() { Host.Show("tapjoy featured app"); }

	public static void getTapPoints() { TapjoyManager.Points(0, true); }

	public static void spendTapPoints(int points) { TapjoyManager.Points(-points, true); }

	public static void awardTapPoints(int points) { TapjoyManager.Points(points, true); }

	public static void getAvailableItems() { Debug.Log("tapjoy: no available items"); }

	public static void showVirtualGoods() { Host.Show("tapjoy virtual goods"); }

	public static void createBanner(float x, float y) { PluginHost.Banner(true); }

	public static void refreshBanner() { Debug.Log("tapjoy: banner refreshed"); }

	public static void destroyBanner() { PluginHost.Banner(false); }

	public static void rotateToOrientation(DeviceOrientation orientation) { Debug.Log("tapjoy: orientation " + orientation); }

	public static void actionComplete(string actionId) { Debug.Log("tapjoy: action complete " + actionId); }
}

public static class TapjoyAndroid
{
	public static void init(string appId, string secretKey) { Debug.Log("tapjoy: connect " + appId); }

	public static void showOffers() { Host.Show("tapjoy offers"); }

	public static void getTapPoints() { TapjoyManager.Points(0, false); }

	public static void spendTapPoints(int points) { TapjoyManager.Points(-points, false); }

	public static void actionComplete(string actionId) { Debug.Log("tapjoy: action complete " + actionId); }

	public static void enablePaidAppWithActionID(string actionId) { Debug.Log("tapjoy: paid app action " + actionId); }
}
