// Stand-in of the Unity engine: Component, Behaviour, Transform, Renderer, Material, TextMesh, ParticleEmitter.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Animation animation { get { return go.animation; } }
		public Camera camera { get { return go.camera; } }
		public Collider collider { get { return go.collider; } }
		public AudioSource audio { get { return go.audio; } }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		internal virtual void Fresh() { }
		internal virtual void Kill() { dead = true; }
	}

	public class Behaviour : Component {
		bool en = true;
		public bool enabled { get { return en; } set { if (en != value) { en = value; Toggled(); } } }
		internal virtual void Toggled() { }
	}

	public class Transform : Component {
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();
		Vector3 le;
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get { return Wrap(le); } set { le = value; } }
		/// <summary>
		/// Parent rotation is ignored: world position is parent position plus lossy scale times
		/// localPosition, so a parent at (1,0,0) with scale 2 and local (1,0,0) gives (3,0,0)
		/// however it is turned; Unity also rotates.
		/// </summary>
		public Vector3 position {
			get { return par == null ? localPosition : par.position + Vector3.Scale(par.lossyScale, localPosition); }
			set { localPosition = par == null ? value : Div(value - par.position, par.lossyScale); }
		}
		public Vector3 lossyScale { get { return par == null ? localScale : Vector3.Scale(par.lossyScale, localScale); } }
		/// <summary>
		/// Angles are summed per axis with the parent's, not composed as rotations as Unity does,
		/// so only single-axis turns match Unity.
		/// </summary>
		public Vector3 eulerAngles {
			get { return Wrap(par == null ? le : par.eulerAngles + le); }
			set { le = par == null ? value : value - par.eulerAngles; }
		}
		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }
		public Transform parent {
			get { return par; }
			set {
				if (value == par) return;
				Vector3 p = position, s = lossyScale, e = eulerAngles;
				par?.kids.Remove(this);
				par = value;
				value?.kids.Add(this);
				position = p; eulerAngles = e;
				localScale = par == null ? s : Div(s, par.lossyScale);
			}
		}
		public Transform root { get { return par == null ? this : par.root; } }
		public Transform Find(string name) {
			var t = this;
			foreach (var p in name.Split('/')) if ((t = t.kids.Find(k => k.name == p)) == null) return null;
			return t;
		}
		/// <summary>
		/// Both overloads add to the local Euler angles, so only turns about a single principal
		/// axis match Unity's Rotate.
		/// </summary>
		public void Rotate(Vector3 eulerAngles) { le += eulerAngles; }
		public void Rotate(Vector3 axis, float angle) { le += axis * angle; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
		static float W(float a) { a %= 360; return a < 0 ? a + 360 : a; }
		static Vector3 Wrap(Vector3 v) { return new Vector3(W(v.x), W(v.y), W(v.z)); }
	}

	public class Material : Object {
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material[] m = { new Material() };
		bool inst;
		void Inst() { if (!inst) { inst = true; m = Array.ConvertAll(m, x => x == null ? null : new Material(x) { name = x.name + " (Instance)" }); } }
		public Material[] materials { get { Inst(); return m; } set { m = value; inst = true; } }
		public Material material { get { Inst(); return m[0]; } set { Inst(); m[0] = value; } }
		internal override void Fresh() { m = (Material[])m.Clone(); inst = false; }
	}
	public class MeshRenderer : Renderer { }

	public class TextMesh : Component {
		public string text = "";
	}

	public class ParticleEmitter : Component {
		bool on = true;
		public bool emit { get { return on; } set { if (on != value) { on = value; Host.Show("particles " + name + (on ? " on" : " off")); } } }
	}
}
