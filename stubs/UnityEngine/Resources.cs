// Stand-in for UnityEngine.Resources: loads the game's data and placeholder art from the
// Resources folder beside the program (002_part/Resources, copied to the output).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
		public byte[] bytes;
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>The folder the paths are relative to.</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		/// <summary>
		/// The path has no extension, as in the engine: a .png file loads as a Texture2D, a .txt,
		/// .xml or .json file as a TextAsset. A missing asset gives null. Each asset is loaded
		/// once and the same object is returned after that.
		/// </summary>
		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset))
				return asset;

			var file = Path.Combine(Root, path);
			var directory = Path.GetDirectoryName(file);
			if (!Directory.Exists(directory))
				return null;
			foreach (var candidate in Directory.GetFiles(directory, Path.GetFileName(file) + ".*"))
			{
				var data = File.ReadAllBytes(candidate);
				switch (Path.GetExtension(candidate))
				{
					case ".png":
						asset = Texture2D.FromImage(data);
						break;
					case ".txt":
					case ".xml":
					case ".json":
						asset = new TextAsset { text = File.ReadAllText(candidate), bytes = data };
						break;
					default:
						continue;
				}
				asset.name = Path.GetFileName(path);
				loaded[path] = asset;
				return asset;
			}
			return null;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (var pair in new List<KeyValuePair<string, Object>>(loaded))
				if (pair.Value == assetToUnload)
					loaded.Remove(pair.Key);
		}
	}
}
