// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in a JSON file (EngineHost.prefsPath)
// so that settings, scores and saved games outlast the program.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> _values;
		static string _loadedPath;

		static Dictionary<string, string> Values
		{
			get
			{
				if (_values == null || _loadedPath != EngineHost.prefsPath)
				{
					_loadedPath = EngineHost.prefsPath;
					_values = File.Exists(_loadedPath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_loadedPath))
						: new Dictionary<string, string>();
				}
				return _values;
			}
		}

		// A new start reads the file again, as the program's next run does.
		internal static void Forget() { _values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Save();
		}

		public static void Save()
		{
			Dictionary<string, string> values = Values;
			string dir = Path.GetDirectoryName(Path.GetFullPath(_loadedPath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(_loadedPath, JsonSerializer.Serialize(values));
		}
	}
}
