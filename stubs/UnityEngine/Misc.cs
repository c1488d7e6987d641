// Stand-in of the Unity engine: Debug, Application, PlayerPrefs, SystemInfo, GUI, iPhoneKeyboard, attributes, enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
	public enum RuntimePlatform {
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WiiPlayer = 6, WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11
	}
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public static class Debug {
		static string S(object m) { return m == null ? "Null" : m.ToString(); }
		public static void Log(object message) { Host.Print(S(message)); }
		public static void LogWarning(object message) { Host.Print("warning: " + S(message)); }
		public static void LogError(object message) { var l = "error: " + S(message); Host.Errors.Add(l); Host.Print(l); }
	}

	public static class Application {
		static string p = Path.Combine(AppContext.BaseDirectory, "persistent");
		/// <summary>
		/// The platform is fixed to Android and can be written, and isEditor is always false,
		/// unlike Unity, where both report the running player.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath { get { Directory.CreateDirectory(p); return p; } set { p = value; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static void OpenURL(string url) { Host.Show("url " + url); }
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		public static void Quit() { Host.Quit(); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> d;
		static string file;
		static Dictionary<string, string> D {
			get {
				var f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (d != null && f == file) return d;
				file = f;
				d = new Dictionary<string, string>();
				if (File.Exists(f))
					foreach (var l in File.ReadAllLines(f)) { var kv = l.Split('\t'); d[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]); }
				return d;
			}
		}
		static string Get(string key, char type) { return D.TryGetValue(key, out var v) && v[0] == type ? v.Substring(1) : null; }
		/// <summary>
		/// Every setter rewrites the whole file at once, unlike Unity, which writes on Save or on
		/// quit.
		/// </summary>
		static void Set(string key, string v) { D[key] = v; Save(); }
		public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
		public static void SetInt(string key, int value) { Set(key, "i" + value); }
		public static void Save() {
			var l = new List<string>();
			foreach (var kv in D) l.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(file, l);
		}
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier {
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}

	public static class GUI {
		/// <summary>
		/// Nothing is drawn, and a click inside the rect is consumed so only one button can take
		/// it, unlike Unity, which draws the button.
		/// </summary>
		public static bool Button(Rect position, string text) {
			int i = Host.clicksNow.FindIndex(p => position.Contains(p));
			if (i < 0) return false;
			Host.clicksNow.RemoveAt(i);
			return true;
		}
	}

	public class iPhoneKeyboard {
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute {
		public string menuItem;
		public ContextMenu(string itemName) { menuItem = itemName; }
	}
}
