/*
 * Banner ad sizes for Android and iOS, each named width by height.
 */
using UnityEngine;

public enum AdMobAndroidAd
{
	phone320x50,
	tablet300x250,
	tablet468x60,
	tablet728x90
}

public enum AdMobBannerType
{
	iPhone_320x48,
	iPad_748x110,
	iPad_488x80,
	iPad_320x270
}
