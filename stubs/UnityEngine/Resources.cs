// Part of the stand-in of Unity's engine for running the game's scripts outside Unity: Resources and loaded assets.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static void ClearCache() { cache.Clear(); }

		public static Object Load(string path)
		{
			if (cache.TryGetValue(path, out Object o) && o) return o;
			string file = Path.Combine(Host.ResourcesRoot, path);
			o = null;
			foreach (string ext in new[] { ".prefab", ".json", ".txt", ".wav", ".ogg", ".mp3", ".png", ".jpg" })
			{
				if (!File.Exists(file + ext)) continue;
				string name = Path.GetFileName(path);
				switch (ext)
				{
					case ".prefab": o = Prefab.Parse(File.ReadAllText(file + ext), name); break;
					case ".json":
					case ".txt": o = new TextAsset { text = File.ReadAllText(file + ext) }; break;
					case ".png":
					// An empty texture: the image file is not read, unlike Unity, which loads the
					// texture with its pixels.
					case ".jpg": o = new Texture2D(); break;
					default: o = new AudioClip { length = WavLength(file + ext) }; break;
				}
				o.name = name;
				break;
			}
			if (o != null) cache[path] = o;
			return o;
		}

		// Seconds of sound in a PCM .wav file (its data size over its byte rate); 0 for anything else.
		static float WavLength(string file)
		{
			byte[] b = File.ReadAllBytes(file);
			if (b.Length < 44 || System.Text.Encoding.ASCII.GetString(b, 0, 4) != "RIFF") return 0f;
			int byteRate = System.BitConverter.ToInt32(b, 28);
			return byteRate > 0 ? (b.Length - 44) / (float)byteRate : 0f;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		/// <summary>
		/// Does nothing and the cache keeps the asset, unlike Unity, which frees it.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
	}

	public class Texture2D : Texture { }
}
