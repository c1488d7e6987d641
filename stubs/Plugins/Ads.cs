// Stand-in of the iAd and AdMob banner plugins: a banner shown or hidden is printed (banner types are the game's enums as ints).
using UnityEngine;

public static class AdBinding
{
	public static void createAdBanner(bool bannerOnBottom) { PluginHost.Banner(true); }

	public static void destroyAdBanner() { PluginHost.Banner(false); }

	public static void rotateToOrientation(DeviceOrientation orientation) { Debug.Log("iad: orientation " + orientation); }
}

public static class AdMobBinding
{
	public static void createBanner(int bannerType, bool bannerOnBottom) { PluginHost.Banner(true); }

	public static void destroyBanner() { PluginHost.Banner(false); }
}

public static class AdMobAndroid
{
	public static void createBanner(int adType, bool bannerOnBottom) { PluginHost.Banner(true); }

	public static void destroyBanner() { PluginHost.Banner(false); }
}
