// Stand-in of the Unity engine: GameObject, a named holder of components in the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool act = true, kept, pf;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) { this.name = name; AddComponent(typeof(Transform)); Host.objects.Add(this); }

		internal bool prefab { get { return pf || transform.par != null && transform.par.go.prefab; } }
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)comps[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public bool active {
			get { return act; }
			set {
				if (act == value) return;
				act = value;
				foreach (var b in Behaviours())
					if (value) b.Wake();
					else { if (b.awoken && b.enabled) b.Call("OnDisable"); b.StopAllCoroutines(); }
			}
		}
		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (var t in transform.kids.ToArray()) t.go.SetActiveRecursively(state);
		}
		internal MonoBehaviour[] Behaviours() {
			var l = new List<MonoBehaviour>();
			foreach (var c in comps) if (c is MonoBehaviour b && !b.dead) l.Add(b);
			return l.ToArray();
		}
		internal void Kill() {
			foreach (var t in transform.kids.ToArray()) t.go.Kill();
			foreach (var c in comps) if (!c.dead) c.Kill();
			transform.par?.kids.Remove(transform);
			dead = true;
			Host.objects.Remove(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t) {
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour b) { Serialize(b); b.Wake(); }
			return c;
		}
		static void Serialize(MonoBehaviour b) {
			foreach (var f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				var t = f.FieldType;
				if (f.IsNotSerialized || f.IsInitOnly || f.GetValue(b) != null) continue;
				if (t == typeof(string)) f.SetValue(b, "");
				else if (t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType())) f.SetValue(b, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(b, Activator.CreateInstance(t));
			}
		}
		static bool Serializable(Type e) {
			return e == typeof(string) || e.IsPrimitive || e.IsEnum || typeof(Object).IsAssignableFrom(e) || !e.IsArray && !e.IsGenericType && e.IsSerializable;
		}

		public Component GetComponent(Type t) {
			foreach (var c in comps) if (!c.dead && t.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T>() where T : Component {
			foreach (var c in GetComponentsInChildren<T>()) if (c.go.act) return c;
			return null;
		}
		/// <summary>
		/// Components on inactive children are collected too, unlike Unity, where this overload
		/// leaves out inactive objects unless includeInactive is passed.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			var l = new List<T>();
			Collect(l);
			return l.ToArray();
		}
		void Collect<T>(List<T> l) where T : Component {
			foreach (var c in comps) if (c is T x && !c.dead) l.Add(x);
			foreach (var t in transform.kids) t.go.Collect(l);
		}

		public static GameObject Find(string name) {
			name = name.TrimStart('/');
			int i = name.IndexOf('/');
			foreach (var g in Host.Live()) if (g.act && g.name == (i < 0 ? name : name.Substring(0, i))) {
				if (i < 0) return g;
				var t = g.transform.Find(name.Substring(i + 1));
				if (t != null && t.go.act) return t.go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { var a = FindGameObjectsWithTag(tag); return a.Length > 0 ? a[0] : null; }
		/// <summary>
		/// A tag that is not defined gives an empty array here, and FindWithTag then gives null,
		/// unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Array.FindAll(Host.Live(), g => g.act && g.tag == tag);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool any = false;
			foreach (var b in Behaviours()) {
				var t = b.GetType();
				var m = value != null ? MonoBehaviour.Method(t, methodName, 1) ?? MonoBehaviour.Method(t, methodName, 0) : MonoBehaviour.Method(t, methodName, 0);
				if (m == null || b.dead) continue;
				any = true;
				if (b.Run(m, m.GetParameters().Length == 1 ? new[] { value } : null) is System.Collections.IEnumerator e) b.StartCoroutine(e);
			}
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
