// Stand-in for Unity's PlayerPrefs: a JSON file at FilePath, loaded lazily and written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static string filePath = "unity.prefs";
		static Store store;

		public static string FilePath
		{
			get { return filePath; }
			set { filePath = value; store = null; }
		}

		static Store Data
		{
			get
			{
				if (store == null)
				{
					store = File.Exists(filePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(filePath)) : new Store();
				}
				return store;
			}
		}

		public static void Save() { File.WriteAllText(filePath, JsonSerializer.Serialize(Data)); }

		static void Set<T>(Dictionary<string, T> into, string key, T value)
		{
			Data.Ints.Remove(key); Data.Floats.Remove(key); Data.Strings.Remove(key);
			into[key] = value;
			// Writes the whole file on every set. Unity keeps changes in memory until Save is
			// called or the application quits.
			Save();
		}

		public static void SetInt(string key, int value) { Set(Data.Ints, key, value); }
		public static void SetFloat(string key, float value) { Set(Data.Floats, key, value); }
		public static void SetString(string key, string value) { Set(Data.Strings, key, value); }
		public static int GetInt(string key, int defaultValue = 0) => Data.Ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Data.Floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Data.Strings.TryGetValue(key, out string v) ? v : defaultValue;
		public static bool HasKey(string key) => Data.Ints.ContainsKey(key) || Data.Floats.ContainsKey(key) || Data.Strings.ContainsKey(key);

		public static void DeleteKey(string key)
		{
			Data.Ints.Remove(key); Data.Floats.Remove(key); Data.Strings.Remove(key);
			Save();
		}

		public static void DeleteAll() { store = new Store(); Save(); }
	}
}
