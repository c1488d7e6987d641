// The start: does the Unity player's part (loads the first level, runs frames) and reads commands.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Data folder: first argument or "data", made if missing and used as persistentDataPath.
		string dir = Path.GetFullPath(args.Length > 0 ? args[0] : "data");
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		// Third argument: anything but "android" means iOS, "ipad" the iPad, else iPhone; omitted
		// keeps Android.
		if (args.Length > 2 && args[2] != "android") {
			Application.platform = RuntimePlatform.IPhonePlayer;
			CurrentPlatformSetting.currentPlatform = args[2] == "ipad" ? Platform.IPad : Platform.IPhone;
		}
		if (args.Length > 3)
			CurrentPlatformSetting.currentAppPricing = args[3] == "paid" ? AppPricing.PayApp : AppPricing.FreeApp;
		// Trailing slashes are trimmed so "/api" and the other paths append cleanly.
		Scenes.Register(args.Length > 1 ? args[1].TrimEnd('/') : "http://127.0.0.1:8085");
		Host.LoadLevel("Init");
		Host.Run(1);
		Host.Output("ready");
		for (string line; (line = Console.ReadLine()) != null; )
			if (!Commands.Run(line))
				return;
		// End of input also quits.
		Host.Quit();
	}
}
