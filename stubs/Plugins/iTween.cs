// Stand-in of the iTween tweening plugin: a component that moves or scales its object over time (eased, delayed, looped).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic }
	public enum LoopType { none, loop, pingPong }

	static List<iTween> tweens = new List<iTween>();

	string type;
	float?[] to = new float?[3];
	float time, delay, elapsed, lastReal;
	bool local, realTime, begun;
	EaseType ease;
	LoopType loop;
	Vector3 from, target;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd trailing argument is dropped silently, while iTween's Hash reports an error for
		// an odd count.
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>
	/// Only x, y, z, time, delay, islocal, ignoretimescale, easetype and looptype are read; other
	/// iTween keys such as oncomplete are ignored.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "MoveTo", args); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "ScaleTo", args); }

	public static void Stop(GameObject target) { Stop(target, ""); }

	public static void Stop(GameObject target, string type)
	{
		tweens.RemoveAll(t => t == null);
		foreach (iTween t in tweens.FindAll(t => t.gameObject == target && t.type.StartsWith(type, StringComparison.OrdinalIgnoreCase)))
			t.Finish();
	}

	static void Launch(GameObject go, string type, Hashtable args)
	{
		Stop(go, type);
		iTween t = go.AddComponent<iTween>();
		t.type = type;
		string[] axes = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
			if (args.Contains(axes[i])) t.to[i] = Convert.ToSingle(args[axes[i]]);
		t.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.local = args.Contains("islocal") && (bool)args["islocal"];
		t.realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		// Only enum values are taken for easetype and looptype; a string name, which iTween
		// accepts, fails this cast.
		t.ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		t.loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		tweens.Add(t);
	}

	void Awake()
	{
		lastReal = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		elapsed += realTime ? now - lastReal : Time.deltaTime;
		lastReal = now;
		if (elapsed < delay)
			return;
		if (!begun) {
			begun = true;
			from = Get();
			target = new Vector3(to[0] ?? from.x, to[1] ?? from.y, to[2] ?? from.z);
		}
		float p = time > 0f ? Math.Min((elapsed - delay) / time, 1f) : 1f;
		if (p < 1f) {
			Set(from + (target - from) * Ease(ease, p));
			return;
		}
		Set(target);
		if (loop == LoopType.none) {
			Finish();
			return;
		}
		if (loop == LoopType.pingPong) {
			Vector3 v = from;
			from = target;
			target = v;
		}
		elapsed = delay;
	}

	void Finish()
	{
		tweens.Remove(this);
		enabled = false;
		Destroy(this);
	}

	Vector3 Get()
	{
		return type == "ScaleTo" ? transform.localScale : local ? transform.localPosition : transform.position;
	}

	void Set(Vector3 v)
	{
		if (type == "ScaleTo") transform.localScale = v;
		else if (local) transform.localPosition = v;
		else transform.position = v;
	}

	static float Ease(EaseType e, float p)
	{
		// spring is drawn as easeOutBack here, not as iTween's own spring curve.
		string n = e == EaseType.spring ? "easeOutBack" : e.ToString();
		if (n == "linear") return p;
		if (n.StartsWith("easeInOut")) {
			string k = n.Substring(9);
			return p < 0.5f ? In(k, 2f * p) / 2f : 1f - In(k, 2f - 2f * p) / 2f;
		}
		if (n.StartsWith("easeIn")) return In(n.Substring(6), p);
		return 1f - In(n.Substring(7), 1f - p);
	}

	static float In(string kind, float p)
	{
		switch (kind) {
		case "Quad": return p * p;
		case "Cubic": return p * p * p;
		case "Quart": return p * p * p * p;
		case "Quint": return p * p * p * p * p;
		case "Sine": return 1f - MathF.Cos(p * MathF.PI / 2f);
		case "Expo": return p == 0f ? 0f : MathF.Pow(2f, 10f * (p - 1f));
		case "Circ": return 1f - MathF.Sqrt(1f - p * p);
		case "Back": return p * p * (2.70158f * p - 1.70158f);
		case "Elastic": return p == 0f || p == 1f ? p : -MathF.Pow(2f, 10f * (p - 1f)) * MathF.Sin((p - 1.075f) * 2f * MathF.PI / 0.3f);
		}
		float q = 1f - p, b;
		if (q < 1f / 2.75f) b = 7.5625f * q * q;
		else if (q < 2f / 2.75f) { q -= 1.5f / 2.75f; b = 7.5625f * q * q + 0.75f; }
		else if (q < 2.5f / 2.75f) { q -= 2.25f / 2.75f; b = 7.5625f * q * q + 0.9375f; }
		else { q -= 2.625f / 2.75f; b = 7.5625f * q * q + 0.984375f; }
		return 1f - b;
	}
}
