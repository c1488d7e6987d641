// Stand-in of the Unity engine: MonoBehaviour (callbacks by name, coroutines, Invoke) and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float s;
		public WaitForSeconds(float seconds) { s = seconds; }
	}
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour mb;
		internal IEnumerator e;
		internal bool done;
		internal int ran;
		internal double at;
		internal Coroutine wait;
		internal bool Ready { get { return !done && !mb.dead && ran != Host.Frame && (wait == null || wait.done) && Time.t >= at - 1e-5; } }
		void End() {
			done = true;
			foreach (var c in Host.routines.ToArray()) if (c.wait == this && !c.done && !c.mb.dead) c.Next();
		}
		internal void Next() {
			ran = Host.Frame;
			try { if (!e.MoveNext()) { End(); return; } }
			catch (Exception x) { Host.Fail(x); End(); return; }
			var y = e.Current;
			at = 0; wait = null;
			// Any other yielded value, WaitForEndOfFrame included, resumes on the next frame,
			// unlike Unity, where end-of-frame and fixed-step waits resume within their own frame
			// phase.
			if (y is WaitForSeconds w) at = Time.t + w.s;
			else if (y is Coroutine c) wait = c;
			else if (y is IEnumerator i) wait = mb.StartCoroutine(i);
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo Method(Type t, string n, int argc) {
			if (cache.TryGetValue((t, n, argc), out var m)) return m;
			for (var b = t; m == null && b != typeof(MonoBehaviour); b = b.BaseType)
				foreach (var x in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (x.Name == n && x.GetParameters().Length == argc) { m = x; break; }
			return cache[(t, n, argc)] = m;
		}
		internal object Run(MethodInfo m, object[] a) {
			try { return m.Invoke(this, a); }
			catch (Exception x) { Host.Fail(x is TargetInvocationException ? x.InnerException : x); return null; }
		}
		internal object Call(string n, params object[] a) {
			var m = Method(GetType(), n, a.Length);
			return m == null ? null : Run(m, a.Length == 0 ? null : a);
		}
		internal void Wake() {
			if (dead || !go.act || go.prefab) return;
			if (!awoken) { awoken = true; Call("Awake"); }
			if (!dead && enabled && go.act) Call("OnEnable");
		}
		internal override void Toggled() { if (awoken && go.act && !dead) Call(enabled ? "OnEnable" : "OnDisable"); }
		internal override void Kill() {
			if (awoken && !dead) { if (enabled && go.act) Call("OnDisable"); Call("OnDestroy"); }
			dead = true;
		}
		internal override void Fresh() { awoken = started = false; }

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine); }
		public Coroutine StartCoroutine(string methodName) { return Named(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) { return Named(methodName, new[] { value }); }
		Coroutine Named(string n, object[] a) {
			var m = Method(GetType(), n, a == null ? 0 : 1);
			if (m == null) { Debug.LogError("Coroutine '" + n + "' couldn't be started!"); return null; }
			return Run(m, a) is IEnumerator e ? Begin(e) : null;
		}
		Coroutine Begin(IEnumerator e) {
			var c = new Coroutine { mb = this, e = e };
			Host.routines.Add(c);
			c.Next();
			return c;
		}
		public void StopAllCoroutines() { foreach (var c in Host.routines) if (c.mb == this) c.done = true; }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Host.invokes.Add(new Host.Inv { mb = this, n = methodName, at = Time.t + time, rate = repeatRate });
		}
		public void CancelInvoke() { foreach (var i in Host.invokes) if (i.mb == this) i.gone = true; }
		public void CancelInvoke(string methodName) { foreach (var i in Host.invokes) if (i.mb == this && i.n == methodName) i.gone = true; }
	}
}
