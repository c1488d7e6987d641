// Stand-in of the Unity engine: Animation and AnimationClip; a clip plays for its length on scaled time.
using System.Collections.Generic;

namespace UnityEngine {
	public class AnimationClip : Object {
		/// <summary>
		/// Clips hold no data, so length is this placeholder unless set.
		/// </summary>
		public float length = Animation.PlaceholderLength;
	}

	public class Animation : Behaviour {
		public static float PlaceholderLength = 1f;
		public AnimationClip clip;
		public bool playAutomatically = true;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		Dictionary<string, float> left = new Dictionary<string, float>();
		List<string> queue = new List<string>();
		bool auto;

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public bool Play() { return clip != null && Play(clip.name); }
		/// <summary>
		/// Returns true and plays for PlaceholderLength even for a name with no clip, where Unity
		/// returns false.
		/// </summary>
		public bool Play(string animation) { left.Clear(); Begin(animation); return true; }
		/// <summary>
		/// No blending: a cross-fade simply restarts as Play.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void PlayQueued(string animation) { if (left.Count == 0) Begin(animation); else queue.Add(animation); }
		public void CrossFadeQueued(string animation) { PlayQueued(animation); }
		public bool IsPlaying(string name) { return left.ContainsKey(name); }
		public bool isPlaying { get { return left.Count > 0; } }
		public void Stop() { left.Clear(); queue.Clear(); }
		public void Stop(string name) { left.Remove(name); queue.RemoveAll(q => q == name); }
		public void Rewind() { foreach (var k in new List<string>(left.Keys)) left[k] = Length(k); }
		public void Rewind(string name) { if (left.ContainsKey(name)) left[name] = Length(name); }

		float Length(string n) {
			return clips.TryGetValue(n, out var c) ? c.length : clip != null && clip.name == n ? clip.length : PlaceholderLength;
		}
		void Begin(string n) { left[n] = Length(n); Host.Show("clip " + name + ": " + n); }
		internal void Tick() {
			foreach (var k in new List<string>(left.Keys)) if ((left[k] -= Time.deltaTime) <= 1e-4f) left.Remove(k);
			if (left.Count == 0 && queue.Count > 0) { var n = queue[0]; queue.RemoveAt(0); Begin(n); }
			if (!auto) { auto = true; if (playAutomatically && clip != null && left.Count == 0) Begin(clip.name); }
		}
		internal override void Fresh() {
			clips = new Dictionary<string, AnimationClip>(clips);
			left = new Dictionary<string, float>();
			queue = new List<string>();
			auto = false;
		}
	}
}
