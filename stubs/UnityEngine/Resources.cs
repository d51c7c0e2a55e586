// Stand-in for Unity's Resources: objects registered by the host, and ScriptableObject assets read from JSON files.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
		static readonly Dictionary<string, ScriptableObject> assets = new Dictionary<string, ScriptableObject>();

		public static string AssetsFolder = "Resources";

		public static void Register(string path, Object obj) { registry[path] = obj; }

		public static Object Load(string path)
		{
			// Untyped Load finds only registered objects and assets already cached by a typed
			// load. Unity's Resources.Load reads the asset from disk itself.
			if (registry.TryGetValue(path, out Object obj)) return obj;
			return assets.TryGetValue(path, out ScriptableObject asset) ? asset : null;
		}

		public static T Load<T>(string path) where T : Object
		{
			if (Load(path) is T found) return found;
			return typeof(ScriptableObject).IsAssignableFrom(typeof(T)) ? LoadAsset(typeof(T), path) as T : null;
		}

		public static T LoadAsset<T>(string path) where T : ScriptableObject => (T)LoadAsset(typeof(T), path);

		internal static ScriptableObject LoadAsset(Type type, string path)
		{
			if (assets.TryGetValue(path, out ScriptableObject cached)) return cached;
			string file = Path.Combine(AssetsFolder, path + ".json");
			if (!File.Exists(file)) return null;
			ScriptableObject asset = ScriptableObject.CreateInstance(type);
			asset.name = Path.GetFileNameWithoutExtension(file);
			assets[path] = asset;
			JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
			return asset;
		}

		internal static string PathOf(Object obj)
		{
			if (obj is Component c) obj = c.gameObject;
			foreach (KeyValuePair<string, Object> pair in registry)
				if (ReferenceEquals(pair.Value, obj)) return pair.Key;
			foreach (KeyValuePair<string, ScriptableObject> pair in assets)
				if (ReferenceEquals(pair.Value, obj)) return pair.Key;
			return obj.name ?? "";
		}

		internal static void Clear()
		{
			registry.Clear();
			assets.Clear();
		}
	}
}
