// Stand-in of the Unity engine: Input, Touch, Screen and Time, fed by the Host.
namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode {
		None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Home = 278, Menu = 319
	}

	public struct Touch {
		public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase) {
			this.fingerId = fingerId; this.position = position; this.deltaPosition = deltaPosition; this.phase = phase;
		}
		public int fingerId { get; }
		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
		public TouchPhase phase { get; }
		/// <summary>
		/// This is always the frame's deltaTime, unlike Unity, where it is the time since this
		/// touch last changed.
		/// </summary>
		public float deltaTime { get { return Time.deltaTime; } }
	}

	public static class Input {
		public static Touch[] touches { get { return (Touch[])Host.Touches.Clone(); } }
		public static int touchCount { get { return Host.Touches.Length; } }
		public static bool GetKeyUp(KeyCode key) { return Host.keysNow.Contains(key); }
	}

	public static class Screen {
		/// <summary>
		/// These are fixed at 640 by 960 and writable here, unlike Unity, where they are read-only
		/// and report the real screen size.
		/// </summary>
		public static int width = 640, height = 960;
		public static ScreenOrientation orientation;
	}

	public enum ScreenOrientation { Unknown, Portrait }

	public static class Time {
		internal static double t, real;
		internal static float dt;
		public static float timeScale = 1;
		public static float time { get { return (float)t; } }
		public static float deltaTime { get { return dt; } }
		public static float realtimeSinceStartup { get { return (float)real; } }
	}
}
