// Stand-in of the Unity engine: Camera (flat projection, no rotation), Ray, Bounds, box colliders and raycasts.
using System;

namespace UnityEngine {
	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Contains(Vector3 p) { Vector3 a = min, b = max; return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z; }
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider?.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public class Collider : Component {
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero, size = Vector3.one;
		public override Bounds bounds {
			get {
				var s = Vector3.Scale(size, transform.lossyScale);
				return new Bounds(transform.position + Vector3.Scale(center, transform.lossyScale), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public static class Physics {
		public const int DefaultRaycastLayers = -5;
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (var g in Host.Live()) if (g.act && ((1 << g.layer) & layerMask) != 0)
				foreach (var c in g.comps) if (c is BoxCollider b && b.enabled && !b.dead) {
					float d = Enter(ray, b.bounds);
					if (d >= 0 && d <= distance) { distance = d; hit = true; hitInfo = new RaycastHit { collider = b, point = ray.GetPoint(d), distance = d }; }
				}
			return hit;
		}
		static float Enter(Ray r, Bounds b) {
			float lo = float.NegativeInfinity, hi = float.PositiveInfinity;
			Vector3 mn = b.min, mx = b.max;
			for (int i = 0; i < 3; i++) {
				float o = r.origin[i], d = r.direction[i];
				if (Math.Abs(d) < 1e-9f) { if (o < mn[i] || o > mx[i]) return -1; continue; }
				float p = (mn[i] - o) / d, q = (mx[i] - o) / d;
				lo = Math.Max(lo, Math.Min(p, q));
				hi = Math.Min(hi, Math.Max(p, q));
			}
			return lo <= hi && lo >= 0 ? lo : -1;
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5, depth;
		public int cullingMask = -1;
		public static Camera main {
			get {
				foreach (var g in Host.Live()) if (g.act && g.tag == "MainCamera") { var c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				return null;
			}
		}
		float Unit { get { return orthographicSize / (Screen.height / 2f); } }
		public Ray ScreenPointToRay(Vector3 position) {
			var o = transform.position;
			return new Ray(new Vector3(o.x + (position.x - Screen.width / 2f) * Unit, o.y + (position.y - Screen.height / 2f) * Unit, o.z), Vector3.forward);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) {
			var o = transform.position;
			return new Vector3((position.x - o.x) / Unit + Screen.width / 2f, (position.y - o.y) / Unit + Screen.height / 2f, position.z - o.z);
		}
	}
}
