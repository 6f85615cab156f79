/*
 * Stands in for Unity's PlayerPrefs: ints, floats and strings kept in prefs.json in
 * Application.persistentDataPath, written at the end of a frame that changed them, so that a
 * restart keeps them as on a phone.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static bool dirty;
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

		static Store Data
		{
			get
			{
				if (store == null)
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				return store;
			}
		}

		/// <summary>Drops the values in memory so that the next read loads the file of the current folder.</summary>
		internal static void Reload() { store = null; dirty = false; }

		static void Remove(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }

		public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; dirty = true; }
		public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; dirty = true; }
		public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value ?? ""; dirty = true; }
		public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Data.floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void DeleteKey(string key) { Remove(key); dirty = true; }
		public static void DeleteAll() { store = new Store(); dirty = true; }

		/// <summary>Writes the values to the file if they changed.</summary>
		public static void Save() { dirty = true; Flush(); }

		internal static void Flush()
		{
			if (!dirty) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, options));
			dirty = false;
		}
	}
}
