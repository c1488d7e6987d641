/*
 * Option sets for orientation, platform, pricing and notifications; notification values are powers
 * of two, so they combine as flags.
 */
using UnityEngine;

public enum UIInterfaceOrientation
{
	Portrait = 1,
	PortraitUpsideDown,
	LandscapeLeft = 4,
	LandscapeRight = 3
}

public enum Platform
{
	IPhone,
	IPad,
	Android
}

public enum AppPricing
{
	FreeApp,
	PayApp
}

public enum RemoteNotificationType
{
	None = 0,
	Badge = 1,
	Sound = 2,
	Alert = 4
}
