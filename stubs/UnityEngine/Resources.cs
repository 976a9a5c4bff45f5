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
		/// .xml or .json file as a TextAsset, a .prefab file as a placeholder GameObject. A missing
		/// asset gives null. Each asset is loaded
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
					case ".prefab":
						asset = LoadPrefab(File.ReadAllLines(candidate));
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

		/// <summary>
		/// A placeholder prefab: one line per object, its path from the root ("Fred/Head") and then
		/// its engine components by name; a renderer gets a placeholder material named after its
		/// object. As a prefab asset, the tree stays out of the scene: only its copies take part.
		/// </summary>
		private static GameObject LoadPrefab(string[] lines)
		{
			var objects = new Dictionary<string, GameObject>();
			GameObject root = null;
			foreach (var line in lines)
			{
				var fields = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (fields.Length == 0 || fields[0].StartsWith("#"))
					continue;
				var split = fields[0].LastIndexOf('/');
				var go = new GameObject(fields[0].Substring(split + 1));
				Host.Unregister(go);
				if (split < 0)
					root = go;
				else
					go.transform.SetParent(objects[fields[0].Substring(0, split)].transform, false);
				objects[fields[0]] = go;
				for (var i = 1; i < fields.Length; i++)
				{
					var component = go.AddComponent(typeof(Object).Assembly.GetType("UnityEngine." + fields[i], true));
					if (component is Renderer)
						((Renderer)component).sharedMaterial = new Material(new Shader("Placeholder")) { name = go.name };
				}
			}
			return root;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (var pair in new List<KeyValuePair<string, Object>>(loaded))
				if (pair.Value == assetToUnload)
					loaded.Remove(pair.Key);
		}
	}
}
