// Stand-in of the Etcetera plugin (native alerts and the iOS review prompt): alerts are printed and the host presses their buttons.
using System;
using UnityEngine;

public class EtceteraAndroidManager : MonoBehaviour
{
	public static event Action<string> alertButtonClickedEvent;

	internal static void Clicked(string button) { alertButtonClickedEvent?.Invoke(button); }
}

public class EtceteraManager : MonoBehaviour
{
	public static event Action<string> alertButtonClickedEvent;

	internal static void Clicked(string button) { alertButtonClickedEvent?.Invoke(button); }
}

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		PluginHost.OpenAlert(title, message, positiveButton, negativeButton, EtceteraAndroidManager.Clicked);
	}
}

public static class EtceteraBinding
{
	public static void askForReview(int launchCount, int hoursBetweenPrompts, string title, string message, string iTunesUrl)
	{
		// Opens the prompt on every call, ignoring launchCount and hoursBetweenPrompts, which the
		// plugin waits out first.
		PluginHost.OpenAlert(title, message, "Rate", "Later", button => {
			if (button == "Rate")
				Application.OpenURL(iTunesUrl);
			EtceteraManager.Clicked(button);
		});
	}
}
