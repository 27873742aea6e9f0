// Stand-in for Unity's Resources: loads from the Resources folder beside the program (copied
// from src/Resources): text files as TextAssets, images as blank Texture2Ds; null when missing.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>The folder assets load from (not a Unity API).</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			if (file == null) return null;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object asset;
			if (ext == ".png" || ext == ".jpg")
			{
				Texture2D tex = new Texture2D();
				tex.LoadImage(File.ReadAllBytes(file));
				asset = tex;
			}
			else asset = new TextAsset { text = File.ReadAllText(file) };
			asset.name = Path.GetFileName(path);
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		public static void UnloadAsset(Object asset) { }
	}
}
