// Stand-in of the Unity engine: Host, the player's side that runs frames and feeds input (not a Unity class).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Host {
		public const float FrameStep = 1f / 30f;
		public static int Frame;
		public static Touch[] Touches = new Touch[0];
		public static List<string> Log = new List<string>();
		public static List<string> Errors = new List<string>();
		public static Action<string> Output = Console.WriteLine;

		internal class Inv { public MonoBehaviour mb; public string n; public double at; public float rate; public bool gone; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Inv> invokes = new List<Inv>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>();
		internal static List<Vector2> clicks = new List<Vector2>(), clicksNow = new List<Vector2>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static string pending;

		public static void RegisterLevel(string name, Action build) { levels[name] = build; }
		public static void LoadLevel(string name) {
			if (levels.ContainsKey(name)) pending = name;
			else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}
		public static void KeyUp(KeyCode key) { keys.Add(key); }
		public static void Click(float x, float y) { clicks.Add(new Vector2(x, y)); }
		public static void Show(string line) { Print("* " + line); }
		internal static void Print(string line) { Log.Add(line); Output(line); }
		internal static void Fail(Exception e) { Debug.LogError(e); }
		public static GameObject AsPrefab(GameObject go) { go.pf = true; return go; }

		internal static GameObject[] Live() { return objects.FindAll(g => !g.dead && !g.prefab).ToArray(); }
		internal static List<MonoBehaviour> Behaviours() {
			var l = new List<MonoBehaviour>();
			foreach (var g in Live()) l.AddRange(g.Behaviours());
			return l;
		}
		static void Each(string n) {
			foreach (var b in Behaviours()) if (!b.dead && b.started && b.enabled && b.go.act) b.Call(n);
		}

		public static void Step() {
			Frame++;
			// deltaTime is always the fixed 1/30 s step times timeScale, and realtimeSinceStartup
			// also grows by that fixed step each call, unlike Unity, where both come from the
			// measured frame time.
			Time.dt = FrameStep * Time.timeScale;
			Time.t += Time.dt;
			Time.real += FrameStep;
			keysNow = keys; keys = new HashSet<KeyCode>();
			clicksNow = clicks; clicks = new List<Vector2>();
			foreach (var g in Live()) if (g.act) foreach (var c in g.comps) if (c is Animation a && a.enabled && !a.dead) a.Tick();
			foreach (var b in Behaviours()) if (!b.awoken) b.Wake();
			for (bool any = true; any; ) {
				any = false;
				foreach (var b in Behaviours()) if (!b.dead && b.awoken && !b.started && b.enabled && b.go.act) {
					any = b.started = true;
					if (b.Call("Start") is IEnumerator e) b.StartCoroutine(e);
				}
			}
			Each("Update");
			for (int i = 0; i < routines.Count; i++) if (routines[i].Ready) routines[i].Next();
			routines.RemoveAll(c => c.done || c.mb.dead);
			foreach (var i in invokes.ToArray()) if (!i.gone && !i.mb.dead && Time.t >= i.at - 1e-5) {
				if (i.rate > 0) i.at += i.rate; else i.gone = true;
				var m = MonoBehaviour.Method(i.mb.GetType(), i.n, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.mb.GetType() + "." + i.n + " couldn't be called.");
				else i.mb.Run(m, null);
			}
			invokes.RemoveAll(i => i.gone || i.mb.dead);
			Each("LateUpdate");
			Each("OnGUI");
			clicksNow.Clear();
			while (doomed.Count > 0) {
				var d = doomed.ToArray();
				doomed.Clear();
				foreach (var o in d) Object.DestroyImmediate(o);
			}
			if (pending != null) {
				var n = pending;
				pending = null;
				foreach (var g in Live()) if (g.transform.par == null && !g.kept) Object.DestroyImmediate(g);
				Application.loadedLevelName = n;
				levels[n]();
			}
		}
		public static void Run(float seconds) {
			for (double end = Time.real + seconds - 1e-6; Time.real < end; ) Step();
		}
		public static void Pause(bool paused) { foreach (var b in Behaviours()) if (b.go.act) b.Call("OnApplicationPause", paused); }
		public static void Quit() { foreach (var b in Behaviours()) if (b.go.act) b.Call("OnApplicationQuit"); }
		public static void Reset() {
			foreach (var g in objects.ToArray()) if (!g.dead) Object.DestroyImmediate(g);
			objects.Clear(); doomed.Clear(); routines.Clear(); invokes.Clear();
			pending = null;
			Touches = new Touch[0];
			keys.Clear(); keysNow.Clear(); clicks.Clear(); clicksNow.Clear();
			Frame = 0;
			Time.t = Time.real = 0; Time.dt = 0; Time.timeScale = 1;
			AudioListener.pause = false; AudioListener.volume = 1;
			Application.loadedLevelName = "";
			Log.Clear(); Errors.Clear();
		}
	}
}
