// Stand-in of the Unity engine: Object, the base of what the engine owns (null rules, Destroy, Instantiate, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool dead;
		string n = "";
		public virtual string name { get { return n; } set { n = value; } }

		static bool Live(Object o) { return (object)o != null && !o.dead; }
		public static implicit operator bool(Object o) { return Live(o); }
		public static bool operator ==(Object a, Object b) { return Live(a) && Live(b) ? ReferenceEquals(a, b) : !Live(a) && !Live(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || o == null && dead; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return dead ? "null" : name + " (" + GetType().FullName + ")"; }
		internal Object Copy() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object o) { if (o) Host.doomed.Add(o); }
		public static void DestroyImmediate(Object o) {
			if (!o) return;
			if (o is GameObject g) g.Kill();
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
			else if (o is Component c) { c.Kill(); c.go.comps.Remove(c); }
			else o.dead = true;
		}
		public static void DontDestroyOnLoad(Object o) {
			var g = o as GameObject ?? (o as Component)?.go;
			if (g) g.transform.root.go.kept = true;
		}
		public static Object[] FindObjectsOfType(Type t) {
			var l = new List<Object>();
			foreach (var g in Host.Live()) if (g.act) {
				if (t.IsInstanceOfType(g)) l.Add(g);
				foreach (var c in g.comps) if (!c.dead && t.IsInstanceOfType(c)) l.Add(c);
			}
			return l.ToArray();
		}

		public static Object Instantiate(Object o, Vector3 position, Quaternion rotation) {
			var c = Instantiate(o);
			var t = c is GameObject g ? g.transform : ((Component)c).transform;
			t.position = position;
			t.localEulerAngles = rotation.eulerAngles;
			return c;
		}
		public static Object Instantiate(Object o) {
			var src = o as GameObject ?? (o as Component)?.go;
			if (src == null) { var x = o.Copy(); x.name = o.name + "(Clone)"; return x; }
			var map = new Dictionary<Object, Object>();
			var root = Clone(src, map, null);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.position;
			root.transform.localEulerAngles = src.transform.eulerAngles;
			foreach (var k in map.Values) if (k is MonoBehaviour) Remap(k, map, 0);
			foreach (var k in map.Values) if (k is MonoBehaviour b) b.Wake();
			return map[o];
		}
		static GameObject Clone(GameObject s, Dictionary<Object, Object> map, Transform parent) {
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, act = s.act };
			Transform st = s.transform, t = g.transform;
			map[s] = g; map[st] = t;
			t.localPosition = st.localPosition; t.localScale = st.localScale; t.localEulerAngles = st.localEulerAngles;
			if (parent != null) { t.par = parent; parent.kids.Add(t); }
			foreach (var c in s.comps) if (!(c is Transform) && !c.dead) {
				// MemberwiseClone copies every field, private and unserialized ones too; Unity's
				// Instantiate carries over only serialized fields.
				var k = (Component)c.Copy();
				k.go = g; k.Fresh(); g.comps.Add(k); map[c] = k;
			}
			foreach (var ch in st.kids) Clone(ch.go, map, t);
			return g;
		}
		static readonly MethodInfo shallow = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static void Remap(object k, Dictionary<Object, Object> map, int depth) {
			for (var t = k.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.FieldType.IsValueType) f.SetValue(k, Map(f.GetValue(k), map, depth));
		}
		static object Map(object v, Dictionary<Object, Object> map, int depth) {
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Array a) {
				a = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) a.SetValue(Map(a.GetValue(i), map, depth), i);
				return a;
			}
			var t = v?.GetType();
			if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var c = (IList)Activator.CreateInstance(t);
				foreach (var e in l) c.Add(Map(e, map, depth));
				return c;
			}
			if (v == null || depth > 6 || !t.IsClass || !t.IsSerializable || v is Delegate || t.Namespace != null && t.Namespace.StartsWith("System")) return v;
			v = shallow.Invoke(v, null);
			Remap(v, map, depth + 1);
			return v;
		}
	}
}
