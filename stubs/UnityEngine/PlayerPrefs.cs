// Stand-in for the Unity engine: PlayerPrefs kept in a text file (PlayerPrefs.filePath, stand-in only), written only by Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string IntType = "int";
		const string FloatType = "float";

		static string path = "PlayerPrefs.txt";
		static Dictionary<string, (string type, string value)> entries;

		public static string filePath
		{
			get { return path; }
			set
			{
				path = value;
				entries = null;
			}
		}

		static Dictionary<string, (string type, string value)> Entries
		{
			get
			{
				if (entries is null)
					entries = Load();
				return entries;
			}
		}

		public static void SetInt(string key, int value)
		{
			Entries[key] = (IntType, value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			if (Entries.TryGetValue(key, out (string type, string value) entry) && entry.type == IntType
				&& int.TryParse(entry.value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result))
				return result;
			return defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			Entries[key] = (FloatType, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			if (Entries.TryGetValue(key, out (string type, string value) entry) && entry.type == FloatType
				&& float.TryParse(entry.value, NumberStyles.Float, CultureInfo.InvariantCulture, out float result))
				return result;
			return defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Entries.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Entries.Remove(key);
		}

		public static void Save()
		{
			List<string> keys = new List<string>(Entries.Keys);
			keys.Sort(StringComparer.Ordinal);
			StringBuilder text = new StringBuilder();
			foreach (string key in keys)
			{
				(string type, string value) entry = entries[key];
				text.Append(Escape(key)).Append('\t').Append(entry.type).Append('\t').Append(Escape(entry.value)).Append('\n');
			}
			File.WriteAllText(path, text.ToString());
		}

		static Dictionary<string, (string type, string value)> Load()
		{
			Dictionary<string, (string type, string value)> loaded = new Dictionary<string, (string type, string value)>();
			if (!File.Exists(path))
				return loaded;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				loaded[Unescape(parts[0])] = (parts[1], Unescape(parts[2]));
			}
			return loaded;
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			if (s.IndexOf('\\') < 0)
				return s;
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char next = s[++i];
					result.Append(next == 't' ? '\t' : next == 'n' ? '\n' : next == 'r' ? '\r' : next);
				}
				else
				{
					result.Append(c);
				}
			}
			return result.ToString();
		}
	}
}
