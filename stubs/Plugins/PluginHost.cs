// Stand-in plugins' host side: the player program and the tests press alert buttons and award Tapjoy points here.
using System;
using UnityEngine;

public static class PluginHost
{
	static string[] buttons;
	static Action<string> pressed;

	internal static int TapPoints;

	internal static void OpenAlert(string title, string message, string positive, string negative, Action<string> onPress)
	{
		Host.Show("alert " + title + ": " + message + " [" + positive + "|" + negative + "]");
		buttons = new[] { positive, negative };
		pressed = onPress;
	}

	public static bool PressAlertButton(string label)
	{
		if (pressed == null || Array.IndexOf(buttons, label) < 0)
			return false;
		Action<string> press = pressed;
		pressed = null;
		press(label);
		return true;
	}

	static bool banner;

	internal static void Banner(bool show)
	{
		if (banner != show)
			Host.Show(show ? "banner shown" : "banner hidden");
		banner = show;
	}

	public static void AwardTapPoints(int points) { TapPoints += points; }
}
