// The player's input, one command a line: touches, waits, keys, alert buttons, GUI clicks, editor menus, what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Commands
{
	const string Usage = "commands: tap NAME [N] | drag DX | wait SECONDS | key NAME | alert BUTTON | click X Y | menu OBJECT ITEM | pause | resume | screen | quit";

	/// <summary>
	/// Runs one command line and returns false only for quit, which also ends the host; every other
	/// command, even a bad one, returns true.
	/// </summary>
	public static bool Run(string line)
	{
		// At most two parts, so the argument keeps its inner spaces: "menu Panel Open All" gives
		// cmd "menu" and arg "Panel Open All".
		string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string cmd = w.Length > 0 ? w[0] : "", arg = w.Length > 1 ? w[1].Trim() : "";
		try {
			switch (cmd) {
			case "tap": Tap(arg); break;
			case "drag": Drag(F(arg)); break;
			case "wait": Host.Run(F(arg)); break;
			// Key names match case-insensitively, e.g. "key escape" releases KeyCode.Escape; an
			// unknown name throws ArgumentException.
			case "key": Host.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Host.Step(); break;
			case "alert": if (!PluginHost.PressAlertButton(arg)) Host.Output("no alert button " + arg); Host.Step(); break;
			case "click": string[] xy = arg.Split(' '); Host.Click(F(xy[0]), F(xy[1])); Host.Step(); break;
			case "menu": Menu(arg); break;
			case "pause": Host.Pause(true); Host.Step(); break;
			case "resume": Host.Pause(false); Host.Step(); break;
			case "screen": ShowScreen(); break;
			case "quit": Host.Quit(); return false;
			default: Host.Output(Usage); break;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			Host.Output(Usage);
		}
		return true;
	}

	static float F(string s)
	{
		// Invariant culture, so "0.5" parses the same under any locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// Where an object shows on screen, through the camera that draws its layer; null when off screen.
	public static Vector3? OnScreen(GameObject g)
	{
		BoxCollider box = g.GetComponent<BoxCollider>();
		Vector3 p = box != null ? box.bounds.center : g.transform.position;
		foreach (Camera c in UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
			if (c.enabled && (c.cullingMask & 1 << g.layer) != 0) {
				Vector3 s = c.WorldToScreenPoint(p);
				if (s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height)
					return s;
			}
		return null;
	}

	// What a finger would reach: on screen, drawn by a camera whose finger manager is on, and not behind another collider.
	public static List<GameObject> Clickables()
	{
		List<GameObject> l = new List<GameObject>();
		foreach (FingerManager f in UnityEngine.Object.FindObjectsOfType(typeof(FingerManager))) {
			Camera c = f.GetComponent<Camera>();
			if (f.enabled && c.enabled)
				foreach (GUI3D b in UnityEngine.Object.FindObjectsOfType(typeof(GUI3D))) {
					Vector3? p = OnScreen(b.gameObject);
					RaycastHit hit;
					// The ray from the object's screen point must hit that object first, so a
					// button covered by a blocker or dialog is left out.
					if (p != null && (c.cullingMask & 1 << b.gameObject.layer) != 0 && !l.Contains(b.gameObject)
						&& Physics.Raycast(c.ScreenPointToRay(p.Value), out hit, Mathf.Infinity, c.cullingMask) && hit.collider.gameObject == b.gameObject)
						l.Add(b.gameObject);
				}
		}
		return l;
	}

	static void Tap(string arg)
	{
		string[] a = arg.Split(' ');
		// N counts from zero among same-named on-screen colliders: "tap Item 1" picks the second.
		int n = a.Length > 1 ? int.Parse(a[1]) : 0;
		GameObject g = UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)).Select(b => ((BoxCollider)b).gameObject)
			.Where(c => c.name == a[0] && OnScreen(c) != null).Skip(n).FirstOrDefault();
		if (g == null) {
			Host.Output("nothing to tap named " + arg);
			return;
		}
		Touch(OnScreen(g).Value, Vector2.zero, TouchPhase.Began);
		// The object may have moved off screen after the Began frame; then the end falls back to
		// the origin.
		Touch(OnScreen(g) ?? Vector3.zero, Vector2.zero, TouchPhase.Ended);
		Host.Touches = new Touch[0];
		Host.Step();
	}

	static void Touch(Vector2 p, Vector2 delta, TouchPhase phase)
	{
		Host.Touches = new[] { new Touch(0, p, delta, phase) };
		Host.Step();
	}

	static void Drag(float dx)
	{
		const int steps = 10;
		// From the screen centre, dx goes in ten equal moves: "drag 100" gives ten 10-pixel
		// frames, turning a TouchOrbit 5 degrees each; past FingerManager's 30 pixels the touched
		// object gets FingerCancel.
		Vector2 c = new Vector2(Screen.width / 2f, Screen.height / 2f), d = new Vector2(dx / steps, 0);
		Touch(c, Vector2.zero, TouchPhase.Began);
		for (int i = 1; i <= steps; i++)
			Touch(c + d * i, d, TouchPhase.Moved);
		Touch(c + d * steps, Vector2.zero, TouchPhase.Ended);
		Host.Touches = new Touch[0];
		Host.Step();
	}

	static void Menu(string arg)
	{
		string[] a = arg.Split(new[] { ' ' }, 2);
		GameObject g = GameObject.Find(a[0]);
		string item = a.Length > 1 ? a[1].Trim() : "";
		BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		// Only behaviours on the object itself, not its children.
		foreach (MonoBehaviour b in g == null ? new MonoBehaviour[0] : g.GetComponentsInChildren<MonoBehaviour>().Where(b => b.gameObject == g)) {
			// The first method whose ContextMenu label equals the item text exactly.
			MethodInfo m = b.GetType().GetMethods(all).FirstOrDefault(x => x.GetCustomAttributes<ContextMenu>().Any(c => c.menuItem == item));
			if (m == null)
				continue;
			try {
				m.Invoke(b, null);
			} catch (TargetInvocationException e) {
				// An exception thrown by the menu method is logged and the command still counts as
				// done.
				Debug.LogError(e.InnerException);
			}
			return;
		}
		Host.Output("no menu item " + arg);
	}

	static void ShowScreen()
	{
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
			if (OnScreen(t.gameObject) != null)
				Host.Output("text " + t.name + ": " + t.text.Replace("\n", "\\n"));
		foreach (GameObject g in Clickables())
			Host.Output("button " + g.name);
	}
}
