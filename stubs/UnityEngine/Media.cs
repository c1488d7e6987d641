// Stand-in of the Unity engine: sounds, textures (PNG bytes), text assets and Resources.Load.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {
	public class AudioClip : Object {
		/// <summary>
		/// The length is a settable fixed value here, unlike Unity, where it is read-only and comes
		/// from the clip's audio.
		/// </summary>
		public float length = 1;
	}

	public class AudioListener : Behaviour {
		public static bool pause;
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop, mute;
		bool on;
		double end;
		public bool isPlaying { get { return on && (loop || Time.real < end); } }
		public void Play() {
			if (clip == null) return;
			on = true;
			end = Time.real + clip.length;
			Hear((loop ? "music " : "sound ") + clip.name, 1);
		}
		public void Stop() { on = false; }
		public void Pause() { on = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Hear("sound " + clip.name, volumeScale); }
		void Hear(string s, float v) { if (!mute && volume * v > 0 && !AudioListener.pause && AudioListener.volume > 0) Host.Show(s); }
	}

	public class Texture : Object {
		internal int w, h;
		public int width { get { return w; } set { w = value; } }
		public int height { get { return h; } set { h = value; } }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture {
		byte[] png;
		public Texture2D(int width, int height) { w = width; h = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public bool LoadImage(byte[] data) {
			// Only a PNG header is checked, and width and height are read from its IHDR bytes
			// without decoding pixels, unlike Unity, which also loads JPG data.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			png = data;
			w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
		public byte[] EncodeToPNG() {
			if (png != null) return (byte[])png.Clone();
			var z = new MemoryStream();
			// No pixels are kept, so a texture that has not loaded PNG bytes always encodes with
			// every pixel zero, unlike Unity, which encodes its real pixels.
			using (var s = new ZLibStream(z, CompressionLevel.Optimal)) s.Write(new byte[(w * 4 + 1) * h]);
			var o = new MemoryStream();
			o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var head = new byte[13];
			Put(head, 0, w); Put(head, 4, h);
			head[8] = 8; head[9] = 6;
			Chunk(o, "IHDR", head);
			Chunk(o, "IDAT", z.ToArray());
			Chunk(o, "IEND", new byte[0]);
			return o.ToArray();
		}
		static void Put(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
		static void Chunk(Stream o, string type, byte[] data) {
			var b = new byte[data.Length + 8];
			Put(b, 0, data.Length);
			Encoding.ASCII.GetBytes(type).CopyTo(b, 4);
			data.CopyTo(b, 8);
			uint c = 0xFFFFFFFF;
			for (int i = 4; i < b.Length; i++) { c ^= b[i]; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ c >> 1 : c >> 1; }
			var crc = new byte[4];
			Put(crc, 0, (int)~c);
			o.Write(b); o.Write(crc);
		}
	}

	public class TextAsset : Object {
		byte[] b;
		public TextAsset(string text) { b = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { b = bytes; }
		public string text { get { return Encoding.UTF8.GetString(b); } }
		public byte[] bytes { get { return b; } }
	}

	public static class Resources {
		public static Object Load(string path) {
			// Only .xml, .txt or .bytes files in a Resources folder on disk are found, always as a
			// TextAsset, unlike Unity, which loads any asset type.
			foreach (var e in new[] { ".xml", ".txt", ".bytes" }) {
				var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + e);
				if (File.Exists(f)) return new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) };
			}
			return null;
		}
		public static Object Load(string path, Type systemTypeInstance) {
			var o = Load(path);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}
}
